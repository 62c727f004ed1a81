/*
 * Carries one string, QuestMainName, which round-trips through JSON under a key of the same name.
 */
using UniRx;
using uFrame.Kernel;
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Conventions;
using Bridge;

namespace Welravia
{
    public struct OpenQuestJournalCommand : uFrame.MVVM.IJSonSerializable {
        private string _QuestMainName;
        
        public string QuestMainName {
            get {
                return _QuestMainName;
            }
            set {
                _QuestMainName = value;
            }
        }
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            // The key written here must match the one read in Deserialize, or the value would not
            // come back.
            node.Add("QuestMainName", new uFrame.Json.JSONData(QuestMainName));
            return node.ToString();
        }
        public void Deserialize(string json) {
            var node = uFrame.Json.JSON.Parse(json);
            // When the key is missing, QuestMainName keeps its previous value.
            if(node["QuestMainName"] != null)
            {
                    QuestMainName = node["QuestMainName"].AsString;
            }
        }
    }
}
