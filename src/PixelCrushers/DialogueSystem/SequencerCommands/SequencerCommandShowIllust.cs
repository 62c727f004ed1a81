/*
 * ShowIllust(illustID): asks the illustration gallery to show an illustration and lasts until the
 * gallery reports, through OnSequenceEnd, that the player closed it.
 */
namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandShowIllust : MMSequencerCommand
    {
        public void Start()
        {
            Publish(new Welravia.ShowIllustCommand { Command = this, IllustID = GetParameter(0) });
        }

        public void OnSequenceEnd()
        {
            Stop();
        }
    }
}
