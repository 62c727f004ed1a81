/*
 * Tints the UI camera with a colour over a duration. Only the duration is written to JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct UICameraFilterCommand : IJSonSerializable
    {
        private UnityEngine.Color _Color;
        private float _Duration;

        public UnityEngine.Color Color { get { return _Color; } set { _Color = value; } }

        public float Duration { get { return _Duration; } set { _Duration = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("Duration", new JSONData(Duration));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["Duration"] != null) Duration = node["Duration"].AsFloat;
        }
    }
}
