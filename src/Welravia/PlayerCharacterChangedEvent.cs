/*
 * Carries the previous and next player character names, as the enum value names that
 * SetPlayerCharacterType publishes, and converts them to and from JSON.
 */
namespace Welravia {
    using uFrame.MVVM;
    using uFrame.MVVM.Extension;
    using uFrame.MVVM.ViewModels;
    using uFrame.MVVM.Events;
    using uFrame.MVVM.Views;
    using uFrame.IOC;
    using uFrame.Json;

    /// <summary>
    /// Being a struct, it is copied on assignment, so setting a property on a copy leaves the
    /// original unchanged.
    /// </summary>
    public struct PlayerCharacterChangedEvent : IJSonSerializable
    {
        
        private string _nextPlayerName;
        
        private string _prevPlayerName;
        
        public string nextPlayerName
        {
            get
            {
                return this._nextPlayerName;
            }
            set
            {
                this._nextPlayerName = value;
            }
        }
        
        public string prevPlayerName
        {
            get
            {
                return this._prevPlayerName;
            }
            set
            {
                this._prevPlayerName = value;
            }
        }
        
        public string Serialize()
        {
            JSONClass jsonObject = new JSONClass();
            // Keys use the lower-case property names, which Deserialize reads back.
            jsonObject.Add("nextPlayerName", new JSONData(nextPlayerName));
            jsonObject.Add("prevPlayerName", new JSONData(prevPlayerName));
            return jsonObject.ToString();
        }
        
        public void Deserialize(string json)
        {
            // Keys missing from the input leave the current name as it is; for
            // {"nextPlayerName":"B"} only nextPlayerName changes.
            JSONNode state = JSON.Parse(json);
            if ((state["nextPlayerName"] != null))
            {
                nextPlayerName = state["nextPlayerName"].AsString;
            }
            if ((state["prevPlayerName"] != null))
            {
                prevPlayerName = state["prevPlayerName"].AsString;
            }
        }
    }
}
