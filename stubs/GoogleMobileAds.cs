// Stand-in for the mobile ad service's client (GoogleMobileAds.Api): no ads are fetched or shown;
// each call says what the service would do. A rewarded video counts as watched to the end and its
// reward arrives on a later frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize
    {
        SmartBanner
    }

    public enum AdPosition
    {
        Bottom
    }

    public class BannerView
    {
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Debug.Log($"Ads: {size} banner shown at {position}");
        public void Hide() => Debug.Log("Ads: banner hidden");
        public void Destroy() => Debug.Log("Ads: banner destroyed");
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Debug.Log("Ads: interstitial ad shown");
        }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Debug.Log("Ads: rewarded video shown");
            var playback = new GameObject("RewardedVideo");
            UnityEngine.Object.DontDestroyOnLoad(playback);
            playback.AddComponent<Playback>().Finished = () => OnAdRewarded?.Invoke(this, new Reward());
        }

        /// <summary>Ends the video on the frame after it was shown.</summary>
        class Playback : MonoBehaviour
        {
            public Action Finished;

            void Update()
            {
                Destroy(gameObject);
                Finished();
            }
        }
    }
}
