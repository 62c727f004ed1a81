/*
 * Setup event carrying a level scene and a state; LevelSceneSetupEvent adds nothing, so the Base
 * class does all the work. Only State is written to JSON.
 */
using uFrame.MVVM;
using uFrame.Json;

namespace Welravia
{
    public class LevelSceneSetupEventBase : IJSonSerializable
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
        private LevelSceneSetupEventState _State;

        public LevelSceneSetupEventState State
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

        /// <summary>
        /// Virtual so that a subclass can override the JSON form; State is stored as its integer
        /// value under "State".
        /// </summary>
        public virtual string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            jsonClass.Add("State", new JSONData((int)this.State));
            return jsonClass.ToString();
        }

        /// <summary>
        /// Reads State without checking that the key is present and casts the integer back to
        /// LevelSceneSetupEventState.
        /// </summary>
        public virtual void Deserialize(string json)
        {
            JSONNode jsonNode = JSON.Parse(json);
            this.State = (LevelSceneSetupEventState)jsonNode["State"].AsInt;
        }
    }

    public class LevelSceneSetupEvent : LevelSceneSetupEventBase
    {
    }
}
