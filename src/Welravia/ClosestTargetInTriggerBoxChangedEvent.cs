/*
 * Names the object now closest to the player inside the player's trigger box.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct ClosestTargetInTriggerBoxChangedEvent : IJSonSerializable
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
