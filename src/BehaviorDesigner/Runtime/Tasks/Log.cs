/*
 * Debugging task that writes the shared text to the Unity console, as an error when logError is
 * set, and always succeeds on the same update.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Log is a simple task which will output the specified text and return success. It can be used for debugging.")]
    [TaskIcon("{SkinColor}LogIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=16")]
    public class Log : Action
    {
        [Tooltip("Text to output to the log")]
        public SharedString text;
        [Tooltip("Is this text an error?")]
        public SharedBool logError;

        // Returns success after logging the text
        public override TaskStatus OnUpdate()
        {
            if (logError.Value)
            {
                Debug.LogError(text);
            }
            else
            {
                Debug.Log(text);
            }
            return TaskStatus.Success;
        }

        // Set everything back to the default values
        public override void OnReset()
        {
            // Strings and bools assign straight to the shared variables through their implicit
            // conversions, resetting to empty text and a normal log.
            text = string.Empty;
            logError = false;
        }
    }
}
