using System;
using UnityEngine;

namespace Words {
	public class ButtonMover : MonoBehaviour {
		protected RectTransform RectTransform;
		public float X;
		public float Y;

		void Start() {
			RectTransform = GetComponent<RectTransform>();
			// Handles a later purchase and also moves the button right away if ads were already
			// removed.
			VideoAdManager.Instance.OnAdsRemoved += MoveToNewPosition;
			if(VideoAdManager.Instance.IsNoAds) {
				MoveToNewPosition(null, EventArgs.Empty);
			}
		}

		// The manager outlives this scene: a destroyed button must not stay among its listeners.
		void OnDestroy() {
			VideoAdManager.Instance.OnAdsRemoved -= MoveToNewPosition;
		}

		protected virtual void MoveToNewPosition(object sender, EventArgs e) {
			RectTransform.anchoredPosition = new Vector2(X, Y);
		}
	}
}
