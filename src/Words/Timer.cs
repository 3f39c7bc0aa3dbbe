using System;
using UnityEngine;
using UnityEngine.UI;

namespace Words
{
    /// <summary>
    /// Counts down the time for one word, shows the whole seconds left, and ends the game at zero.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        public float TimePerWord = 30f;

        public bool IsPaused { get; private set; }

        private float timeLeft;
        private bool isRunning;
        private Text text;
        private GameManager gameManager;

        private void Awake()
        {
            text = GetComponent<Text>();
            gameManager = FindObjectOfType<GameManager>();
        }

        public void StartTimer()
        {
            timeLeft = TimePerWord;
            isRunning = true;
            IsPaused = false;
            ShowTime();
        }

        public void ResetTimer()
        {
            StartTimer();
        }

        public void StopTimer()
        {
            isRunning = false;
        }

        public void PauseTimer()
        {
            IsPaused = true;
        }

        public void ResumeTimer()
        {
            IsPaused = false;
        }

        private void Update()
        {
            if (!isRunning || IsPaused)
            {
                return;
            }

            timeLeft = Math.Max(0, timeLeft - Time.deltaTime);
            ShowTime();

            if (timeLeft <= 0)
            {
                StopTimer();
                gameManager.GameOver();
            }
        }

        private void ShowTime()
        {
            text.text = Math.Ceiling(timeLeft).ToString();
        }
    }
}
