/*
 * Tells a running level-change conversation that the new level has loaded. It sits with the
 * project's sequencer commands, whose namespace the level manager names it by.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public struct FinishChangeLevelCommand : IJSonSerializable
    {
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
