/*
 * Marker event with no fields, so serializing gives an empty JSON object and deserializing changes
 * nothing.
 */
using uFrame.MVVM;
using uFrame.Json;

namespace Welravia
{
    /// <summary>
    /// 로딩이 시작될 때 발행하는 이벤트
    /// </summary>
    public struct LoadingStartEvent : IJSonSerializable
    {
        public string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            return jsonClass.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
}
