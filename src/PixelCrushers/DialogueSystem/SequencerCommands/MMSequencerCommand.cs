/*
 * The project's base for sequencer commands that talk to the game: a SequencerCommand that can
 * publish commands and events on the uFrame kernel's event aggregator.
 */
using uFrame.Kernel;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public abstract class MMSequencerCommand : SequencerCommand
    {
        protected void Publish<TEvent>(TEvent message)
        {
            uFrameKernel.EventAggregator.Publish(message);
        }
    }
}
