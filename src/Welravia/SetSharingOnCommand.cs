/*
 * Command carrying a single isSharingOn flag, written to JSON as a boolean and read back with
 * AsBool.
 */
using uFrame.MVVM;
using uFrame.Json;

namespace Welravia
{
    public struct SetSharingOnCommand : IJSonSerializable
    {
        //fields
        bool _isSharingOn;
        //properties
        public bool isSharingOn
        {
            get
            {
                return _isSharingOn;
            }
            set
            {
                _isSharingOn = value;
            }
        }

        /// <summary>
        /// Serializes into a json string
        /// </summary>
        public string Serialize()
        {
            var jsonClass = new JSONClass();
            // The key string matches the property name and must match the one Deserialize reads.
            jsonClass.Add("isSharingOn", new JSONData(isSharingOn));
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
            var jsonNode = JSON.Parse(json);
            // Without the key, the flag keeps its current value, which is false on a new struct.
            if (jsonNode["isSharingOn"] != null)
            {
                isSharingOn = jsonNode["isSharingOn"].AsBool;
            }
        }
    }
}
