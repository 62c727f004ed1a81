/*
 * Event carrying the name of the next level, written to and read from JSON under the key
 * "NextLevel".
 */
using uFrame.MVVM;
using uFrame.Json;

namespace Welravia
{
    /// <summary>
    /// 로딩이 끝났을 때 발행하는 이벤트
    /// </summary>
    public struct LoadingEndEvent : IJSonSerializable
    {
        private string _NextLevel;

        public string NextLevel
        {
            get
            {
                return _NextLevel;
            }

            set
            {
                _NextLevel = value;
            }
        }

        public string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            jsonClass.Add("NextLevel", new JSONData(this.NextLevel));
            return jsonClass.ToString();
        }

        /// <summary>
        /// When the key is absent, NextLevel keeps its current value rather than being cleared, so
        /// the struct's earlier value survives.
        /// </summary>
        public void Deserialize(string json)
        {
            JSONNode jsonNode = JSON.Parse(json);
            if (jsonNode["NextLevel"] != (object)null)
            {
                this.NextLevel = jsonNode["NextLevel"].AsString;
            }
        }
    }
}
