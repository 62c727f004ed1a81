/*
 * Marker event with no fields; ChapterDirectionEndEvent inherits the Base class's virtual JSON
 * methods, which write an empty object and read nothing.
 */
using uFrame.MVVM;
using uFrame.Json;

namespace Welravia
{
    public class ChapterDirectionEndEventBase : IJSonSerializable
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

    public class ChapterDirectionEndEvent : ChapterDirectionEndEventBase
    {
    }
}
