/*
 * Task that calls DoInterrupt on every listed Interrupt task in a single update, passing Success
 * or Failure according to interruptSuccess, then returns Success itself.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Perform the actual interruption. This will immediately stop the specified tasks from running and will return success or failure depending on the value of interrupt success.")]
    [TaskIcon("{SkinColor}PerformInterruptionIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=17")]
    public class PerformInterruption : Action
    {
        [Tooltip("The list of tasks to interrupt. Can be any number of tasks")]
        public Interrupt[] interruptTasks;
        [Tooltip("When we interrupt the task should we return a task status of success?")]
        public SharedBool interruptSuccess;

        // Executes each frame
        public override TaskStatus OnUpdate()
        {
            // Update all task interrupts
            for (int i = 0; i < interruptTasks.Length; ++i)
            {
                // Every Interrupt task gets the same status, so interruptSuccess decides what the
                // interrupted branches report, not this task's own result. With an empty array the
                // loop is skipped and the task still succeeds.
                interruptTasks[i].DoInterrupt(interruptSuccess.Value ? TaskStatus.Success : TaskStatus.Failure);
            }

            // Return success after every task interrupt has performed successfully
            return TaskStatus.Success;
        }

        // Set everything back to the default values
        public override void OnReset()
        {
            interruptTasks = null;
            interruptSuccess = false;
        }
    }
}
