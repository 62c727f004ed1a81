/*
 * A coroutine sequencer command that sets the next quest date, fades the camera filter to black,
 * shows the time message, then filters to gray. It stops only after about 7 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using PixelCrushers.DialogueSystem;
using System;
using Welravia;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandChangeTime : MMSequencerCommand
    {
        public IEnumerator Start()
        {
            string nextQuestDateString = GetParameter(0);

            Publish(new SetNextQuestDateCommand() { NextQuestDateTime = Convert.ToDateTime(nextQuestDateString, System.Globalization.CultureInfo.InvariantCulture) });
            Publish(new CameraFilterCommand() { Color = Color.black, Duration = 1.5f });

            // Each wait matches the filter duration, so the next step begins once the transition
            // ends.
            yield return new WaitForSeconds(1.5f);

            Publish(new StartShowTimeMessageCommand());

            yield return new WaitForSeconds(4f);

            Publish(new CameraFilterCommand() { Color = Color.gray, Duration = 1.5f });

            yield return new WaitForSeconds(1.5f);

            Stop();
        }
    }
}
