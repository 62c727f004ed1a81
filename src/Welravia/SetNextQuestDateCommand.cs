/*
 * Command struct carrying a DateTime for the next quest. The JSON form is an empty object and
 * Deserialize leaves NextQuestDateTime unchanged, so the date exists only in memory.
 */
namespace Welravia
{
	using UnityEngine;
	using uFrame.IOC;
	using uFrame.Attributes;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using UniRx;


	using System;
	public struct SetNextQuestDateCommand : uFrame.MVVM.IJSonSerializable
	{
		private DateTime _NextQuestDateTime;

		public DateTime NextQuestDateTime
		{
			get
			{
				return _NextQuestDateTime;
			}
			set
			{
				_NextQuestDateTime = value;
			}
		}

		public string Serialize()
		{
			uFrame.Json.JSONClass jsonClass = new uFrame.Json.JSONClass();
			return jsonClass.ToString();
		}

		public void Deserialize(string json)
		{
		}
	}
}
