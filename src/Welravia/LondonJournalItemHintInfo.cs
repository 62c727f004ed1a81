/*
 * Value type holding hint data for one journal item: level name, trigger name, extra text, a
 * timeline quest name and a flag for showing the timeline hint. Serialize writes all five fields
 * into one JSON object keyed by property name. Deserialize parses such a string and sets only the
 * fields whose key is present, leaving the rest unchanged. Because a struct is copied on
 * assignment, Deserialize must be called on the variable that should change, not on a copy of it.
 */
using UnityEngine;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Services;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.Serialization;
namespace Welravia {
    using uFrame.Json;
    
    
    public struct LondonJournalItemHintInfo : uFrame.MVVM.IJSonSerializable {
        
        private string _LevelName;
        
        private string _TriggerName;
        
        private string _AdditionalInfo;
        
        private string _TimelineQuestMainName;
        
        private bool _ShouldShowTimelineHint;
        
        public string LevelName {
            get {
                return this._LevelName;
            }
            set {
                this._LevelName = value;
            }
        }
        
        public string TriggerName {
            get {
                return this._TriggerName;
            }
            set {
                this._TriggerName = value;
            }
        }
        
        public string AdditionalInfo {
            get {
                return this._AdditionalInfo;
            }
            set {
                this._AdditionalInfo = value;
            }
        }
        
        public string TimelineQuestMainName {
            get {
                return this._TimelineQuestMainName;
            }
            set {
                this._TimelineQuestMainName = value;
            }
        }
        
        public bool ShouldShowTimelineHint {
            get {
                return this._ShouldShowTimelineHint;
            }
            set {
                this._ShouldShowTimelineHint = value;
            }
        }
        
        public string Serialize() {
            JSONClass serializedString = new JSONClass();
            serializedString.Add("LevelName", new JSONData(this.LevelName));
            serializedString.Add("TriggerName", new JSONData(this.TriggerName));
            serializedString.Add("AdditionalInfo", new JSONData(this.AdditionalInfo));
            serializedString.Add("TimelineQuestMainName", new JSONData(this.TimelineQuestMainName));
            // The bool goes in through the JSONData bool constructor and comes back in Deserialize
            // through AsBool.
            serializedString.Add("ShouldShowTimelineHint", new JSONData(this.ShouldShowTimelineHint));
            return serializedString.ToString();
        }
        
        public void Deserialize(string json) {
            JSONNode deserliazedString = JSON.Parse(json);
            // An absent key leaves the field at its current value; for example, JSON with only
            // LevelName changes LevelName and keeps the other four fields.
            if ((deserliazedString["LevelName"] != null)) {
                this.LevelName = deserliazedString["LevelName"].AsString;
            }
            if ((deserliazedString["TriggerName"] != null)) {
                this.TriggerName = deserliazedString["TriggerName"].AsString;
            }
            if ((deserliazedString["AdditionalInfo"] != null)) {
                this.AdditionalInfo = deserliazedString["AdditionalInfo"].AsString;
            }
            if ((deserliazedString["TimelineQuestMainName"] != null)) {
                this.TimelineQuestMainName = deserliazedString["TimelineQuestMainName"].AsString;
            }
            if ((deserliazedString["ShouldShowTimelineHint"] != null)) {
                this.ShouldShowTimelineHint = deserliazedString["ShouldShowTimelineHint"].AsBool;
            }
        }
    }
}
