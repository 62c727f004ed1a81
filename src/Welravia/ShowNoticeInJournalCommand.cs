/*
 * Value type of three independent bool flags, one each for character, London and quest notices,
 * that round-trips through JSON. Serialize always writes all three keys. Deserialize updates only
 * the flags whose key is present, so a partial JSON string leaves the other flags at their current
 * values. In a new default value, every flag starts false.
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
    
    
    public struct ShowNoticeInJournalCommand : uFrame.MVVM.IJSonSerializable {
        
        private bool _ShouldShowCharacterNotice;
        
        private bool _ShouldShowLondonNotice;
        
        private bool _ShouldShowQuestNotice;
        
        public bool ShouldShowCharacterNotice {
            get {
                return this._ShouldShowCharacterNotice;
            }
            set {
                this._ShouldShowCharacterNotice = value;
            }
        }
        
        public bool ShouldShowLondonNotice {
            get {
                return this._ShouldShowLondonNotice;
            }
            set {
                this._ShouldShowLondonNotice = value;
            }
        }
        
        public bool ShouldShowQuestNotice {
            get {
                return this._ShouldShowQuestNotice;
            }
            set {
                this._ShouldShowQuestNotice = value;
            }
        }
        
        public string Serialize() {
            JSONClass serializedString = new JSONClass();
            // Each flag goes through the JSONData bool constructor and is read back in Deserialize
            // with AsBool.
            serializedString.Add("ShouldShowCharacterNotice", new JSONData(this.ShouldShowCharacterNotice));
            serializedString.Add("ShouldShowLondonNotice", new JSONData(this.ShouldShowLondonNotice));
            serializedString.Add("ShouldShowQuestNotice", new JSONData(this.ShouldShowQuestNotice));
            return serializedString.ToString();
        }
        
        /// <summary>
        /// For example, parsing {"ShouldShowQuestNotice":true} into a default value gives character
        /// false, London false, quest true.
        /// </summary>
        public void Deserialize(string json) {
            JSONNode deserliazedString = JSON.Parse(json);
            if ((deserliazedString["ShouldShowCharacterNotice"] != null)) {
                this.ShouldShowCharacterNotice = deserliazedString["ShouldShowCharacterNotice"].AsBool;
            }
            if ((deserliazedString["ShouldShowLondonNotice"] != null)) {
                this.ShouldShowLondonNotice = deserliazedString["ShouldShowLondonNotice"].AsBool;
            }
            if ((deserliazedString["ShouldShowQuestNotice"] != null)) {
                this.ShouldShowQuestNotice = deserliazedString["ShouldShowQuestNotice"].AsBool;
            }
        }
    }
}
