/*
 * Drives the currency display, a button whose label shows the amount returned by EncryptedStorage
 * and whose click publishes OpenIAPShopCommand. The label is set once in Initialize and set again
 * on each IAPCurrencyChangedEvent. Show and close commands, game status changes and the start of a
 * level end all go to CurrencyUI to show or close the display.
 */
namespace Welravia
{
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;

    public class CurrencyUIView : CurrencyUIViewBase
    {
        Button _currencyUIButton;
        TextMeshProUGUI _currencyText;

        protected override void Awake ()
        {
            base.Awake ();
            _currencyUIButton = uiContainer.transform.Find ("ButtonCurrencyUI").GetComponent<Button> ();
            _currencyText = _currencyUIButton.transform.Find ("TextCurrency").GetComponent<TextMeshProUGUI> ();
        }

        protected override void Initialize ()
        {
            base.Initialize ();
            // Fills the label when the view starts, since after this it only changes on an
            // IAPCurrencyChangedEvent.
            RefreshCurrnecyUI ();
        }

        public override void Bind ()
        {
            base.Bind ();
            _currencyUIButton.BindButtonToHandler (() => {
                this.Publish (new OpenIAPShopCommand());
            });
        }

        protected override void SubscribeEvent ()
        {
            base.SubscribeEvent ();
            this.OnEvent<ShowCurrencyUICommand>().Subscribe((_) => {
                CurrencyUI.ExecuteShow();
            }).DisposeWith(this);

            this.OnEvent<CloseCurrencyUICommand> ().Subscribe ((_) => {
                CurrencyUI.ExecuteClose ();
            }).DisposeWith (this);
            // A hide command is handled the same way as a close command.
            this.OnEvent<HideCurrencyUICommand>().Subscribe(_ => CurrencyUI.ExecuteClose()).DisposeWith(this);

            this.OnEvent<EncryptedStorage.IAPCurrencyChangedEvent>().Subscribe(OnCurrencyChanged).DisposeWith(this);
        }

        void RefreshCurrnecyUI()
        {
            _currencyText.text = AutoSingletonManager<EncryptedStorage>.Instance.GetCurrency ();
        }

        void OnCurrencyChanged(EncryptedStorage.IAPCurrencyChangedEvent command)
        {
            RefreshCurrnecyUI ();
        }

        protected override void OnGameStatusEventChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusEventChanged (data);
            CurrencyUI.ExecuteClose ();
        }

        protected override void OnGameStatusNormalChanged (GameStatusChangedEvent data)
        {
            base.OnGameStatusNormalChanged (data);
            // Normal status is the only game status handled here that shows the display; event,
            // popup and game-to-main-menu statuses close it.
            CurrencyUI.ExecuteShow ();
        }

        protected override void OnGameStatusPopupChanged (GameStatusChangedEvent data)
        {
            base.OnGameStatusPopupChanged (data);
            CurrencyUI.ExecuteClose ();
        }

        protected override void OnGameStatusGameToMainMenuChanged(GameStatusChangedEvent data)
        {
            base.OnGameStatusGameToMainMenuChanged(data);
            CurrencyUI.ExecuteClose();
        }

        protected override void OnLevelEndReady(LevelEndReadyEvent data)
        {
            base.OnLevelEndReady(data);

            // Closes only at the Start state of a level end; other states leave the display as it
            // is.
            if (data.State == LevelEndReadyEventState.Start)
                CurrencyUI.ExecuteClose();
        }
    }
}
