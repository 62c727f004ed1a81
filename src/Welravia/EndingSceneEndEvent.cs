/*
 * Data-less event that EndingView publishes when it leaves for the main menu. It serializes to an
 * empty JSON object and ignores deserialize input.
 */
using Invert.uFrame.MVVM;
using uFrame.Json;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Services;

namespace Welravia
{
    public struct EndingSceneEndEvent : IJSonSerializable
    {
        public string Serialize()
        {
            var node = new JSONClass();
            return node.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
}
