/*
 * Payload structs for two purchase analytics events, each round-tripping its properties through a
 * flat JSON object keyed by property name. Serialize writes every property, while Deserialize sets
 * only those whose keys are present, so absent keys keep whatever the struct already held. Because
 * these are structs, they are copied on assignment and when passed by value, so calling
 * Deserialize on a copy leaves the original unchanged.
 */
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.Kernel;
using uFrame.ECS;
using uFrame.MVVM;
using uFrame.Serialization;
using uFrame.Serialization.Surrogates;
using UnityEngine.Events;
using uFrame.Json;

namespace Welravia
{
    /// <summary>
    /// Groups a quest name, an IllustID and a FlowChannel for one purchase report; all three are
    /// strings.
    /// </summary>
    public struct AnalyticsIllustPurchaseEvent : IJSonSerializable
    {
        //fields
        string _QuestFullName;
        string _IllustID;
        string _FlowChannel;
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
        public string FlowChannel
        {
            get
            {
                return _FlowChannel;
            }
            set
            {
                _FlowChannel= value;
            }

        }

        /// <summary>
        /// These key strings must match the ones read in Deserialize; renaming one side alone makes
        /// that field silently drop out of the round trip.
        /// </summary>
        public string Serialize()
        {
            var jsonClass = new JSONClass();
            jsonClass.Add("QuestFullName", new JSONData(QuestFullName));
            jsonClass.Add("IllustID", new JSONData(IllustID));
            jsonClass.Add("FlowChannel", new JSONData(FlowChannel));
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
            var jsonNode = JSON.Parse(json);
            // Each key is tested on its own, so a partial object such as {"IllustID":"a"} updates
            // only IllustID.
            if (jsonNode["QuestFullName"] != null)
            {
                QuestFullName = jsonNode["QuestFullName"].AsString;
            }
            if (jsonNode["IllustID"] != null)
            {
                IllustID = jsonNode["IllustID"].AsString;
            }
            if (jsonNode["FlowChannel"] != null)
            {
                FlowChannel = jsonNode["FlowChannel"].AsString;
            }
        }
    }

    /// <summary>
    /// Carries currency, quest name, price and product ID for one store purchase report.
    /// </summary>
    public struct AnalyticsStoreProductPurchaseEvent : IJSonSerializable
    {

        //fields
        string _Currency;
        string _QuestFullName;
        /// <summary>
        /// The price is held as a float, so it travels as a JSON number and inherits float
        /// precision limits on exact decimal amounts.
        /// </summary>
        float _LocalizedPrice;
        string _ProductID;
        //properties

        public string Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                _Currency = value;
            }

        }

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

        /// <summary>
        /// 값을 설정하거나 가져옵니다.
        /// </summary>
        public float LocalizedPrice
        {
            get
            {
                return _LocalizedPrice;
            }
            set
            {
                _LocalizedPrice = value;
            }

        }

        public string ProductID
        {
            get
            {
                return _ProductID;
            }
            set
            {
                _ProductID = value;
            }

        }

        /// <summary>
        /// All four properties are written on each call, in declaration order.
        /// </summary>
        public string Serialize()
        {
            var jsonClass = new JSONClass();
            jsonClass.Add("Currency", new JSONData(Currency));
            jsonClass.Add("QuestFullName", new JSONData(QuestFullName));
            jsonClass.Add("LocalizedPrice", new JSONData(LocalizedPrice));
            jsonClass.Add("ProductID", new JSONData(ProductID));
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
            var jsonNode = JSON.Parse(json);
            if (jsonNode["Currency"] != null)
            {
                Currency = jsonNode["Currency"].AsString;
            }
            if (jsonNode["QuestFullName"] != null)
            {
                QuestFullName = jsonNode["QuestFullName"].AsString;
            }
            // AsFloat reads the number back; thanks to the presence check, a missing price leaves
            // LocalizedPrice unchanged, for example 0 on a new struct.
            if (jsonNode["LocalizedPrice"] != null)
            {
                LocalizedPrice = jsonNode["LocalizedPrice"].AsFloat;
            }
            if (jsonNode["ProductID"] != null)
            {
                ProductID = jsonNode["ProductID"].AsString;
            }
        }

    }
}
