/*
 * Command carrying one HideNeverShowAgainOption flag, stored in JSON as a boolean under the same
 * key name.
 */
using uFrame.MVVM;
using uFrame.Json;
namespace Welravia
{
    public struct ShowOperaPromotionUICommand : IJSonSerializable
    {
        //fields
        bool _HideNeverShowAgainOption;
        //properties
        public bool HideNeverShowAgainOption
        {
            get
            {
                return _HideNeverShowAgainOption;
            }
            set
            {
                _HideNeverShowAgainOption = value;
            }

        }

        public string Serialize()
        {
            var jsonClass = new JSONClass();
            // Written on every call, so a serialized command always carries an explicit true or
            // false.
            jsonClass.Add("HideNeverShowAgainOption", new JSONData(HideNeverShowAgainOption));
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
            var jsonNode = JSON.Parse(json);
            // An absent key leaves the flag as it was, which is false on a newly created struct.
            if (jsonNode["HideNeverShowAgainOption"] != null)
            {
                HideNeverShowAgainOption = jsonNode["HideNeverShowAgainOption"].AsBool;
            }
        }

    }
}
