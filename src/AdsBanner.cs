/*
 * Shows a bottom smart banner ad at start unless the stored "isNoAds" flag is set, and hides and
 * destroys that banner when the VideoAdManager raises OnAdsRemoved.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdsBanner : MonoBehaviour
{
    VideoAdManager videoAdManager;

    BannerView bannerAd;
    // Start is called before the first frame update
    void Start()
    {
        videoAdManager = FindObjectOfType<VideoAdManager>();
        // Subscribed before the flag check, so a removal later in the session still reaches
        // HideBanner.
        videoAdManager.OnAdsRemoved += OnAdsRemoved;
        if (PlayerPrefsX.GetBool("isNoAds")) {
            Debug.Log("Ads removed");
            return;
        }
        Debug.Log("No ads removed");
        ShowBannerAd();
    }

    private void OnAdsRemoved(object sender, EventArgs e)
    {
        HideBanner();
    }

    private void HideBanner()
    {
        // No banner was made when ads were already removed at start.
        if (bannerAd == null) {
            return;
        }
        bannerAd.Hide();
        bannerAd.Destroy();
    }

    private void ShowBannerAd()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        AdRequest request = new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)   // Simulator.
                .AddTestDevice("YOUR_TEST_DEVICE_ID")  // Test device.
                .Build();

        // The banner is kept in bannerAd so that HideBanner can hide and destroy it later.
        bannerAd = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerAd.LoadAd(request);
    }
}
