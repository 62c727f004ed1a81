/*
 * Event struct carrying one level group name, with a JSON round trip through the single key
 * LevelGroupName.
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
    
    
    public struct LevelGroupUnlockedEvent : IJSonSerializable
    {
        private string _LevelGroupName;
        
        public string LevelGroupName
        {
            get
            {
                return _LevelGroupName;
            }
            set
            {
                _LevelGroupName = value;
            }
        }
        
        public string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            // Writes the one key that Deserialize reads back; renaming it on only one side loses
            // the value.
            jsonClass.Add("LevelGroupName", new JSONData(LevelGroupName));
            return jsonClass.ToString();
        }
        
        public void Deserialize(string json)
        {
            JSONNode jsonNode = JSON.Parse(json);
            // The object cast makes this a reference check that bypasses any == overload on
            // JSONNode; when the branch is skipped, the field keeps its prior value, which is null
            // for a new struct.
            if ((object)jsonNode["LevelGroupName"] != null)
            {
                LevelGroupName = jsonNode["LevelGroupName"].AsString;
            }
        }
    }
}
