/*
 * Hosts several bundle popups and shows the one whose storeProductGDEKey matches the key from the
 * last OpenPackagePopupUICommand. Opening hides the currency display and pushes a UI depth entry
 * whose callback closes the popup. Closing shows the currency again and pops that entry, so each
 * open is paired with one close. A child popup's close button publishes
 * ClosePackagePopupUICommand, which triggers the close.
 */
using UnityEngine;
using Welravia;
using UniRx;
using uFrame.Kernel;
using UnityEngine.UI;
using UnityEngine.Events;
using GameDataEditor;

namespace Welravia
{
    public class PackagePopupRootView : PackagePopupRootViewBase
    {
        public PackagePopupView[] packagePopupViews;

        private string _curPackageStoreProductGDEKey;

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenPackagePopupUICommand>()
               .Subscribe((OpenPackagePopupUICommand args) =>
               {
                   // The key is stored before ExecuteShow so that OnActive can select the matching
                   // child.
                   _curPackageStoreProductGDEKey = args.StoreProductGDEKey;

                   ExecuteShow();
               })
               .DisposeWith(this);

            this.OnEvent<ClosePackagePopupUICommand>()
               .Subscribe((ClosePackagePopupUICommand _) =>
               {
                   ExecuteClose();
               })
               .DisposeWith(this);
        }

        protected override void OnActive()
        {
            base.OnActive();

            // Every child is set here: the match is activated and the others are hidden. A key
            // that matches no child leaves all of them hidden.
            for (int index = 0; index < packagePopupViews.Length; index++)
            {
                if (string.Equals(_curPackageStoreProductGDEKey, packagePopupViews[index].storeProductGDEKey))
                {
                    packagePopupViews[index].gameObject.SetActive(true);
                }

                else
                {
                    packagePopupViews[index].gameObject.SetActive(false);
                }
            }

            Publish(new HideCurrencyUICommand());

            Publish(new UIDepthChangeEvent(UIDepthChangeType.Push, new UnityAction(() =>
            {
                ExecuteClose();
            })));
        }

        protected override void OnInactive()
        {
            base.OnInactive();

            // Only the first matching child is deactivated; OnActive already hid the others.
            for (int index = 0; index < packagePopupViews.Length; index++)
            {
                if (string.Equals(_curPackageStoreProductGDEKey, packagePopupViews[index].storeProductGDEKey))
                {
                    packagePopupViews[index].gameObject.SetActive(false);

                    break;
                }
            }

            Publish(new ShowCurrencyUICommand());
            Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
        }
    }
}
