/*
 * Shows a reusable modal dialog that is configured for each request. A ShowModalPopupCommand
 * carries a header text or header sprite key, a description, two optional footer lines, and labels
 * plus callbacks for up to three buttons. ShowModalPopup applies all of these to the cached child
 * objects before showing. Any part whose text is empty is hidden, so one prefab serves one-, two-
 * and three-button layouts. ShowPredefinedPopupCommand is turned into a ready-made
 * ShowModalPopupCommand and published again, so it comes back through the same ShowModalPopup
 * path.
 */
using System;
using uFrame.Kernel;
using UnityEngine;
using UniRx;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Welravia
{
    public class BaseModalPopupUIView : BaseModalPopupUIViewBase
    {
        public enum PopupState
        {
            None,
            Show,
            Yes,
            No
        }

        private GameObject _goBackPanel;
        private Image _imgHeader;
        private TMPro.TextMeshProUGUI _textHeader;
        private TMPro.TextMeshProUGUI _textDescription;
        private TMPro.TextMeshProUGUI _textFooter1;
        private TMPro.TextMeshProUGUI _textFooter2;
        private Button _btnYes;
        private Button _btnYes2;
        private Button _btnNo;
        private TMPro.TextMeshProUGUI _textYes;
        private TMPro.TextMeshProUGUI _textYes2;
        private TMPro.TextMeshProUGUI _textNo;
        private Transform _spaceFooterStart;
        private Transform _spaceFooterEnd;

        protected override void Awake()
        {
            base.Awake();

            // All later lookups are relative to PnlPopupUI. The header text sits under Header and
            // the buttons under BtnGroup, so these paths must match the prefab hierarchy.
            _goBackPanel = uiContainer.transform.Find("PnlPopupUI").gameObject;

            _imgHeader = _goBackPanel.transform.Find("ImgHeader").GetComponent<Image>();
            _textHeader = _goBackPanel.transform.Find("Header/TextHeader").GetComponent<TMPro.TextMeshProUGUI>();
            _textDescription = _goBackPanel.transform.Find("TextDesc").GetComponent<TMPro.TextMeshProUGUI>();
            _textFooter1 = _goBackPanel.transform.Find("TextFooter1").GetComponent<TMPro.TextMeshProUGUI>();
            _textFooter2 = _goBackPanel.transform.Find("TextFooter2").GetComponent<TMPro.TextMeshProUGUI>();

            _spaceFooterStart = _goBackPanel.transform.Find("SpaceFooterStart");
            _spaceFooterEnd = _goBackPanel.transform.Find("SpaceFooterEnd");

            _btnYes = _goBackPanel.transform.Find("BtnGroup/BtnYes").GetComponent<Button>();
            _btnYes2 = _goBackPanel.transform.Find("BtnGroup/BtnYes2").GetComponent<Button>();
            _btnNo = _goBackPanel.transform.Find("BtnGroup/BtnNo").GetComponent<Button>();
            // Each label is found under its own button, so a button and its Text child have to
            // move together in the hierarchy.
            _textYes = _btnYes.transform.Find("Text").GetComponent<TMPro.TextMeshProUGUI>();
            _textNo = _btnNo.transform.Find("Text").GetComponent<TMPro.TextMeshProUGUI>();
            _textYes2 = _btnYes2.transform.Find("Text").GetComponent<TMPro.TextMeshProUGUI>();
        }

        protected override void Initialize()
        {
            base.Initialize();

            BaseModalPopupUI.PopupType = PopupType.NewScreen;

            LocalizeUI();
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<ShowModalPopupCommand>().Subscribe((a) => { ShowModalPopup(a); })
                .DisposeWith(this);

            this.OnEvent<ShowPredefinedPopupCommand>().Subscribe(ShowPredefinedPopup)
                .DisposeWith(this);

            // CloseModalPopupCommand closes whatever is shown without running any button callback.
            this.OnEvent<CloseModalPopupCommand>().Subscribe(_ => { ExecuteClose(); })
                .DisposeWith(this);

            this.OnEvent<LanguageChangedEvent>().Subscribe(_ => { LocalizeUI(); })
                .DisposeWith(this);
        }

        private void LocalizeUI()
        {
        }

        public void ShowModalPopup(ShowModalPopupCommand command)
        {
            Debug.Log("[ShowModalPopup]");
            // All parts are applied before ExecuteShow, so the popup never appears with the
            // previous request's header, footers or buttons.
            SetHeader(command);
            SetDescription(command);
            SetFooter(command);
            SetButton(command);
            ExecuteShow();
        }

        private void SetHeader(ShowModalPopupCommand command)
        {
            // A sprite key takes priority over Header. When both are given only the image shows,
            // and the text object is hidden without its text being updated.
            if (!string.IsNullOrEmpty(command.HeaderImgSpriteKey))
            {
                _imgHeader.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(
                    command.HeaderImgSpriteKey, ResourceManager.CacheLifeTime.None);
                _imgHeader.gameObject.SetActive(true);
                _textHeader.gameObject.SetActive(false);
            }
            else
            {
                _imgHeader.gameObject.SetActive(false);
                _textHeader.text = command.Header;
                _textHeader.gameObject.SetActive(true);
            }
        }

        private void SetDescription(ShowModalPopupCommand command)
        {
            _textDescription.text = command.Description;
        }

        private void SetFooter(ShowModalPopupCommand command)
        {
            Debug.LogFormat("footer1 : {0}, footer2 : {1}", command.Footer1, command.Footer2);
            // The spacers around the footer are shown when at least one footer has text. For
            // example, Footer1 "A" with an empty Footer2 keeps both spacers and hides only
            // TextFooter2.
            if (string.IsNullOrEmpty(command.Footer1) && string.IsNullOrEmpty(command.Footer2))
            {
                _spaceFooterStart.gameObject.SetActive(false);
                _spaceFooterEnd.gameObject.SetActive(false);
            }
            else
            {
                _spaceFooterStart.gameObject.SetActive(true);
                _spaceFooterEnd.gameObject.SetActive(true);
            }

            // A hidden footer keeps its old text; this is harmless because the text is always set
            // before the footer is shown again.
            if (string.IsNullOrEmpty(command.Footer1))
            {
                _textFooter1.gameObject.SetActive(false);
            }
            else
            {
                _textFooter1.text = command.Footer1;
                _textFooter1.gameObject.SetActive(true);
            }

            if (string.IsNullOrEmpty(command.Footer2))
            {
                _textFooter2.gameObject.SetActive(false);
            }
            else
            {
                _textFooter2.text = command.Footer2;
                _textFooter2.gameObject.SetActive(true);
            }
        }

        private void SetButton(ShowModalPopupCommand command)
        {
            // yes button
            if (string.IsNullOrEmpty(command.YesDescription))
            {
                // An empty label hides the button entirely, so a request with only YesDescription
                // gives a single-button dialog. SetButtonCallback turns the button back on for the
                // next request that has a label.
                _btnYes.gameObject.SetActive(false);
            }
            else
            {
                _textYes.text = command.YesDescription;
                SetButtonCallback(_btnYes, command.YesCallback);
            }

            // yes2 button
            if (string.IsNullOrEmpty(command.Yes2Description))
            {
                _btnYes2.gameObject.SetActive(false);
            }
            else
            {
                _textYes2.text = command.Yes2Description;
                SetButtonCallback(_btnYes2, command.Yes2Callback);
            }

            // no button
            if (string.IsNullOrEmpty(command.NoDescription))
            {
                _btnNo.gameObject.SetActive(false);
            }
            else
            {
                _textNo.text = command.NoDescription;
                SetButtonCallback(_btnNo, command.NoCallback);
                // ForceYes leaves the No button visible but unclickable, so one of the Yes options
                // has to be chosen. The flag is reapplied on every request, so a later request
                // without ForceYes makes the button clickable again.
                _btnNo.interactable = !command.ForceYes;
            }
        }

        private void SetButtonCallback(Button button, UnityAction callback)
        {
            // The same Button objects serve every request, so earlier listeners are cleared.
            // Without this, callbacks from previous popups would pile up and fire again.
            button.onClick.RemoveAllListeners();
            // ExecuteClose is added before the callback, so the popup closes first and the
            // callback runs after it on the same click.
            button.onClick.AddListener(ExecuteClose);
            // A null callback is allowed; the button then only closes the popup.
            if (callback != null)
            {
                button.onClick.AddListener(callback);
            }

            button.gameObject.SetActive(true);
        }

        private void ShowPredefinedPopup(ShowPredefinedPopupCommand command)
        {
            // No dialog is drawn here directly. Each case publishes a ShowModalPopupCommand that
            // this view's own subscription hands to ShowModalPopup, and any other
            // PredefinedPopupType shows nothing.
            switch (command.PredefinedPopupType)
            {
                // Both currency-shortage types share one dialog. The Move button closes the popup
                // and then publishes OpenIAPShopCommand; the Close button has no callback, so it
                // only closes.
                case PredefinedPopupType.NoEnoughGoToIAPShop:
                case PredefinedPopupType.ShortageOfCurrency:
                    this.Publish(new ShowModalPopupCommand()
                    {
                        Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                            GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_NotEnoughGoToIAPShop_Header),
                        Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                            GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_NotEnoughGoToIAPShop_Description),
                        YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                            GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Move),
                        NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                            GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close),
                        YesCallback = () =>
                        {
                            this.Publish(new OpenIAPShopCommand());
                        }
                    });
                    break;

                // Warning takes its description from the incoming command and offers a single
                // button with the close label. With no YesCallback and empty footers, pressing it
                // only closes the popup, and both footer spacers stay hidden.
                case PredefinedPopupType.Warning:
                    this.Publish(new ShowModalPopupCommand()
                    {
                        Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                            GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Guide),
                        Description = command.Description,
                        YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                            GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close)
                    });
                    break;
            }
        }
    }
}
