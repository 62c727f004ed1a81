/*
 * Two analytics payloads that round-trip through flat JSON objects using the uFrame.Json node API:
 * one carries a quest name string, the other an ad type enum.
 */
using uFrame.MVVM;
using uFrame.Json;
using UFrame.IGSystem;
using uFrame.Kernel;

namespace Welravia
{
    public class AnalyticsQuestEntryEndEventBase : IJSonSerializable
    {
        //fields
        string _QuestFullName;
        //properties

        public string QuestFullName
        {
            get
            {
                return _QuestFullName;
            }
            set
            {
                _QuestFullName = value;
            }

        }


        public virtual string Serialize()
        {
            var jsonClass = new JSONClass();
            jsonClass.Add("QuestFullName", new JSONData(QuestFullName));
            return jsonClass.ToString();
        }

        /// <summary>
        /// The key is checked first, so JSON without it leaves QuestFullName at its previous value
        /// instead of clearing it.
        /// </summary>
        public virtual void Deserialize(string json)
        {
            var jsonNode = JSON.Parse(json);
            if (jsonNode["QuestFullName"] != null)
            {
                QuestFullName = jsonNode["QuestFullName"].AsString;
            }
        }
    }

    /// <summary>
    /// ads click analysis
    /// </summary>
    public struct AnalyticsWatchAdsEvent : IJSonSerializable
    {

        //fields
        AdsType _AdsType;

        //properties
        public AdsType AdsType
        {
            get
            {
                return _AdsType;
            }
            set
            {
                _AdsType = value;
            }

        }

        public string Serialize()
        {
            var jsonClass = new JSONClass();
            // The enum is written as its integer value, so renumbering AdsType members changes
            // what stored or sent payloads mean.
            jsonClass.Add("AdsType", new JSONData((int)AdsType));
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
            var jsonNode = JSON.Parse(json);
            // The integer is cast straight to AdsType with no presence check, so any number is
            // accepted, even one that matches no declared member.
            AdsType = (AdsType)jsonNode["AdsType"].AsInt;
        }
    }
}
