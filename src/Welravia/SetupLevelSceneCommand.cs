/*
 * Command with no data: its JSON form is an empty object and Deserialize ignores its input, so
 * only its type carries meaning.
 */
using uFrame.MVVM;
using uFrame.Json;

namespace Welravia
{
    public class SetupLevelSceneCommandBase : IJSonSerializable
    {
        public virtual string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            return jsonClass.ToString();
        }

        public virtual void Deserialize(string json)
        {
        }
    }

    public class SetupLevelSceneCommand : SetupLevelSceneCommandBase
    {
    }
}
