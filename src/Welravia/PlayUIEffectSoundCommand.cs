/*
 * Message struct carrying a sound name and a wait-for-completion flag, with a JSON round trip
 * through uFrame.Json. Serialize writes both fields under their property names, and Deserialize
 * reads them back.
 */
using uFrame.Kernel;
using uFrame.MVVM.Models;
using UnityEngine;
using uFrame.MVVM;

namespace Welravia
{
    public struct PlayUIEffectSoundCommand : IJSonSerializable
    {
		private bool _WaitForComplete;
		public bool WaitForComplete
		{
			get
			{
				return _WaitForComplete;
			}
			set
			{
				_WaitForComplete = value;
			}
		}
		private string _SoundName;
		public string SoundName
		{
			get
			{
				return _SoundName;
			}
			set
			{
				_SoundName = value;
			}
		}
        public string Serialize()
        {
            uFrame.Json.JSONClass __node = new uFrame.Json.JSONClass();
            __node.Add("WaitForComplete", new uFrame.Json.JSONData(WaitForComplete));
            __node.Add("SoundName", new uFrame.Json.JSONData(SoundName));
            return __node.ToString();
        }
        public void Deserialize(string json)
        {
            uFrame.Json.JSONNode __node = uFrame.Json.JSON.Parse(json);
            // A missing key leaves the field at its current value, which for a default struct is
            // false, or null for SoundName.
            if (__node["WaitForComplete"] != null)
            {
                WaitForComplete = __node["WaitForComplete"].AsBool;
            }
            if (__node["SoundName"] != null)
            {
                SoundName = __node["SoundName"].AsString;
            }
        }
   }
}
