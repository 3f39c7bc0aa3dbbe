/*
 * Loads an interstitial and a rewarded video through Google Mobile Ads, shows them on request, and
 * runs a stored callback when the rewarded video pays out. Each show, and each reward, starts a
 * fresh load through InitAds.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VideoAd : MonoBehaviour {
	public string adID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public string rewardedVideoId = "YOUR_REWARDED_AD_UNIT_ID";

	InterstitialAd interstitial;
	RewardBasedVideoAd rewardBasedVideo;
	Action rewardedVideoCallback;

	void Start() {
		InitAds();
	}

	void InitAds() {
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.AddTestDevice("YOUR_TEST_DEVICE_ID")
			.Build();
	
		interstitial = new InterstitialAd(adID);
		interstitial.LoadAd(request);

		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.LoadAd(request, rewardedVideoId);
		// Removing before adding keeps a single handler on the shared RewardBasedVideoAd however
		// often InitAds runs.
		rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}

	private void HandleRewardBasedVideoRewarded(object sender, Reward e) {
		Debug.Log("Rewarded ad handled");
		if(rewardedVideoCallback == null) {
			Debug.Log("Callback is ");
			InitAds();
			return;
		}
		Debug.Log("Callback is " + rewardedVideoCallback.Method.Name);
		if(rewardedVideoCallback!=null){
			rewardedVideoCallback();
			InitAds();
		}
	}

	public void ShowInterstitial() {
		if(interstitial.IsLoaded()) {
			interstitial.Show();
			InitAds();
		}
	}

	public void ShowRewardedVideo(Action callback) {
		// A new load is requested whether or not a video was ready, so a later call may find one.
		if(rewardBasedVideo.IsLoaded()) {
			Debug.Log("Rewarded ad loaded");
			rewardBasedVideo.Show();
			rewardedVideoCallback = callback;
			InitAds();
		} else {
			InitAds();
			
		}
	}
}
