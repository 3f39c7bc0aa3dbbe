/*
 * While IsActive is set, asks the scene's GameManager for a letter hint every quarter second from
 * its first frame, and cancels the repeat once IsActive is cleared.
 */
using Words;
using UnityEngine;

namespace UITests {
	public class LetterClicker : MonoBehaviour {
		public bool IsActive;

		GameManager gameManager;
		bool isRunning;

		void Update() {
			if (IsActive && !isRunning) {
				Run();
			}
			if (!IsActive && isRunning) {
				Stop();
			}
		}

		void Stop() {
			isRunning = false;
			CancelInvoke();
		}

		void Run() {
			isRunning = true;
			gameManager = FindObjectOfType<GameManager>();
			InvokeRepeating("ClickLetter", 0f, 0.25f);
		}

		void ClickLetter() {
			gameManager.UseLetterHint();
		}

	}
}
