/*
 * Scene helper whose public methods serve as UI handlers: switching between the menu and game
 * objects, playing sounds, sharing text, cycling the language and opening a store page. Awake
 * publishes it as Instance, and OnDestroy hands Instance to another live copy if one exists. Sound
 * and music calls go through the SoundManager and MusicManager singletons, which must already
 * exist when these handlers run.
 */
using System.Collections;
using System.Collections.Generic;
using Lean.Localization;
using SgLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Words;

public class Utilities : MonoBehaviour {
	public static Utilities Instance { get; private set; }
	public Sprite on;
	public Sprite off;

	int counter =0;
	public GameObject Game;
	public GameObject MainMenu;

	float lastTimePressedBack;
	readonly float doubleClickDelay = 0.3f;

	void Awake() {
		Instance = this;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Two Escape presses less than 0.3 seconds apart quit the app; the time is stored
			// after every press, so each press is measured against the one just before it.
			if (Time.timeSinceLevelLoad - lastTimePressedBack < doubleClickDelay) {
				print("Escape:" + (Time.timeSinceLevelLoad - lastTimePressedBack));
				Application.Quit();
			}
			lastTimePressedBack = Time.timeSinceLevelLoad;
		}
	}

	void OnDestroy() {
		if (Instance == this) {
			Utilities other = FindObjectOfType<Utilities>();
			if (other != null) {
				Instance = other;
			} else {
				Instance = null;
			}
		}
	}

	/// <summary>
	/// Counts unscaled real time, so the wait still ends while Time.timeScale is zero.
	/// </summary>
	public static IEnumerator CRWaitForRealSeconds(float time) {
		float start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < start + time) {
			yield return null;
		}
	}

	public void ButtonSprites() {
		counter++;
		// The parity of the call count picks the sprite: the first call makes counter 1 and shows
		// off, the second shows on.
		if(counter % 2==0) {
			GetComponent<Image>().sprite = on;
		} else {
			GetComponent<Image>().sprite = off;
		}
	}

	public void LoadLevel(int index) {
		StartCoroutine(LoadLevelWithDelay(index));
	}

	/// <summary>
	/// After 0.23 seconds, index 0 shows the main menu with its music, and any other index shows
	/// the game, starts it and plays random game music.
	/// </summary>
	public IEnumerator LoadLevelWithDelay(int index) {
		yield return new WaitForSeconds(0.23f);
		Game.SetActive(index != 0);
		MainMenu.SetActive(index == 0);
		if(index != 0) {
			Game.GetComponent<GameManager>().StartGame();
			MusicManager.Instance.StartMusic(MusicManager.Instance.GetRandomGameMusic());
		} else {
			MusicManager.Instance.StartMusic(MusicManager.Instance.MainMenuMusic);
		}
	}

	public void ReloadLevel() {
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void PlayButtonSound() {
		SoundManager.Instance.PlaySound(SoundManager.Instance.clickButton);
	}

	public void PlayCorrectWordSound() {
		SoundManager.Instance.PlaySound(SoundManager.Instance.CorrectWord);
	}
	
	public void PlayWrongWordSound(){
		SoundManager.Instance.PlaySound(SoundManager.Instance.WrongWord);
	}
	
	public void PlayLetterClickSound() {
		SoundManager.Instance.PlaySound(SoundManager.Instance.LetterClick);
	}

	public void PlayGameOverSound() {
		SoundManager.Instance.PlaySound(SoundManager.Instance.gameOver);
	}
	
	public void PlayWinSound() {
		SoundManager.Instance.PlaySound(SoundManager.Instance.WinSound);
	}

	public void ShareText(string body) {
		StartCoroutine(Share(body));
	}

	public void ChangeLanguage() {
		string language = LeanLocalization.CurrentLanguage;
		// If the current language is missing from the list, IndexOf gives -1 and the increment
		// selects the first entry; stepping past the last entry wraps to 0.
		int languageIndex = LeanLocalization.CurrentLanguages.IndexOf(language);
		languageIndex++;

		if(languageIndex >= LeanLocalization.CurrentLanguages.Count) {
			languageIndex = 0;
		}

		LeanLocalization.CurrentLanguage = LeanLocalization.CurrentLanguages[languageIndex];
	}

	IEnumerator Share(string body) {
		yield return new WaitForSeconds(0.2f);
		new NativeShare().SetText(body).Share();
	}

	public void ToggleMute() {
		SoundManager.Instance.ToggleMute();
	}

	public void RateApp() {
		switch (Application.platform) {
		case RuntimePlatform.IPhonePlayer:
			Application.OpenURL(AppInfo.Instance.APPSTORE_LINK);
			break;
		case RuntimePlatform.Android:
			Application.OpenURL(AppInfo.Instance.PLAYSTORE_LINK);
			break;
		// Every platform other than iOS opens the Play Store link.
		default:
			Application.OpenURL(AppInfo.Instance.PLAYSTORE_LINK);
			break;
		}
	}
}
