/*
 * Asks the player's trigger box to add an object that entered it to its target list.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public struct AddTargetInTriggerBoxListCommand : IJSonSerializable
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
