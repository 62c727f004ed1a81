/*
 * Defines the value types that popup, message, illustration and language commands and events
 * carry, each able to turn itself into JSON and back through uFrame.Json. Properties map one to
 * one onto private fields, and the JSON keys are the property names, so Serialize and Deserialize
 * must change together when a property is renamed. Structs are copied on assignment, so
 * Deserialize fills only the instance it is called on. Delegates and object references never
 * appear in the JSON, and enums travel as their integer values.
 */
using GameDataEditor;
using uFrame.MVVM;
using System;
using UniRx;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    /// <summary>
    /// Describes one modal popup: header text and a header sprite key, a description, two footer
    /// lines, labels and callbacks for the Yes, Yes2 and No choices, and the ForceYes flag. A
    /// default instance has every string and callback null and ForceYes false.
    /// </summary>
    public struct ShowModalPopupCommand : uFrame.MVVM.IJSonSerializable
    {
        private string _Header;

        private string _HeaderImgSpriteKey;

        private string _Description;

        private string _Footer1;

        private string _Footer2;

        private string _YesDescription;

        private string _Yes2Description;

        private string _NoDescription;

        /// <summary>
        /// The callbacks are delegates, so copying the struct copies the references and both copies
        /// invoke the same methods.
        /// </summary>
        private UnityEngine.Events.UnityAction _YesCallback;

        private UnityEngine.Events.UnityAction _Yes2Callback;

        private UnityEngine.Events.UnityAction _NoCallback;

        private bool _ForceYes;

        public string Header
        {
            get
            {
                return _Header;
            }
            set
            {
                _Header = value;
            }
        }

        public string HeaderImgSpriteKey
        {
            get
            {
                return _HeaderImgSpriteKey;
            }
            set
            {
                _HeaderImgSpriteKey = value;
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

        public string Footer1
        {
            get
            {
                return _Footer1;
            }
            set
            {
                _Footer1 = value;
            }
        }

        public string Footer2
        {
            get
            {
                return _Footer2;
            }
            set
            {
                _Footer2 = value;
            }
        }

        public string YesDescription
        {
            get
            {
                return _YesDescription;
            }
            set
            {
                _YesDescription = value;
            }
        }

        public string Yes2Description
        {
            get
            {
                return _Yes2Description;
            }
            set
            {
                _Yes2Description = value;
            }
        }

        public string NoDescription
        {
            get
            {
                return _NoDescription;
            }
            set
            {
                _NoDescription = value;
            }
        }

        public UnityEngine.Events.UnityAction YesCallback
        {
            get
            {
                return _YesCallback;
            }
            set
            {
                _YesCallback = value;
            }
        }

        public UnityEngine.Events.UnityAction Yes2Callback
        {
            get
            {
                return _Yes2Callback;
            }
            set
            {
                _Yes2Callback = value;
            }
        }

        public UnityEngine.Events.UnityAction NoCallback
        {
            get
            {
                return _NoCallback;
            }
            set
            {
                _NoCallback = value;
            }
        }

        public bool ForceYes
        {
            get
            {
                return _ForceYes;
            }
            set
            {
                _ForceYes = value;
            }
        }
        /// <summary>
        /// Writes the eight strings and ForceYes under their property names; YesCallback,
        /// Yes2Callback and NoCallback are left out, so a command rebuilt from this JSON has no
        /// callbacks.
        /// </summary>
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("Header", new uFrame.Json.JSONData(Header));
            jsonObject.Add("HeaderImgSpriteKey", new uFrame.Json.JSONData(HeaderImgSpriteKey));
            jsonObject.Add("Description", new uFrame.Json.JSONData(Description));
            jsonObject.Add("Footer1", new uFrame.Json.JSONData(Footer1));
            jsonObject.Add("Footer2", new uFrame.Json.JSONData(Footer2));
            jsonObject.Add("YesDescription", new uFrame.Json.JSONData(YesDescription));
            jsonObject.Add("Yes2Description", new uFrame.Json.JSONData(Yes2Description));
            jsonObject.Add("NoDescription", new uFrame.Json.JSONData(NoDescription));
            jsonObject.Add("ForceYes", new uFrame.Json.JSONData(ForceYes));
            return jsonObject.ToString();
        }

        /// <summary>
        /// Fills the properties from a JSON object like the one Serialize writes; a key whose
        /// lookup returns null leaves its property unchanged, so a partial object updates only the
        /// fields it names. For example {"Header":"Quit?"} sets Header and keeps Description and
        /// the rest as they were.
        /// </summary>
        public void Deserialize(string json)
        {
            uFrame.Json.JSONNode jsonObject = uFrame.Json.JSON.Parse(json);
            if (jsonObject["Header"] != null)
            {
                Header = jsonObject["Header"].AsString;
            }
            if (jsonObject["HeaderImgSpriteKey"] != null)
            {
                HeaderImgSpriteKey = jsonObject["HeaderImgSpriteKey"].AsString;
            }
            if (jsonObject["Description"] != null)
            {
                Description = jsonObject["Description"].AsString;
            }
            if (jsonObject["Footer1"] != null)
            {
                Footer1 = jsonObject["Footer1"].AsString;
            }
            if (jsonObject["Footer2"] != null)
            {
                Footer2 = jsonObject["Footer2"].AsString;
            }
            if (jsonObject["YesDescription"] != null)
            {
                YesDescription = jsonObject["YesDescription"].AsString;
            }
            if (jsonObject["Yes2Description"] != null)
            {
                Yes2Description = jsonObject["Yes2Description"].AsString;
            }
            if (jsonObject["NoDescription"] != null)
            {
                NoDescription = jsonObject["NoDescription"].AsString;
            }
            if (jsonObject["ForceYes"] != null)
            {
                // AsBool turns the stored value back into ForceYes, the one non-string field read
                // here.
                ForceYes = jsonObject["ForceYes"].AsBool;
            }
        }
    }
    /// <summary>
    /// Command for opening the illustration gallery; it has no fields, so its JSON is always an
    /// empty object and Deserialize reads nothing.
    /// </summary>
    public struct OpenIllustGalleryUICommand : uFrame.MVVM.IJSonSerializable
    {
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
    /// <summary>
    /// Carries one message string; its JSON is a single Message key.
    /// </summary>
    public struct LevelMessageCommand : uFrame.MVVM.IJSonSerializable
    {
        private string _Message;
        
        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
            }
        }
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("Message", new uFrame.Json.JSONData(Message));
            return jsonObject.ToString();
        }

        /// <summary>
        /// On a struct this fills only the instance called; a missing Message key leaves the old
        /// text in place.
        /// </summary>
        public void Deserialize(string json)
        {
            uFrame.Json.JSONNode jsonObject = uFrame.Json.JSON.Parse(json);
            if (jsonObject["Message"] != null)
            {
                Message = jsonObject["Message"].AsString;
            }
        }
    }
    /// <summary>
    /// Same shape and JSON as LevelMessageCommand: both produce a single Message key, so the text
    /// alone does not tell the two apart and the receiver must know which type it is reading.
    /// </summary>
    public struct ShowTimeMessageCommand : uFrame.MVVM.IJSonSerializable
    {
        private string _Message;
        
        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
            }
        }
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("Message", new uFrame.Json.JSONData(Message));
            return jsonObject.ToString();
        }

        /// <summary>
        /// Reads Message only when the lookup is non-null, so an empty object {} leaves Message at
        /// its previous value, null on a fresh struct.
        /// </summary>
        public void Deserialize(string json)
        {
            uFrame.Json.JSONNode jsonObject = uFrame.Json.JSON.Parse(json);
            if (jsonObject["Message"] != null)
            {
                Message = jsonObject["Message"].AsString;
            }
        }
    }
    /// <summary>
    /// Tells that the player chose another language; Language is its code, as in
    /// Localization.Language.
    /// </summary>
    public struct LanguageChangedEvent : uFrame.MVVM.IJSonSerializable
    {
        private string _Language;

        public string Language
        {
            get
            {
                return _Language;
            }
            set
            {
                _Language = value;
            }
        }

        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("Language", new uFrame.Json.JSONData(Language));
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
            uFrame.Json.JSONNode jsonObject = uFrame.Json.JSON.Parse(json);
            if (jsonObject["Language"] != null)
            {
                Language = jsonObject["Language"].AsString;
            }
        }
    }
    /// <summary>
    /// A class rather than a struct, with virtual Serialize and Deserialize; ShowIllustCommand
    /// derives from it unchanged. It holds a Dialogue System sequencer command reference and the ID
    /// of the illustration to show.
    /// </summary>
    public class ShowIllustCommandBase : uFrame.MVVM.IJSonSerializable
    {
        private PixelCrushers.DialogueSystem.SequencerCommands.SequencerCommandShowIllust _Command;
        
        private string _IllustID;
        
        /// <summary>
        /// Command is an object reference that Serialize never writes, so after a JSON round trip
        /// only IllustID is restored and Command keeps whatever the instance already held.
        /// </summary>
        public PixelCrushers.DialogueSystem.SequencerCommands.SequencerCommandShowIllust Command
        {
            get
            {
                return _Command;
            }
            set
            {
                _Command = value;
            }
        }
        
        public string IllustID
        {
            get
            {
                return _IllustID;
            }
            set
            {
                _IllustID = value;
            }
        }

        public virtual string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            // For an IllustID of il_07 this yields an object whose only key is IllustID, with the
            // value il_07.
            jsonObject.Add("IllustID", new uFrame.Json.JSONData(IllustID));
            return jsonObject.ToString();
        }

        public virtual void Deserialize(string json)
        {
            uFrame.Json.JSONNode jsonObject = uFrame.Json.JSON.Parse(json);
            if (jsonObject["IllustID"] != null)
            {
                IllustID = jsonObject["IllustID"].AsString;
            }
        }
    }
    /// <summary>
    /// Describes one game message: its GameMessageType, whether it is a direct message, and the
    /// text. EnqueueGameMessageCommand wraps one of these.
    /// </summary>
    public struct GameMessageInfo : uFrame.MVVM.IJSonSerializable
    {
        private Welravia.GameMessageType _MessageType;
        
        private bool _IsDirectMessage;
        
        private string _Message;
        
        public GameMessageType MessageType
        {
            get
            {
                return _MessageType;
            }
            set
            {
                _MessageType = value;
            }
        }
        
        public bool IsDirectMessage
        {
            get
            {
                return _IsDirectMessage;
            }
            set
            {
                _IsDirectMessage = value;
            }
        }
        
        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
            }
        }
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            // The enum is cast to Int32 so it is stored as a number: a member whose underlying
            // value is 2 is written as 2.
            jsonObject.Add("MessageType", new uFrame.Json.JSONData((Int32)MessageType));
            jsonObject.Add("IsDirectMessage", new uFrame.Json.JSONData(IsDirectMessage));
            jsonObject.Add("Message", new uFrame.Json.JSONData(Message));
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
            uFrame.Json.JSONNode jsonObject = uFrame.Json.JSON.Parse(json);
            // Casting an int to an enum succeeds for any integer, so a number matching no
            // GameMessageType member still becomes the MessageType value.
            MessageType = (GameMessageType)jsonObject["MessageType"].AsInt;
            if (jsonObject["IsDirectMessage"] != null)
            {
                IsDirectMessage = jsonObject["IsDirectMessage"].AsBool;
            }
            if (jsonObject["Message"] != null)
            {
                Message = jsonObject["Message"].AsString;
            }
        }
    }
    /// <summary>
    /// Names one popup from the PredefinedPopupType enum, stored in JSON by its integer value like
    /// GameMessageInfo.MessageType, with the Description a Warning popup shows.
    /// </summary>
    public struct ShowPredefinedPopupCommand : uFrame.MVVM.IJSonSerializable
    {
        private Welravia.PredefinedPopupType _PredefinedPopupType;

        private string _Description;

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }
        
        public PredefinedPopupType PredefinedPopupType
        {
            get
            {
                return _PredefinedPopupType;
            }
            set
            {
                _PredefinedPopupType = value;
            }
        }
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("PredefinedPopupType", new uFrame.Json.JSONData((Int32)PredefinedPopupType));
            jsonObject.Add("Description", new uFrame.Json.JSONData(Description));
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
            uFrame.Json.JSONNode jsonObject = uFrame.Json.JSON.Parse(json);
            // The integer is cast straight back to PredefinedPopupType, so Serialize and
            // Deserialize agree only as long as the enum's member values are not renumbered
            // between the two.
            PredefinedPopupType = (PredefinedPopupType)jsonObject["PredefinedPopupType"].AsInt;
            if (jsonObject["Description"] != null)
            {
                Description = jsonObject["Description"].AsString;
            }
        }
    }
    /// <summary>
    /// Opens the language screen; it carries no data, so serialization always yields an empty
    /// object and deserialization changes nothing.
    /// </summary>
    public struct OpenLanguageUICommand : uFrame.MVVM.IJSonSerializable
    {
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
    /// <summary>
    /// Class counterpart of LevelMessageCommand: one Message string, but with virtual Serialize and
    /// Deserialize so a subclass can override them; ShowSystemMessageCommand inherits them as they
    /// are.
    /// </summary>
    public class ShowSystemMessageCommandBase : uFrame.MVVM.IJSonSerializable
    {
        private string _Message;
        
        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
            }
        }

        public virtual string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            jsonObject.Add("Message", new uFrame.Json.JSONData(Message));
            return jsonObject.ToString();
        }

        public virtual void Deserialize(string json)
        {
            uFrame.Json.JSONNode jsonObject = uFrame.Json.JSON.Parse(json);
            if (jsonObject["Message"] != null)
            {
                Message = jsonObject["Message"].AsString;
            }
        }
    }
    /// <summary>
    /// Wraps a GameMessageInfo. Because that is a struct, the getter returns a copy: change a field
    /// by copying the GameMessageInfo, editing the copy and assigning the whole value back, since
    /// assigning to MessageInfo.Message directly does not compile.
    /// </summary>
    public struct EnqueueGameMessageCommand : uFrame.MVVM.IJSonSerializable
    {
        private Welravia.GameMessageInfo _MessageInfo;
        
        public GameMessageInfo MessageInfo
        {
            get
            {
                return _MessageInfo;
            }
            set
            {
                _MessageInfo = value;
            }
        }
        public string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            return jsonObject.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
}
