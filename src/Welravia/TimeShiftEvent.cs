/*
 * Event struct naming the quest that a time shift targets, with a JSON round trip through the
 * single key TargetQuestMainName.
 */
namespace Welravia
{
    using uFrame;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    using UniRx;
    using uFrame.Kernel;
    using uFrame.Attributes;
    using uFrame.Json;
    using uFrame.IOC;
    
    
    public struct TimeShiftEvent : IJSonSerializable
    {
        private string _TargetQuestMainName;
        
        public string TargetQuestMainName
        {
            get
            {
                return _TargetQuestMainName;
            }
            set
            {
                _TargetQuestMainName = value;
            }
        }
        
        public string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            // Writes the one key that Deserialize reads back; renaming it on only one side loses
            // the value.
            jsonClass.Add("TargetQuestMainName", new JSONData(TargetQuestMainName));
            return jsonClass.ToString();
        }
        
        public void Deserialize(string json)
        {
            JSONNode jsonNode = JSON.Parse(json);
            // The object cast makes this a reference check that bypasses any == overload on
            // JSONNode; when the branch is skipped, the field keeps its prior value, which is null
            // for a new struct.
            if ((object)jsonNode["TargetQuestMainName"] != null)
            {
                TargetQuestMainName = jsonNode["TargetQuestMainName"].AsString;
            }
        }
    }
}
