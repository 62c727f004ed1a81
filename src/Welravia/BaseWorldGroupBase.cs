/*
 * Implements IJSonSerializable with no fields: Serialize always yields an empty JSON object and
 * Deserialize ignores its input, so nothing survives a round trip.
 */
namespace Welravia {
    using uFrame.MVVM;
    using uFrame.MVVM.Extension;
    using uFrame.MVVM.ViewModels;
    using uFrame.MVVM.Events;
    using uFrame.MVVM.Views;
    using uFrame.IOC;
    using uFrame.Json;

    public class BaseWorldGroupBase : IJSonSerializable
    {
        public virtual string Serialize()
        {
            JSONClass jsonObject = new JSONClass();
            return jsonObject.ToString();
        }
        
        public virtual void Deserialize(string json)
        {
        }
    }
}
