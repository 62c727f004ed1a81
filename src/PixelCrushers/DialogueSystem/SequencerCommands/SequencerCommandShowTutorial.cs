/*
 * Calls the Lua function ShowTutorial with the first parameter as a string argument, then stops.
 */
using PixelCrushers.DialogueSystem;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandShowTutorial : MMSequencerCommand
    {
        public void Start()
        {
            string tutorialKey = GetParameter(0);
            Debug.Log("ShowTutorial : " + tutorialKey);

            // Backslashes are escaped before quotes so the added escapes aren't doubled; for
            // example, a"b is passed as "a\"b". A null key becomes an empty string.
            string escapedKey = (tutorialKey ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            Lua.Run(string.Format("ShowTutorial(\"{0}\")", escapedKey));
            Stop();
        }
    }
}
