/*
 * Dialogue sequencer command that queues the promotion popup instead of showing it at once. When
 * MMTools reports no ending yet, it wraps a ShowOperaPromotionUICommand, with the don't-show-again
 * toggle hidden, in a NormalStatusActionInfo. It then publishes that info through
 * AddActionToNormalStatusActionCommand. It stops in the same frame on both paths, so the sequence
 * never waits for the popup.
 */
using UnityEngine;
using PixelCrushers;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
	public class SequencerCommandShowOperaPromotionUI : MMSequencerCommand
	{
        public void Start() {
            Debug.Log ("ShowOperaPromotionUI");

            // 엔딩을 날 클리어 했다면 다시 보여 주지 않는다.
            if (MMTools.GetEndingCount () >= 1) {
                Stop ();

                return;
            }

			Welravia.NormalStatusActionInfo showOperaPromotionUIActionInfo = new Welravia.NormalStatusActionInfo () {
                NormalStatusActionType = Welravia.NormalStatusActionType.KickstarterPopup,
                Action = () => {
                    Publish (new Welravia.ShowOperaPromotionUICommand () {
                        HideNeverShowAgainOption = true
                    });
                }
            };

            Welravia.AddActionToNormalStatusActionCommand command = new Welravia.AddActionToNormalStatusActionCommand ();
            command.NormalStatusActionInfo = showOperaPromotionUIActionInfo;

            Publish (command);

            Debug.Log ("ShowOperaPromotionUI End");
            Stop ();
        }
	}
}
