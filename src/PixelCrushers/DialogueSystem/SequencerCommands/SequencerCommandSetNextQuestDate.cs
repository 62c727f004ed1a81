/*
 * A sequencer command that reads a date string from its first parameter, publishes it as the next
 * quest date and stops at once.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;
using Welravia;
using UnityEngine.Events;
namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandSetNextQuestDate : MMSequencerCommand
    {
        public void Start()
        {
            Debug.Log("SetNextQuestDate");

            string nextQuestDateString = GetParameter(0);
            Debug.Log("nextQuestDateString : " + nextQuestDateString);

            // The date is read month first, as the database writes it, whatever the device's culture;
            // Convert.ToDateTime throws FormatException on a string it can't read.
            Publish(new SetNextQuestDateCommand(){ NextQuestDateTime = Convert.ToDateTime(nextQuestDateString, System.Globalization.CultureInfo.InvariantCulture)});

            Stop();
        }
    }
}
