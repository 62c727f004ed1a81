/*
 * Holds a level's world group, level group and name as plain strings and converts them to and from
 * a flat JSON object with one key per property.
 */
namespace Welravia {
    using uFrame.MVVM;
    using uFrame.MVVM.Extension;
    using uFrame.MVVM.ViewModels;
    using uFrame.MVVM.Events;
    using uFrame.MVVM.Views;
    using uFrame.IOC;
    using uFrame.Json;

    public class LevelInfoBase : IJSonSerializable
    {
        
        private string _WorldGroup;
        
        private string _LevelGroup;
        
        private string _LevelName;
        
        public string WorldGroup
        {
            get
            {
                return this._WorldGroup;
            }
            set
            {
                this._WorldGroup = value;
            }
        }
        
        public string LevelGroup
        {
            get
            {
                return this._LevelGroup;
            }
            set
            {
                this._LevelGroup = value;
            }
        }
        
        public string LevelName
        {
            get
            {
                return this._LevelName;
            }
            set
            {
                this._LevelName = value;
            }
        }
        
        public virtual string Serialize()
        {
            JSONClass jsonObject = new JSONClass();
            // Each value is wrapped as a JSON string under the property's own name.
            jsonObject.Add("WorldGroup", new JSONData(this.WorldGroup));
            jsonObject.Add("LevelGroup", new JSONData(this.LevelGroup));
            jsonObject.Add("LevelName", new JSONData(this.LevelName));
            return jsonObject.ToString();
        }
        
        public virtual void Deserialize(string json)
        {
            // Only properties whose keys are present get overwritten; for input {"LevelName":"A"},
            // LevelName becomes A and both groups keep their current values.
            JSONNode state = JSON.Parse(json);
            if ((state["WorldGroup"] != null))
            {
                this.WorldGroup = state["WorldGroup"].AsString;
            }
            if ((state["LevelGroup"] != null))
            {
                this.LevelGroup = state["LevelGroup"].AsString;
            }
            if ((state["LevelName"] != null))
            {
                this.LevelName = state["LevelName"].AsString;
            }
        }
    }
}
