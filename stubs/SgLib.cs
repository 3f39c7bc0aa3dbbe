// Stand-in for the SgLib sound and app-info helpers: sounds play through the SoundManager's
// AudioSource, and mute (sounds and music alike) is remembered in PlayerPrefs.
using System;
using UnityEngine;

namespace SgLib
{
    public class SoundManager : MonoBehaviour
    {
        [Serializable]
        public class Sound
        {
            public AudioClip clip;
        }

        public static SoundManager Instance { get; private set; }

        public Sound clickButton;
        public Sound CorrectWord;
        public Sound WrongWord;
        public Sound LetterClick;
        public Sound gameOver;
        public Sound WinSound;

        bool muted;

        void Awake()
        {
            Instance = this;
            muted = PlayerPrefs.GetInt("Muted", 0) == 1;
            ApplyMute();
        }

        public void PlaySound(Sound sound) => GetComponent<AudioSource>().PlayOneShot(sound.clip);

        public void ToggleMute()
        {
            muted = !muted;
            PlayerPrefs.SetInt("Muted", muted ? 1 : 0);
            ApplyMute();
        }

        public bool IsMusicOff() => muted;

        void ApplyMute()
        {
            foreach (var source in FindObjectsOfType<AudioSource>()) source.mute = muted;
        }
    }

    public class AppInfo : MonoBehaviour
    {
        public static AppInfo Instance { get; private set; }
        public string APPSTORE_LINK;
        public string PLAYSTORE_LINK;

        void Awake() => Instance = this;
    }
}
