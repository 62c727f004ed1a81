/*
 * Queues an action that GameManagerService runs the next time the game status becomes Normal.
 * The action is a delegate, so nothing reaches JSON.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct AddActionToNormalStatusActionCommand : IJSonSerializable
    {
        private NormalStatusActionInfo _NormalStatusActionInfo;

        public NormalStatusActionInfo NormalStatusActionInfo { get { return _NormalStatusActionInfo; } set { _NormalStatusActionInfo = value; } }

        public string Serialize()
        {
            var json = new JSONClass();
            return json.ToString();
        }

        public void Deserialize(string json)
        {
        }
    }
}
