/*
 * Shows a popup with four social-page buttons, each tied to a one-time crown reward key. An
 * OpenSNSRewardPopupCommand shows the popup. Initialize disables buttons whose reward
 * EncryptedStorage already records and writes each reward amount from game data as "+ N". Clicking
 * a button whose reward is unclaimed opens its page with Application.OpenURL, then grants the
 * reward through EncryptedStorage and disables the button. Each handler reads and grants only its
 * own key, so the four buttons do not affect one another.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UniRx;

namespace Welravia
{
    public class SNSRewardPopupUIView : SNSRewardPopupUIViewBase
    {
        // PanelBackground
        private Button _facebookButton;
        private Button _navercafeButton;
        private Button _twitterButton;
        private Button _instagramButton;

        /// <summary>
        /// Each label is the Reward/Text child of the matching button and shows that button's crown
        /// amount.
        /// </summary>
        private TextMeshProUGUI _facebookRewardCrownText;
        private TextMeshProUGUI _navercafeRewardCrownText;
        private TextMeshProUGUI _twitterRewardCrownText;
        private TextMeshProUGUI _instagramRewardCrownText;

        /// <summary>
        /// Buttons are found under PanelBackground first because the labels are looked up beneath
        /// them; a missing child makes the chained call throw.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _facebookButton     = uiContainer.transform.Find("PanelBackground/ButtonFacebook").GetComponent<Button>();
            _navercafeButton    = uiContainer.transform.Find("PanelBackground/ButtonNavercafe").GetComponent<Button>();
            _twitterButton      = uiContainer.transform.Find("PanelBackground/ButtonTwitter").GetComponent<Button>();
            _instagramButton    = uiContainer.transform.Find("PanelBackground/ButtonInstagram").GetComponent<Button>();

            _facebookRewardCrownText    = _facebookButton.transform.Find("Reward/Text").GetComponent<TextMeshProUGUI>();
            _navercafeRewardCrownText   = _navercafeButton.transform.Find("Reward/Text").GetComponent<TextMeshProUGUI>();
            _twitterRewardCrownText     = _twitterButton.transform.Find("Reward/Text").GetComponent<TextMeshProUGUI>();
            _instagramRewardCrownText   = _instagramButton.transform.Find("Reward/Text").GetComponent<TextMeshProUGUI>();
        }

        public override void Bind()
        {
            base.Bind();

            // Each button gets its own handler, and all four follow the same check, open, grant
            // steps.
            this.BindButtonToHandler(this._facebookButton, OnFacebookButton);
            this.BindButtonToHandler(this._navercafeButton, OnNavercafeButton);
            this.BindButtonToHandler(this._twitterButton, OnTwitterButton);
            this.BindButtonToHandler(this._instagramButton, OnInstagramButton);

        }

        public override void OnActive()
        {
            base.OnActive();

        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // The command only shows the popup; button states and labels are set in Initialize.
            this.OnEvent<OpenSNSRewardPopupCommand>()
                .Subscribe(_ =>
                {
                    ExecuteShow();
                }).DisposeWith(this);

        }

        /// <summary>
        /// Button states come from stored claims and labels come from game data.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            SetSNSPopupButtonActive();
            SetRewardPrice();
        }

        private void SetSNSPopupButtonActive()
        {
            // A button is clickable exactly when DidGetReward reports its key as not yet claimed.
            _facebookButton.interactable    = !AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_FacebookLike);
            _navercafeButton.interactable   = !AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_NavercafeSign);
            _twitterButton.interactable     = !AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_TwitterFollow);
            _instagramButton.interactable   = !AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_InstagramFollow);
        }

        private void SetRewardPrice()
        {
            // Each label is "+ " followed by rewardCrown, so a rewardCrown of 30 shows "+ 30".
            _facebookRewardCrownText.text   = "+ " + AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_NonRepeatableRewardProductData>(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_FacebookLike).rewardCrown;
            _navercafeRewardCrownText.text  = "+ " + AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_NonRepeatableRewardProductData>(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_NavercafeSign).rewardCrown;
            _twitterRewardCrownText.text    = "+ " + AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_NonRepeatableRewardProductData>(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_TwitterFollow).rewardCrown;
            _instagramRewardCrownText.text  = "+ " + AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_NonRepeatableRewardProductData>(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_InstagramFollow).rewardCrown;
        }

        private void OnFacebookButton()
        {
            // A click on an already claimed reward does nothing and does not open the page.
            if (AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_FacebookLike) == false)
            {
                // The page is opened before the grant, and the grant does not depend on anything
                // the player does there.
                Application.OpenURL("https://www.facebook.com/examplestory/");

                // The claim is checked again before granting, so no reward is granted if it is
                // already recorded as claimed.
                if (AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_FacebookLike) == false)
                {
                    AutoSingletonManager<EncryptedStorage>.Instance.GetNonRepeatableCrownReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_FacebookLike);
                    // Disabling the button after the grant matches the state that Initialize would
                    // set.
                    _facebookButton.interactable = false;
                }
            }
        }

        private void OnNavercafeButton()
        {
            // Same steps as the first handler, using the cafe reward key.
            if (AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_NavercafeSign) == false)
            {
                Application.OpenURL("http://cafe.naver.com/examplestudio");

                if (AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_NavercafeSign) == false)
                {
                    AutoSingletonManager<EncryptedStorage>.Instance.GetNonRepeatableCrownReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_NavercafeSign);
                    _navercafeButton.interactable = false;
                }
            }
        }

        private void OnTwitterButton()
        {
            // Same steps, using this page's follow reward key.
            if (AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_TwitterFollow) == false)
            {
                Application.OpenURL("https://twitter.com/example_studio?lang=ko");

                if (AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_TwitterFollow) == false)
                {
                    AutoSingletonManager<EncryptedStorage>.Instance.GetNonRepeatableCrownReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_TwitterFollow);
                    _twitterButton.interactable = false;
                }
            }
        }

        private void OnInstagramButton()
        {
            // Same steps, using its own follow reward key; only this key is checked and granted.
            if (AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_InstagramFollow) == false)
            {
                Application.OpenURL("https://www.instagram.com/example_studio/");

                if (AutoSingletonManager<EncryptedStorage>.Instance.DidGetReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_InstagramFollow) == false)
                {
                    AutoSingletonManager<EncryptedStorage>.Instance.GetNonRepeatableCrownReward(GameDataEditor.GDEItemKeys.Game_NonRepeatableRewardProduct_NR_Reward_InstagramFollow);
                    _instagramButton.interactable = false;
                }
            }
        }
    }
}
