/*
 * Shows a panel of social-channel buttons, each marked with a reward crown until that channel's
 * one-time reward is claimed. Awake finds the buttons and crowns under uiContainer by child name,
 * Bind attaches the click handlers, and Initialize hides the crown of every reward that
 * EncryptedStorage already records as received. Show and hide commands from the event aggregator
 * open and close the panel. A click opens the channel's page, chosen by the Dialogue System
 * language code. The first click also grants the reward and hides that crown, so the crown matches
 * the stored reward state.
 */
using System;
using UniRx;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Welravia;

namespace Welravia
{
	public class SNSRewardUIView : SNSRewardUIViewBase
	{
        /// <summary>
        /// There is one button and one crown per channel; each crown is a child named ImageReward
        /// of its button and is shown while that channel's reward is unclaimed.
        /// </summary>
        private Button _naverCommunityButton;
        private Button _facebookButton;
        private Button _youtubeButton;
        private Button _twitterButton;
        private Button _instagramButton;
        private GameObject _naverCommunityRewardCrown;
        private GameObject _facebookRewardCrown;
        private GameObject _youtubeRewardCrown;
        private GameObject _twitterRewardCrown;
        private GameObject _instagramRewardCrown;

        /// <summary>
        /// Each id is the key for both the received check and the grant of one channel, so the two
        /// calls in a handler must use the same constant.
        /// </summary>
        private const string PRODUCT_ID_REWARD_FACEBOOK_LIKE = "Reward_FacebookLike";
        private const string PRODUCT_ID_REWARD_NAVERCOMMUNITY_SIGN = "Reward_NaverCafeSign";
        private const string PRODUCT_ID_REWARD_TWITTER_FOLLOW = "Reward_TwitterFollow";
        private const string PRODUCT_ID_REWARD_INSTAGRAM_FOLLOW = "Reward_InstagramFollow";
        private const string PRODUCT_ID_REWARD_YOUTUBE_SUBSCRIPTION = "Reward_YoutubeSubscription";

        protected override void Awake()
        {
            base.Awake();

            // Lookups go by child name; if ButtonCommunity, ImageReward or a sibling is renamed in
            // the prefab, Find returns null and the chained GetComponent or gameObject access
            // throws.
            _naverCommunityButton = uiContainer.transform.Find("ButtonCommunity").GetComponent<Button>();
            _facebookButton = uiContainer.transform.Find("ButtonFacebook").GetComponent<Button>();
            _youtubeButton = uiContainer.transform.Find("ButtonYoutube").GetComponent<Button>();
            _twitterButton = uiContainer.transform.Find("ButtonTwitter").GetComponent<Button>();
            _instagramButton = uiContainer.transform.Find("ButtonInstagram").GetComponent<Button>();

            _naverCommunityRewardCrown = _naverCommunityButton.transform.Find("ImageReward").gameObject;
            _facebookRewardCrown = _facebookButton.transform.Find("ImageReward").gameObject;
            _youtubeRewardCrown = _youtubeButton.transform.Find("ImageReward").gameObject;
            _twitterRewardCrown = _twitterButton.transform.Find("ImageReward").gameObject;
            _instagramRewardCrown = _instagramButton.transform.Find("ImageReward").gameObject;

        }

        public override void Bind()
        {
            base.Bind();

            // Binding happens here, after Awake has filled the button fields; the order of the
            // five bindings does not matter.
            this.BindButtonToHandler(_facebookButton, OnFacebookButtonClicked);
            this.BindButtonToHandler(_naverCommunityButton, OnNaverCommunityButtonClicked);
            this.BindButtonToHandler(_twitterButton, OnTwitterButtonClicked);
            this.BindButtonToHandler(_instagramButton, OnInstagramButtonClicked);
            this.BindButtonToHandler(_youtubeButton, OnYoutubeButtonClicked);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // DisposeWith ties both subscriptions to this view, so they end when the view is
            // disposed.
            this.OnEvent<ShowSNSRewardCommand>().Subscribe(_ =>
            {
                ExecuteShow();
            }).DisposeWith(this);

            this.OnEvent<HideSNSRewardCommand>().Subscribe(_ =>
            {
                ExecuteClose();
            }).DisposeWith(this);
        }

        protected override void Initialize()
        {
            // Crowns are refreshed from storage once here; after that only the click handlers
            // change them.
            SetSNSRewardLabelActive();
        }


        void SetSNSRewardLabelActive()
        {
            // A crown is active while its reward is not yet received; for example, a player who
            // already claimed the Facebook reward sees the Facebook crown hidden.
            _facebookRewardCrown.SetActive(!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_FACEBOOK_LIKE));
            _youtubeRewardCrown.SetActive(!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_YOUTUBE_SUBSCRIPTION));
            _naverCommunityRewardCrown.SetActive(!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_NAVERCOMMUNITY_SIGN));
            _twitterRewardCrown.SetActive(!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_TWITTER_FOLLOW));
            _instagramRewardCrown.SetActive(!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_INSTAGRAM_FOLLOW));
        }


        void OnFacebookButtonClicked()
        {
            Debug.Log("OnFacebookButtonClicked");
            // The codes kr and ko open the Korean page; en, ja, zhcht and any other code open the
            // English page.
            switch (PixelCrushers.DialogueSystem.Localization.Language)
            {
                case "kr":
                case "ko":
                    Application.OpenURL("https://www.facebook.com/examplegame/");
                    break;
                case "en":
                case "ja":
                case "zhcht":
                    Application.OpenURL("https://www.facebook.com/examplegameen/");
                    break;

                default:
                    Application.OpenURL("https://www.facebook.com/examplegameen/");
                    break;
            }

            // The page opens on every click, but the grant and the crown change happen only the
            // first time, so repeated clicks give nothing more.
            if (!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_FACEBOOK_LIKE))
            {
                EncryptedStorage.ReceiveNonRepeatableProductReward(PRODUCT_ID_REWARD_FACEBOOK_LIKE);
                _facebookRewardCrown.SetActive(false);
            }

        }


        void OnYoutubeButtonClicked()
        {
            Debug.Log("OnYoutubeButtonClicked");
            // The same channel opens for every language.
            Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID?disable_polymer=true");

            if (!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_YOUTUBE_SUBSCRIPTION))
            {
                EncryptedStorage.ReceiveNonRepeatableProductReward(PRODUCT_ID_REWARD_YOUTUBE_SUBSCRIPTION);
                _youtubeRewardCrown.SetActive(false);
            }

        }

        void OnNaverCommunityButtonClicked()
        {
            Debug.Log("OnNaverCommunityButtonClicked");
            // Korean codes and any unlisted code open the Korean community page, while en, ja and
            // zhcht each get their own page.
            switch (PixelCrushers.DialogueSystem.Localization.Language)
            {
                case "kr":
                case "ko":
                    Application.OpenURL("http://cafe.naver.com/examplegame");
                    break;
                case "en":
                    Application.OpenURL("https://www.plug.game/examplegame/1031563");
                    break;
                case "ja":
                    Application.OpenURL("https://www.plug.game/examplegame/1031612");
                    break;
                case "zhcht":
                    Application.OpenURL("https://www.plug.game/examplegame/1031613");
                    break;
                default:
                    Application.OpenURL("http://cafe.naver.com/examplegame");
                    break;
            }

            if (!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_NAVERCOMMUNITY_SIGN))
            {
                EncryptedStorage.ReceiveNonRepeatableProductReward(PRODUCT_ID_REWARD_NAVERCOMMUNITY_SIGN);
                _naverCommunityRewardCrown.SetActive(false);
            }

        }

        void OnTwitterButtonClicked()
        {
            Debug.Log("OnTwitterButtonClicked");
            // Besides Korean, only ja has its own account; zhcht and unlisted codes go to the
            // English account.
            switch (PixelCrushers.DialogueSystem.Localization.Language)
            {
                case "kr":
                case "ko":
                    Application.OpenURL("https://twitter.com/examplegame_ko");
                    break;
                case "en":
                    Application.OpenURL("https://twitter.com/examplegame_en");
                    break;
                case "ja":
                    Application.OpenURL("https://twitter.com/examplegame_jp");
                    break;
                case "zhcht":
                    Application.OpenURL("https://twitter.com/examplegame_en");
                    break;
                default:
                    Application.OpenURL("https://twitter.com/examplegame_en");
                    break;
            }

            if (!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_TWITTER_FOLLOW))
            {
                EncryptedStorage.ReceiveNonRepeatableProductReward(PRODUCT_ID_REWARD_TWITTER_FOLLOW);
                _twitterRewardCrown.SetActive(false);
            }
        }

        void OnInstagramButtonClicked()
        {
            Debug.Log("OnInstagramButtonClicked");
            // Unlike the other handlers, an unlisted code here opens the Korean account, while ja
            // and zhcht share the English one.
            switch (PixelCrushers.DialogueSystem.Localization.Language)
            {
                case "kr":
                case "ko":
                    Application.OpenURL("https://www.instagram.com/examplegame_ko/");
                    break;
                case "ja":
                case "en":
                    Application.OpenURL("https://www.instagram.com/examplegame_en/");
                    break;
                case "zhcht":
                    Application.OpenURL("https://www.instagram.com/examplegame_en/");
                    break;
                default:
                    Application.OpenURL("https://www.instagram.com/examplegame_ko/");
                    break;
            }
            if (!EncryptedStorage.DidReceiveNRRewardProduct(PRODUCT_ID_REWARD_INSTAGRAM_FOLLOW))
            {
                EncryptedStorage.ReceiveNonRepeatableProductReward(PRODUCT_ID_REWARD_INSTAGRAM_FOLLOW);
                _instagramRewardCrown.SetActive(false);
            }

        }
    }
}
