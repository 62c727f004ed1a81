/*
 * Command struct that carries a buff type and a DateTime and converts itself to and from JSON with
 * uFrame's JSON classes. Only the buff type takes part in that round trip.
 */
using System;
using UnityEngine;
using Welravia;
using WelraviaEnums;

namespace Welravia
{
    public struct ActivateBuffCommand : uFrame.MVVM.IJSonSerializable
    {
        private BuffType _BuffType;
        public BuffType BuffType
        {
            get
            {
                return _BuffType;
            }

            set
            {
                _BuffType = value;
            }
        }
        private System.DateTime _Duration;
        public System.DateTime Duration
        {
            get
            {
                return _Duration;
            }

            set
            {
                _Duration = value;
            }
        }
		public string Serialize()
		{
			uFrame.Json.JSONClass mainClass = new uFrame.Json.JSONClass();
			// The enum is written as its underlying int, so renumbering BuffType members changes
			// which buff an existing JSON string maps back to.
			mainClass.Add( "BuffType", new uFrame.Json.JSONData( (int)BuffType ) );
			return mainClass.ToString();
		}

		public void Deserialize(string json)
		{
			uFrame.Json.JSONNode node = uFrame.Json.JSON.Parse( json );
			BuffType = (BuffType)node["BuffType"].AsInt;
		}
    }
}
