/*
 * Carries a level-start notice made of a state, a first-level-since-play flag and a level scene.
 * Only State and IsFirstLevelSincePlay go through JSON; LevelScene lives only in the struct value.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct LevelStartReadyEvent : IJSonSerializable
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
        private LevelStartReadyEventState _State;
        private bool _IsFirstLevelSincePlay;

        public LevelStartReadyEventState State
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
        public bool IsFirstLevelSincePlay
        {
            get
            {
                return _IsFirstLevelSincePlay;
            }

            set
            {
                _IsFirstLevelSincePlay = value;
            }
        }

        /// <summary>
        /// State is written as its integer value, and the flag is written as a boolean.
        /// </summary>
        public string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            jsonClass.Add("State", new JSONData((int)this.State));
            jsonClass.Add("IsFirstLevelSincePlay", new JSONData(this.IsFirstLevelSincePlay));
            return jsonClass.ToString();
        }

        /// <summary>
        /// State is read and cast from an integer on every call, while IsFirstLevelSincePlay keeps
        /// its current value when its key is absent. LevelScene is never touched, so it keeps
        /// whatever value the struct already had.
        /// </summary>
        public void Deserialize(string json)
        {
            JSONNode jsonNode = JSON.Parse(json);
            this.State = (LevelStartReadyEventState)jsonNode["State"].AsInt;
            if (jsonNode["IsFirstLevelSincePlay"] != (object)null)
            {
                this.IsFirstLevelSincePlay = jsonNode["IsFirstLevelSincePlay"].AsBool;
            }
        }
    }
}
