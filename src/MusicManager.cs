/*
 * Single persistent music player: the first instance survives scene loads and later copies destroy
 * themselves. It starts the main menu music and plays, pauses or resumes clips on its AudioSource,
 * skipping playback while SoundManager reports music off.
 */
using UnityEngine;
using System;
using SgLib;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;

	public SoundManager.Sound Music;
	public SoundManager.Sound MainMenuMusic;
	public List<SoundManager.Sound> GameMusic;
	public AudioSource AudioSource;

	public SoundManager.Sound GetRandomGameMusic()
	{
		// The integer Range excludes its maximum, so every index can be chosen; an empty list
		// makes index 0 fail.
		return GameMusic[UnityEngine.Random.Range(0, GameMusic.Count)];
	}

	void Awake()
	{
		if (Instance)
		{
			DestroyImmediate(this.gameObject);
			return;
		}
		else
		{
			Instance = this;
			// don't destroy on load
			DontDestroyOnLoad(this.gameObject);
		}

		AudioSource = GetComponent<AudioSource>();
	}

	void Start()
	{
		SetMusic(MainMenuMusic);
		StartMusic(MainMenuMusic);
	}

	public void StartMusic(SoundManager.Sound music)
	{
		PlayMusic(music, true);
	}

	public void SetMusic(SoundManager.Sound music)
	{
		if(!SoundManager.Instance.IsMusicOff())
			AudioSource.clip = music.clip;
	}

	public void PauseMusic()
	{
		AudioSource.Pause();

		AudioSource.clip = null;
	}

	public void ResumeMusic()
	{
		// PauseMusic cleared the clip, so resuming restarts the Music field.
		PlayMusic(Music);
		AudioSource.UnPause();
	}

	public void PlayMusic(SoundManager.Sound music, bool loop = true)
	{
		if (SoundManager.Instance.IsMusicOff())
		{
			return;
		}
		AudioSource.clip = music.clip;
		AudioSource.loop = loop;
		AudioSource.Play();
	}
}
