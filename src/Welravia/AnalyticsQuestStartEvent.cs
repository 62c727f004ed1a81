/*
 * Carries a quest-start event ID and an integer timespan, and round-trips both through a flat JSON
 * object whose keys match the property names.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.Kernel;
namespace Welravia
{
    public struct AnalyticsQuestStartEvent : uFrame.MVVM.IJSonSerializable
    {
        string _EventID;
        public string EventID
        { 
            get
            {
                return _EventID;
            }
            set
            {
                _EventID = value;
            }
        }
        
        int _Timespan;
        public int Timespan
        { 
            get
            {
                return _Timespan;
            }
            set
            {
                _Timespan = value;
            }
        }
        
        public string Serialize()
        {
            var rootObject = new uFrame.Json.JSONClass();
            rootObject.Add("EventID", new uFrame.Json.JSONData(this.EventID));
            // Timespan is written as integer JSON data, and Deserialize reads it back with AsInt,
            // so a non-integer value placed under this key would not come back unchanged.
            rootObject.Add("Timespan", new uFrame.Json.JSONData(this.Timespan));
            return rootObject.ToString();
        }
        
        public void Deserialize(string json)
        {
            var parsed = uFrame.Json.JSON.Parse(json);
            // Each key is applied only if the parsed object has it, so a key missing from the JSON
            // leaves that property at the value the struct already held instead of resetting it.
            if(parsed["EventID"] != null)
            {
                this.EventID = parsed["EventID"].AsString;
            }
            if(parsed["Timespan"] != null)
            {
                this.Timespan = parsed["Timespan"].AsInt;
            }
        }
    }
}
