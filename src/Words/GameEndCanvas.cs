/*
 * End-of-game panel that shows the score and word total, and disables the no-ads button once ads
 * are removed, both when results are set and when OnAdsRemoved fires.
 */
using System;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Words {
	public class GameEndCanvas : MonoBehaviour {
		public Text PointsText;
		public Text TotalWordsText;
		public Button NoAds;

		public GameObject NewLevelUnlockText;

		void Awake() {
			VideoAdManager.Instance.OnAdsRemoved += DeactivateNoAdsButton;
		}

		// The manager outlives this scene: a destroyed canvas must not stay among its listeners.
		void OnDestroy() {
			VideoAdManager.Instance.OnAdsRemoved -= DeactivateNoAdsButton;
		}

		public void SetResults(int score, int total, bool disableText = false) {
			PointsText.text = score.ToString();
			TotalWordsText.text = total.ToString();
			DeactivateNoAdsButton();

			if(NewLevelUnlockText) {
				NewLevelUnlockText.SetActive(!disableText);
			}
		}

		void DeactivateNoAdsButton() {
			if(!VideoAdManager.Instance.IsNoAds) {
				return;
			}

			NoAds.interactable = false;
			// Follows a fixed child path, the first child and then its third child, to
			// NoAdsButton, and switches its localized image to the NoAdsUnlocked phrase.
			transform.GetChild(0).GetChild(2).Find("NoAdsButton").GetComponent<LeanLocalizedImage>().PhraseName =
				LeanLocalization.CurrentPhrases.Find(x => x.Equals("NoAdsUnlocked"));
		}

		void DeactivateNoAdsButton(object sender, EventArgs e) {
			DeactivateNoAdsButton();
		}
	}
}
