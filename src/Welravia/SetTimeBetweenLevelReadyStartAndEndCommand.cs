/*
 * Message struct carrying one float duration, written to and read from a JSON object under the key
 * DurationTime.
 */
using uFrame.Kernel;
using uFrame.MVVM.Models;
using UnityEngine;
using uFrame.MVVM;

namespace Welravia
{
    public struct SetTimeBetweenLevelReadyStartAndEndCommand : IJSonSerializable
    {
		private float _DurationTime;
		public float DurationTime
		{
			get
			{
				return _DurationTime;
			}
			set
			{
				_DurationTime = value;
			}
		}
        public string Serialize()
        {
            uFrame.Json.JSONClass __node = new uFrame.Json.JSONClass();
            __node.Add("DurationTime", new uFrame.Json.JSONData(DurationTime));
            return __node.ToString();
        }
        public void Deserialize(string json)
        {
            uFrame.Json.JSONNode __node = uFrame.Json.JSON.Parse(json);
            // If the key is absent, DurationTime keeps its current value, which is 0 for a default
            // struct.
            if (__node["DurationTime"] != null)
            {
                DurationTime = __node["DurationTime"].AsFloat;
            }
        }
   }
}
