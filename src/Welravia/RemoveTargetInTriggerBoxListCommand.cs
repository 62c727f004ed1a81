/*
 * Asks the player's trigger box to remove an object that left it from its target list.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct RemoveTargetInTriggerBoxListCommand : IJSonSerializable
    {
        private UnityEngine.GameObject _target;

        public UnityEngine.GameObject target { get { return _target; } set { _target = value; } }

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
