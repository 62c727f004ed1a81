/*
 * Hosts several promotion popups. On OpenPromotionPopupUICommand it remembers the given key and
 * shows itself, activating only the child whose promotionGDEKey matches.
 * ClosePromotionPopupUICommand closes the root, and deactivation hides the matched child. Unlike
 * the bundle popup root, it publishes no currency or UI depth events.
 */
using UnityEngine;
using Welravia;
using UniRx;
using uFrame.Kernel;

namespace Welravia
{
    public class PromotionPopupRootView : PromotionPopupRootViewBase
    {
        public PromotionPopupUIView[] promotionPopupViews;

        private string _curPromotionGDEKey;

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenPromotionPopupUICommand>()
               .Subscribe((OpenPromotionPopupUICommand args) =>
               {
                   // The key is stored before ExecuteShow so that OnActive sees the new key.
                   _curPromotionGDEKey = args.PromotionGDEData.Key;

                   ExecuteShow();
               })
               .DisposeWith(this);

            this.OnEvent<ClosePromotionPopupUICommand>()
               .Subscribe((ClosePromotionPopupUICommand _) =>
               {
                   ExecuteClose();
               })
               .DisposeWith(this);
        }

        protected override void OnActive()
        {
            base.OnActive();

            // All children are set on each activation, so only the match stays visible; with no
            // match, all are hidden.
            for (int index = 0; index < promotionPopupViews.Length; index++)
            {
                if (string.Equals(_curPromotionGDEKey, promotionPopupViews[index].promotionGDEKey))
                {
                    promotionPopupViews[index].gameObject.SetActive(true);
                }

                else
                {
                    promotionPopupViews[index].gameObject.SetActive(false);
                }
            }
        }

        protected override void OnInactive()
        {
            base.OnInactive();


            for (int index = 0; index < promotionPopupViews.Length; index++)
            {
                // The loop stops after the first match.
                if (string.Equals(_curPromotionGDEKey, promotionPopupViews[index].promotionGDEKey))
                {
                    promotionPopupViews[index].gameObject.SetActive(false);

                    break;
                }
            }
        }
    }
}
