/*
 * Payload-free command base: Serialize returns an empty JSON object and Deserialize ignores its
 * input. Both are virtual, so subclasses can add fields.
 */
using uFrame.MVVM;
using uFrame.Json;
using UFrame.IGSystem;
using uFrame.Kernel;

namespace Welravia
{
    public class ClosePromotionPopupUICommandBase : IJSonSerializable
    {

        public virtual string Serialize()
        {
            var jsonClass = new JSONClass();
            return jsonClass.ToString();
        }

        public virtual void Deserialize(string json)
        {
        }
    }
}
