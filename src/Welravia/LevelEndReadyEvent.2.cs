/*
 * Level-end notice carrying a state and a level scene. The transition service publishes it twice
 * per level exit, Start before the fade and End after it, and sets only State.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct LevelEndReadyEvent : IJSonSerializable
    {
        // JSon 객체와 맵핑되지 않는 변수이기 때문에 강제로 Getter, Setter를 구현했음.
        LevelScene _LevelScene;

        public LevelScene LevelScene
        {
            get
            {
                return _LevelScene;
            }
            set
            {
                _LevelScene = value;
            }
        }
        private LevelEndReadyEventState _State;

        public LevelEndReadyEventState State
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
        /// State is read without a presence check and cast back from its integer form; LevelScene
        /// is never restored from JSON.
        /// </summary>
        public void Deserialize(string json)
        {
            JSONNode jsonNode = JSON.Parse(json);
            this.State = (LevelEndReadyEventState)jsonNode["State"].AsInt;
        }
    }
}
