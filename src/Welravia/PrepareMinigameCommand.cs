/*
 * Runs the minigame countdown, then the start callback; the over callback is kept for a failure.
 * Callbacks are delegates and are not written to JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct PrepareMinigameCommand : IJSonSerializable
    {
        private System.Action _MinigameStartCallback;
        private System.Action _MinigameOverCallback;
        private string _MessageAfterGameOver;

        public System.Action MinigameStartCallback { get { return _MinigameStartCallback; } set { _MinigameStartCallback = value; } }

        public System.Action MinigameOverCallback { get { return _MinigameOverCallback; } set { _MinigameOverCallback = value; } }

        public string MessageAfterGameOver { get { return _MessageAfterGameOver; } set { _MessageAfterGameOver = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            json.Add("MessageAfterGameOver", new JSONData(MessageAfterGameOver));
            return json.ToString();
        }

        public void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["MessageAfterGameOver"] != null) MessageAfterGameOver = node["MessageAfterGameOver"].AsString;
        }
    }
}
