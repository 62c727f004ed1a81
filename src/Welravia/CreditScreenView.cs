/*
 * Sets up the credits screen and keeps its text current. Awake finds the header labels and the
 * version label under uiContainer by fixed hierarchy paths, caches them, and fills in the version
 * text once. Initialize and every LanguageChangedEvent both run LocalizeUI, which rewrites the
 * cached headers, so Awake must have run first. Once uFrame binding has finished, showing the
 * screen publishes a push UIDepthChangeEvent carrying ExecuteClose, and hiding it publishes a pop.
 */
namespace Welravia
{
    using System;
    using UnityEngine;
    using uFrame.ECS;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using TMPro;
    using UniRx;
    using UnityEngine.Events;

    public class CreditScreenView : CreditScreenViewBase
    {
        const float _fadeDuration = 2f;

        TextMeshProUGUI _textVersion;

        TextMeshProUGUI _textDirecterHeader;
        TextMeshProUGUI _textArtistHeader;
        TextMeshProUGUI _textDeveloperHeader;
        TextMeshProUGUI _textGameDesignerHeader;
        TextMeshProUGUI _textQAHeader;
        TextMeshProUGUI _textMusicNSoundHeader;
        TextMeshProUGUI _textSpecialThanksToHeader;

        protected override void Awake()
        {
            base.Awake();

            // Each path has to match the prefab hierarchy exactly. If Find returns null, the
            // chained GetComponent call throws a NullReferenceException.
            _textDirecterHeader     = uiContainer.transform.Find("ScrollPanel/PnlCreditMenu/Member/Director/Header").GetComponent<TextMeshProUGUI>();
            _textArtistHeader       = uiContainer.transform.Find("ScrollPanel/PnlCreditMenu/Member/Artist/Header").GetComponent<TextMeshProUGUI>();
            _textDeveloperHeader    = uiContainer.transform.Find("ScrollPanel/PnlCreditMenu/Member/Developer/Header").GetComponent<TextMeshProUGUI>();
            _textGameDesignerHeader = uiContainer.transform.Find("ScrollPanel/PnlCreditMenu/Member/GameDesigner/Header").GetComponent<TextMeshProUGUI>();
            _textQAHeader           = uiContainer.transform.Find("ScrollPanel/PnlCreditMenu/Member/QA/Header").GetComponent<TextMeshProUGUI>();
            _textMusicNSoundHeader  = uiContainer.transform.Find("ScrollPanel/PnlCreditMenu/Member/MusicNSound/Header").GetComponent<TextMeshProUGUI>();
            _textSpecialThanksToHeader  = uiContainer.transform.Find("ScrollPanel/PnlCreditMenu/Member/FundingList/Header").GetComponent<TextMeshProUGUI>();
            _textVersion = uiContainer.transform.Find("ScrollPanel/PnlCreditMenu/Info/TextVersion").GetComponent<TextMeshProUGUI>();
            // The label joins the game version and the default dialogue database version. For
            // example, game version A and database version B give "vA(B)".
            _textVersion.text = string.Format("v{0}({1})", MMTools.GetGameVersion(), PixelCrushers.DialogueSystem.DialogueManager.DatabaseManager.DefaultDatabase.version);
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Runs after base setup, so the labels cached in Awake exist before any text is
            // written to them.
            LocalizeUI();
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // DisposeWith ties the subscription to this view, so language changes stop reaching it
            // once the view is disposed.
            this.OnEvent<LanguageChangedEvent>().Subscribe(_ =>
            {
                LocalizeUI();
            }).DisposeWith(this);
        }

        /// <summary>
        /// Looks up each header's key through the ResourceManager singleton and overwrites the
        /// label text. Because it only overwrites, calling it repeatedly on language changes is
        /// harmless.
        /// </summary>
        void LocalizeUI()
        {
            _textDirecterHeader.text    = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_Credit_Header_Directer);
            _textArtistHeader.text      = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_Credit_Header_Artist);
            _textDeveloperHeader.text   = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_Credit_Header_Developer);
            _textGameDesignerHeader.text= AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_Credit_Header_GameDesigner);
            _textQAHeader.text          = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_Credit_Header_QA);
            _textMusicNSoundHeader.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_Credit_Header_MusicNSound);
        }

        public override void IsActiveChanged(bool active)
        {
            base.IsActiveChanged(active);

            // Activation changes that arrive before binding finishes publish nothing, so
            // setup-time toggles never push or pop a UI depth entry.
            if (!CreditScreen.IsUFrameBindingFinished)
                return;

            if (active)
            {
                // The push hands ExecuteClose along with the event, while the matching pop in the
                // else branch carries no callback.
                UIDepthChangeEvent cmd = new UIDepthChangeEvent(UIDepthChangeType.Push, ExecuteClose);
                this.Publish(cmd);
            }
            else
            {
                this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
            }
        }
    }
}
