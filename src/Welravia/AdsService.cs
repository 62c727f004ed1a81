namespace Welravia
{
    using System;
    using uFrame.Kernel;
    using UniRx;
    using UnityEngine;
    using UnityEngine.Advertisements;

    public class AdsService : AdsServiceBase
    {
        private const string _DORVIVEX_UNITYADS_ID_ANDROID = "YOUR_UNITYADS_GAME_ID_ANDROID";
        private const string _DORVIVEX_UNITYADS_ID_APPLE = "YOUR_UNITYADS_GAME_ID_APPLE";

        private System.Action successCallback;
        private System.Action failCallback;
        private string[] adColonyZoneIds;
        private bool adColonyOrUnityAds = true;

        public AdsService() { }

        public override void Setup()
        {
 	        base.Setup();
            InitAdPlugins();
        }

        public override void RequestAdsCommandHandler(RequestAdsCommand data)
        {
            base.RequestAdsCommandHandler(data);

            failCallback = data.CallbackOnFail;
            RequestAd(data.CallbackOnSuccess);
        }

        private void InitAdPlugins()
        {
            InitUnityAds();
        }

        public void RequestAd(System.Action callbackOnSuccess)
        {
            successCallback = callbackOnSuccess;

            RequestAdFromUnityAds();
        }

        private void AdSucceed()
        {
            if (successCallback != null)
                successCallback();

            successCallback = null;
        }

        private void AdFailed()
        {
            if (failCallback != null)
                failCallback();

            successCallback = null;
        }

        //--------------------------------
        // api gateway
        //--------------------------------
        private void InitUnityAds()
        {
            string gameId = null;

            #if UNITY_ANDROID
            gameId = _DORVIVEX_UNITYADS_ID_ANDROID;
            #elif UNITY_IPHONE
            gameId = _DORVIVEX_UNITYADS_ID_APPLE;
            #endif

            Advertisement.Initialize(gameId);
        }

        public void RequestAdFromUnityAds(string zone = "")
        {
            if (string.Equals(zone, string.Empty))
            {
                zone = "rewardedVideo";
            }
            ShowOptions options = new ShowOptions();
            options.resultCallback = UnityAdsCallbackhandler;

            if (Advertisement.IsReady(zone))
            {
                Advertisement.Show(zone, options);
            }
            else
            {
                AdFailed();
            }
        }

        private void UnityAdsCallbackhandler(ShowResult result)
        {
            switch(result)
            {
                case ShowResult.Finished:
                    Debug.Log("Ad Finished. Rewarding player...");
                    AdSucceed();
                    break;
                case ShowResult.Skipped:
                    Debug.Log("Ad skipped. Son, I am dissapointed in you");
                    AdFailed();
                    break;
                case ShowResult.Failed:
                    Debug.Log("I swear this has never happened to me before");
                    AdFailed();
                    break;
            }
        }
    }
}
