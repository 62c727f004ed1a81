/*
 * Defines the messages sent for analytics, ads, visual effects and interface depth changes. Each
 * message can write itself as a flat JSON object and fill itself back in from one. Serialize
 * builds a JSONClass with one entry per data property, keyed by the property's name, and returns
 * its text. Deserialize parses the text and copies each key it finds back into the property of the
 * same name. Most messages are structs, so each copy carries its own values and Deserialize
 * changes only the instance it is called on. Delegate properties such as callbacks are never
 * written to JSON, so they are lost on a round trip.
 */
using JetBrains.Annotations;
using uFrame.IOC;

namespace Welravia
{
    using System;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;
    using uFrame.MVVM.Commands;
    using uFrame.Json;
    using UnityEngine.Events;


    /// <summary>
    /// Analytics record that names an event and a stone by string ID. Both fields start as null in
    /// a default struct until they are set.
    /// </summary>
    public struct AnalyticsBasketStoneNavUseEvent : IJSonSerializable
    {
        private string _EventID;

        private string _StoneID;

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

        public string StoneID
        {
            get
            {
                return _StoneID;
            }
            set
            {
                _StoneID = value;
            }
        }
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public string Serialize()
        {
            // The keys are spelled exactly like the property names, and Deserialize looks them up
            // by those same names.
            var options = new JSONClass();
            options.Add("EventID", new JSONData(EventID));
            options.Add("StoneID", new JSONData(StoneID));
             
            return options.ToString();
        }
        
        public void Deserialize(string json)
        {
            
            var options = JSON.Parse(json);
            // Each field is read in its own do/while(false) block, so break skips only that field.
            // A key whose lookup compares equal to null leaves the current value unchanged, and
            // the next field is still read. For example, parsing {"StoneID":"a"} sets StoneID to
            // "a" and keeps whatever EventID already held.
            do
            {
                if (options["EventID"] == null)
                {
                    break;
                }

                EventID = options["EventID"].AsString;
            }
            while (false);
            do
            {
                if (options["StoneID"] == null)
                {
                    break;
                }

                StoneID = options["StoneID"].AsString;
            }
            while (false);
        }
        #endregion
    }

    /// <summary>
    /// Command that carries a success and a fail callback. A delegate has no JSON form, so Serialize
    /// always returns an empty object and Deserialize ignores its input. A deserialized copy
    /// therefore always has null callbacks.
    /// </summary>
    public struct RequestAdsCommand : IJSonSerializable
    {
        private System.Action _CallbackOnSuccess;

        public System.Action CallbackOnSuccess
        {
            get
            {
                return _CallbackOnSuccess;
            }
            set
            {
                _CallbackOnSuccess = value;
            }
        }

        public System.Action CallbackOnFail { get; set; }
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public string Serialize()
        {
            var options = new JSONClass();
             
            return options.ToString();
        }
        
        public void Deserialize(string json)
        {
        }
        #endregion
    }

    /// <summary>
    /// Event with no data. It serializes to an empty JSON object, Deserialize does nothing, and
    /// every instance is identical to any other.
    /// </summary>
    public struct AnalyticsBasketUseEvent : IJSonSerializable
    {
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public string Serialize()
        {
            var options = new JSONClass();
             
            return options.ToString();
        }
        
        public void Deserialize(string json)
        {
        }
        #endregion
    }

    /// <summary>
    /// Class rather than struct, so instances are passed by reference and subclasses can override
    /// the virtual Serialize and Deserialize. It holds a depth change kind and an optional
    /// callback, and only the kind reaches JSON.
    /// </summary>
    public class UIDepthChangeEventBase : IJSonSerializable
    {
        /// <summary>
        /// Leaves the kind at the enum's zero value and the callback null. UIDepthChangeEvent's
        /// constructor fills in both.
        /// </summary>
        public UIDepthChangeEventBase()
        {
        }

        private UIDepthChangeType _UIDepthChangeType;

        private UnityEngine.Events.UnityAction _Callback;

        public UIDepthChangeType UIDepthChangeType
        {
            get
            {
                return _UIDepthChangeType;
            }
            set
            {
                _UIDepthChangeType = value;
            }
        }

        public UnityEngine.Events.UnityAction Callback
        {
            get
            {
                return _Callback;
            }
            set
            {
                _Callback = value;
            }
        }
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public virtual string Serialize()
        {
            var options = new JSONClass();
            // The enum is stored as its integer value, so renumbering UIDepthChangeType members
            // changes what JSON written earlier means when it is read back.
            options.Add("UIDepthChangeType", new JSONData((int) this.UIDepthChangeType));
             
            return options.ToString();
        }
        
        public virtual void Deserialize(string json)
        {
            
            var options = JSON.Parse(json);
            // The integer is cast straight back to UIDepthChangeType. C# allows this cast even for
            // numbers that no member defines, so such values pass through as they are. Callback is
            // left as it was.
            this.UIDepthChangeType = (UIDepthChangeType) options["UIDepthChangeType"].AsInt;
        }
        #endregion
    }

    /// <summary>
    /// Command that describes an effect to create: an effect name, a position, an object name, a
    /// loop delay and a play-on-awake flag. All five values are written to and read from JSON.
    /// </summary>
    public struct GenerateFxCommand : IJSonSerializable
    {
        private string _FxName;

        private UnityEngine.Vector3 _Position;

        private string _Name;

        private float _LoopDelay;

        private bool _PlayOnAwake;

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

        public UnityEngine.Vector3 Position
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
            }
        }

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
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public string Serialize()
        {
            var options = new JSONClass();
            options.Add("FxName", new JSONData(FxName));
            // The Vector3 is written in the JSON library's own vector form and read back with
            // AsVector3. Both sides of a round trip therefore depend on that same library's
            // encoding.
            options.Add("Position", new JSONData(Position));
            options.Add("Name", new JSONData(Name));
            options.Add("LoopDelay", new JSONData(LoopDelay));
            options.Add("PlayOnAwake", new JSONData(PlayOnAwake));
             
            return options.ToString();
        }
        
        public void Deserialize(string json)
        {
            
            var options = JSON.Parse(json);
            // This is the same per-field pattern as the analytics events. A partial JSON object
            // updates only the fields it names and leaves the others at their current values.
            do
            {
                if (options["FxName"] == null)
                {
                    break;
                }

                FxName = options["FxName"].AsString;
            }
            while (false);
            do
            {
                if (options["Position"] == null)
                {
                    break;
                }

                Position = options["Position"].AsVector3;
            }
            while (false);
            do
            {
                if (options["Name"] == null)
                {
                    break;
                }

                Name = options["Name"].AsString;
            }
            while (false);
            do
            {
                if (options["LoopDelay"] == null)
                {
                    break;
                }

                // LoopDelay and PlayOnAwake are read through the library's AsFloat and AsBool,
                // matching the float and bool they were written from.
                LoopDelay = options["LoopDelay"].AsFloat;
            }
            while (false);
            do
            {
                if (options["PlayOnAwake"] == null)
                {
                    break;
                }

                PlayOnAwake = options["PlayOnAwake"].AsBool;
            }
            while (false);
        }
        #endregion
    }

    /// <summary>
    /// Command that targets an effect by object name with a command string. Both strings are
    /// serialized under their property names.
    /// </summary>
    public struct ControlFxCommand : IJSonSerializable
    {
        private string _ControlCommand;

        private string _ObjectName;

        public string ControlCommand
        {
            get
            {
                return _ControlCommand;
            }
            set
            {
                _ControlCommand = value;
            }
        }

        public string ObjectName
        {
            get
            {
                return _ObjectName;
            }
            set
            {
                _ObjectName = value;
            }
        }
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public string Serialize()
        {
            var options = new JSONClass();
            options.Add("ControlCommand", new JSONData(ControlCommand));
            options.Add("ObjectName", new JSONData(ObjectName));
             
            return options.ToString();
        }
        
        public void Deserialize(string json)
        {
            
            var options = JSON.Parse(json);
            do
            {
                if (options["ControlCommand"] == null)
                {
                    break;
                }

                ControlCommand = options["ControlCommand"].AsString;
            }
            while (false);
            do
            {
                if (options["ObjectName"] == null)
                {
                    break;
                }

                ObjectName = options["ObjectName"].AsString;
            }
            while (false);
        }
        #endregion
    }

    /// <summary>
    /// Analytics event with one float, the read time, written as a JSON number.
    /// </summary>
    public struct AnalyticsGalleryPopupReadEvent : IJSonSerializable
    {
        private float _ReadTime;

        public float ReadTime
        {
            get
            {
                return _ReadTime;
            }
            set
            {
                _ReadTime = value;
            }
        }
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public string Serialize()
        {
            var options = new JSONClass();
            options.Add("ReadTime", new JSONData(ReadTime));
             
            return options.ToString();
        }
        
        public void Deserialize(string json)
        {
            
            var options = JSON.Parse(json);
            // If the read time is absent from the JSON, the struct keeps its current value; on a
            // fresh struct that value is 0.
            do
            {
                if (options["ReadTime"] == null)
                {
                    break;
                }

                ReadTime = options["ReadTime"].AsFloat;
            }
            while (false);
        }
        #endregion
    }

    /// <summary>
    /// Minigame clear record with a game name and two integers, the clear timespan and the fail
    /// count.
    /// </summary>
    public struct AnalyticsMinigameClearEvent : IJSonSerializable
    {
        private int _ClearTimespan;

        private string _GameName;

        private int _FailCount;

        public int ClearTimespan
        {
            get
            {
                return _ClearTimespan;
            }
            set
            {
                _ClearTimespan = value;
            }
        }

        public string GameName
        {
            get
            {
                return _GameName;
            }
            set
            {
                _GameName = value;
            }
        }

        public int FailCount
        {
            get
            {
                return _FailCount;
            }
            set
            {
                _FailCount = value;
            }
        }
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public string Serialize()
        {
            var options = new JSONClass();
            options.Add("ClearTimespan", new JSONData(ClearTimespan));
            options.Add("GameName", new JSONData(GameName));
            options.Add("FailCount", new JSONData(FailCount));
             
            return options.ToString();
        }
        
        public void Deserialize(string json)
        {
            
            var options = JSON.Parse(json);
            // The two integers are read with AsInt and the name with AsString. Each one is skipped
            // on its own when its key is absent.
            do
            {
                if (options["ClearTimespan"] == null)
                {
                    break;
                }

                ClearTimespan = options["ClearTimespan"].AsInt;
            }
            while (false);
            do
            {
                if (options["GameName"] == null)
                {
                    break;
                }

                GameName = options["GameName"].AsString;
            }
            while (false);
            do
            {
                if (options["FailCount"] == null)
                {
                    break;
                }

                FailCount = options["FailCount"].AsInt;
            }
            while (false);
        }
        #endregion
    }

    /// <summary>
    /// Quest end record with an integer timespan and a string event ID. It serializes the same way
    /// as the other analytics events.
    /// </summary>
    public struct AnalyticsQuestEndEvent : IJSonSerializable
    {
        private int _Timespan;

        private string _EventID;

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
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public string Serialize()
        {
            var options = new JSONClass();
            options.Add("Timespan", new JSONData(Timespan));
            options.Add("EventID", new JSONData(EventID));
             
            return options.ToString();
        }
        
        public void Deserialize(string json)
        {
            
            var options = JSON.Parse(json);
            do
            {
                if (options["Timespan"] == null)
                {
                    break;
                }

                Timespan = options["Timespan"].AsInt;
            }
            while (false);
            do
            {
                if (options["EventID"] == null)
                {
                    break;
                }

                EventID = options["EventID"].AsString;
            }
            while (false);
        }
        #endregion
    }

    /// <summary>
    /// Command with no data. It serializes to an empty object and Deserialize ignores its input.
    /// </summary>
    public struct ClearFxCommand : IJSonSerializable
    {
        #region Public Methods

        /// <summary>
        /// Serializes an object as Json
        /// </summary>
        public string Serialize()
        {
            var options = new JSONClass();
             
            return options.ToString();
        }
        
        public void Deserialize(string json)
        {
        }
        #endregion
    }

    /// <summary>
    /// Concrete depth change event that adds only a constructor over the base's data.
    /// </summary>
    public class UIDepthChangeEvent : UIDepthChangeEventBase
    {
        /// <summary>
        /// The callback defaults to null when it is omitted, so callers can pass just the depth
        /// change kind.
        /// </summary>
        public UIDepthChangeEvent(UIDepthChangeType uiDepthChangeType, UnityEngine.Events.UnityAction callback = null)
        {
            // The base's parameterless constructor runs first and sets defaults, which these two
            // assignments then overwrite.
            this.UIDepthChangeType = uiDepthChangeType;
            Callback = callback;
        }
    }
}
