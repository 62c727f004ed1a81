/*
 * Ends a minigame by publishing a finish command through uFrame's event aggregator, then succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;
using uFrame.Kernel;

namespace Welravia {
    [TaskCategory("Welravia")]
    [TaskDescription("Finish MiniGame")]
    public class ReturnToDialogue : Action {
        private FinishMinigameCommand cmd;
        public override void OnAwake() {
            // A single command instance is made at Awake and reused on every publish.
            cmd = new FinishMinigameCommand();
        }
        public override TaskStatus OnUpdate() {
            uFrameKernel.EventAggregator.Publish(cmd);
            return TaskStatus.Success;
        }   
    }
}
