/*
 * Describes an effect to spawn on a target: an effect name, a loop delay, an instance name, a
 * play-on-awake flag and a target GameObject. Serialize writes the four scalar properties into a
 * JSON object keyed by property name, and Deserialize reads back only those same four keys.
 * TargetObject is a scene reference that takes no part in either method, so after a JSON round
 * trip it still holds whatever value the struct had before.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.Kernel;
namespace Welravia
{
    public struct GenerateFxToTargetCommand : uFrame.MVVM.IJSonSerializable
    {
        string _FxName;
        public string FxName
        { 
            get
            {
                return _FxName;
            }
            set
            {
                _FxName = value;
            }
        }
        
        float _LoopDelay;
        public float LoopDelay
        { 
            get
            {
                return _LoopDelay;
            }
            set
            {
                _LoopDelay = value;
            }
        }
        
        string _Name;
        public string Name
        { 
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        
        bool _PlayOnAwake;
        public bool PlayOnAwake
        { 
            get
            {
                return _PlayOnAwake;
            }
            set
            {
                _PlayOnAwake = value;
            }
        }
        
        /// <summary>
        /// Neither Serialize nor Deserialize touches this field, so it can only be set through the
        /// property.
        /// </summary>
        UnityEngine.GameObject _TargetObject;
        public UnityEngine.GameObject TargetObject
        { 
            get
            {
                return _TargetObject;
            }
            set
            {
                _TargetObject = value;
            }
        }
        
        public string Serialize()
        {
            var rootObject = new uFrame.Json.JSONClass();
            rootObject.Add("FxName", new uFrame.Json.JSONData(this.FxName));
            // LoopDelay is stored as float JSON data and read back with AsFloat, so fractional
            // delays such as 0.5 keep their value.
            rootObject.Add("LoopDelay", new uFrame.Json.JSONData(this.LoopDelay));
            rootObject.Add("Name", new uFrame.Json.JSONData(this.Name));
            rootObject.Add("PlayOnAwake", new uFrame.Json.JSONData(this.PlayOnAwake));
            return rootObject.ToString();
        }
        
        public void Deserialize(string json)
        {
            var parsed = uFrame.Json.JSON.Parse(json);
            // Every key is guarded by a presence check, so partial JSON updates only the listed
            // properties; a string with none of the keys leaves all four as they were.
            if(parsed["FxName"] != null)
            {
                this.FxName = parsed["FxName"].AsString;
            }
            if(parsed["LoopDelay"] != null)
            {
                this.LoopDelay = parsed["LoopDelay"].AsFloat;
            }
            if(parsed["Name"] != null)
            {
                this.Name = parsed["Name"].AsString;
            }
            if(parsed["PlayOnAwake"] != null)
            {
                this.PlayOnAwake = parsed["PlayOnAwake"].AsBool;
            }
        }
    }
}
