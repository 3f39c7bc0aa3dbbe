/*
 * Connects the hint store panels and rewarded video ads to GameManager. A finished ad grants
 * adReward (5) hints through GameManager's queued Add methods, and hiding a panel resumes the game
 * timer. GameManager must be assigned, as StartGame does, before HideStore or any reward runs.
 */
using UnityEngine;

namespace Words
{
    public class HintStoreManager : MonoBehaviour
    {
        [HideInInspector] public GameManager GameManager;

        private int adReward = 5;

        public void ShowStore(GameObject storePanel)
        {
            storePanel.SetActive(true);
        }

        public void HideStore(GameObject storePanel)
        {
            storePanel.SetActive(false);
            GameManager.Timer.ResumeTimer();
        }

        public void WatchForLetterReward()
        {
            // The hint is granted only if VideoAdManager invokes this callback.
            VideoAdManager.Instance.ShowRewardedVideo(AddLetterHintForAd);
        }

        public void WatchForTimerReward()
        {
            VideoAdManager.Instance.ShowRewardedVideo(AddTimerHintForAd);
        }

        private void AddTimerHintForAd()
        {
            AddTimerHint(adReward);
        }

        public void AddTimerHint(int amount)
        {
            GameManager.AddTimerHint(amount);
        }

        public void AddLetterHintForAd()
        {
            AddLetterHint(adReward);
        }

        public void AddLetterHint(int amount)
        {
            GameManager.AddLetterHint(amount);
        }
    }
}
