/*
 * Command carrying an IllustID and a PurchaseSuccessCallback delegate. Only IllustID is written to
 * JSON; the callback has no JSON form and Deserialize never touches it, so a command rebuilt from
 * JSON on a new struct has a null callback.
 */
using uFrame.MVVM;
using uFrame.Json;
using UnityEngine.Events;

namespace Welravia
{
    public struct PurchaseIllustCommand : IJSonSerializable
    {
        //fields
        string _IllustID;
        UnityEngine.Events.UnityAction _PurchaseSuccessCallback;
        //properties

        public string IllustID
        {
            get
            {
                return _IllustID;
            }
            set
            {
                _IllustID = value;
            }

        }

        public UnityEngine.Events.UnityAction PurchaseSuccessCallback
        {
            get
            {
                return _PurchaseSuccessCallback;
            }
            set
            {
                _PurchaseSuccessCallback = value;
            }

        }

        public string Serialize()
        {
            var jsonClass = new JSONClass();
            jsonClass.Add("IllustID", new JSONData(IllustID));
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
            var jsonNode = JSON.Parse(json);
            // Without the key, IllustID keeps its current value.
            if (jsonNode["IllustID"] != null)
            {
                IllustID = jsonNode["IllustID"].AsString;
            }
        }

    }

}
