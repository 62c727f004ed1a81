/*
 * Queues a localized rate-the-app popup instead of showing it. The popup command is built now and
 * wrapped in a RateApp normal-status action, and that action publishes the popup whenever it is
 * run.
 */
using Welravia;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;
using DynamicBinding;
using UnityEngine.Events;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandShowRateAppPopup : MMSequencerCommand
    {
        public void Start()
        {
            Debug.Log("ShowRateAppPopup");

            // The texts are localized when this command runs, not when the popup appears, so a
            // later language change won't show in it.
            var popupCommand = new ShowModalPopupCommand()
            {
                Header = ResourceManager.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_nReview),
                Description = ResourceManager.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Review_Description),
                YesCallback = () => {
                    MMTools.GoToRateApp();
                },
                YesDescription = ResourceManager.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_vReview),
                NoDescription = ResourceManager.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_NextTime),
            };

            NormalStatusActionInfo rateAppActionInfo = new NormalStatusActionInfo() {
                NormalStatusActionType = NormalStatusActionType.RateApp,
                Action = () => {
                    Publish(popupCommand);
                }
            };

            Publish(new AddActionToNormalStatusActionCommand() { NormalStatusActionInfo = rateAppActionInfo });
            Debug.Log("ShowRateAppPopup End");
            // The command stops right away, so the sequence doesn't wait for the popup.
            Stop();
         }
    }
}
