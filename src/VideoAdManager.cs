/*
 * Persistent singleton that counts lost games and shows an interstitial every GamesBetweenAds
 * losses unless ads have been removed. The removed flag is read from PlayerPrefs in Awake and
 * written through IsNoAds, and RemoveAds raises OnAdsRemoved so screens can update.
 */
using System;
using UnityEngine;

public class VideoAdManager : MonoBehaviour {
	public static VideoAdManager Instance { get; private set; }

	public int GamesBetweenAds = 3;
	public int CurrentGame;
	public event EventHandler OnAdsRemoved;

	VideoAd videoAd;

	bool isNoAds;

	public bool IsNoAds {
		get {
			return isNoAds;
		}
		set {
			isNoAds = value;
			PlayerPrefsX.SetBool("isNoAds", isNoAds);
		}
	}

	void Awake() {
		// One manager across scene loads: a reloaded scene's copy removes itself, so the loss count
		// and the listeners stay with the first.
		if (Instance) {
			DestroyImmediate(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(this);

		isNoAds = PlayerPrefsX.GetBool("isNoAds");
		videoAd = GetComponent<VideoAd>();
		Debug.Log(isNoAds ? "Ads removed video manager" : "NO Ads removed video manager");
	}

	public void RemoveAds() {
		Debug.Log("Time to remove ads");
		IsNoAds = true;
		if(OnAdsRemoved != null) {
			OnAdsRemoved(this, null);
		}
	}

	public void ShowInterstitialOnLose() {
		if(isNoAds) {
			return;
		}
		CurrentGame++;
		Debug.Log("Check if we have " + GamesBetweenAds + " loses. Currently: " + CurrentGame);
		// With GamesBetweenAds 3, the third loss brings CurrentGame to 3, shows the ad and resets
		// the count to 0.
		if(CurrentGame >= GamesBetweenAds) {
			Debug.Log("Show Ad");
			videoAd.ShowInterstitial();
			CurrentGame = 0;
		}
		
	}

	public void ShowRewardedVideo(Action callback) {
		videoAd.ShowRewardedVideo(callback);
		Debug.Log("Show Rewarde Ad");
	}
}
