/*
 * Command struct with no data. It serializes to an empty JSON object, and deserializing ignores
 * the input.
 */
using UnityEngine;
using Welravia;
using WelraviaEnums;

namespace Welravia
{
		public struct RefreshNavTargetCommand : uFrame.MVVM.IJSonSerializable
		{
			public string Serialize()
			{
				uFrame.Json.JSONClass mainClass = new uFrame.Json.JSONClass();
				return mainClass.ToString();
			}

			public void Deserialize(string json)
			{
			}
		}
}
