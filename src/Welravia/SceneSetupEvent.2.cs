/*
 * Event carrying only a setup state, written as its integer value under the key "State".
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct SceneSetupEvent : IJSonSerializable
    {
        private SceneSetupEventState _State;

        public SceneSetupEventState State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
            }
        }

        public string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            jsonClass.Add("State", new JSONData((int)this.State));
            return jsonClass.ToString();
        }

        /// <summary>
        /// Reads State without checking that the key is present, then casts the integer back to
        /// SceneSetupEventState.
        /// </summary>
        public void Deserialize(string json)
        {
            JSONNode jsonNode = JSON.Parse(json);
            this.State = (SceneSetupEventState)jsonNode["State"].AsInt;
        }
    }
}
