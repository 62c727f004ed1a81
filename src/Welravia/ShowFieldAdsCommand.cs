/*
 * Two ad commands: a payload-free one, and one carrying an ad type together with success and
 * failure callbacks.
 */
using uFrame.MVVM;
using uFrame.Json;
namespace Welravia
{
    public struct ShowFieldAdsCommand : IJSonSerializable
    {
        public string Serialize()
        {
            // Always an empty JSON object; Deserialize below ignores its input.
            var jsonClass = new JSONClass();
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }

    /// <summary>
    /// 광고 보기 버튼을 눌렀을 때 선행으로 다음과 같이 한 번 더 확인 patch 003
    ///
    /// /// 제목 : 광고 보기
    /// 확인
    /// 취소
    /// </summary>

    public struct ShowAdsPopupCommand : IJSonSerializable
    {
        //fields
        System.Action _CallbackOnSuccess;
        /// <summary>
        /// Both callbacks are plain delegates, null until assigned; nothing in this struct invokes
        /// them.
        /// </summary>
        System.Action _CallbackOnFail;
        AdsType _AdsType;
        //properties

        public System.Action CallbackOnSuccess
        {
            get
            {
                return _CallbackOnSuccess;
            }
            set
            {
                _CallbackOnSuccess = value;
            }

        }

        public System.Action CallbackOnFail
        {
            get
            {
                return _CallbackOnFail;
            }
            set
            {
                _CallbackOnFail = value;
            }

        }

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
            // Only the ad type is serialized, as its integer value. Both callbacks live only in
            // memory, and Deserialize leaves them unchanged.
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
