using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays the music and the sound effects of every scene. It lives on an object kept across scene
/// loads. soundActive and musicActive start from the "soundState" and "musicState" prefs, where
/// only "On" counts as on, as the toggle sprites do.
/// </summary>
public class PlayListManager : MonoBehaviour {

	static PlayListManager instance;

	public bool soundActive;
	public bool musicActive;
	public AudioSource matchSimBGMusic;

	// The menu music, one source per SoundFXType in the enum's order, and the button clicks.
	public AudioSource commonBGMusic;
	public AudioSource[] fxSources;
	public AudioSource[] buttonFXSources;

	AudioSource currentMusic;

	public enum MusicType { COMMON_BG, MATCH_SIM_BG }
	public enum SoundFXType { FX_CHEER, FX_FIRE_WORKS, FX_GAIN_DISPLAY, FX_IMPACT, FX_SIMULATE_BEEP1, FX_SIMULATE_BEEP2, FX_SIMULATE_WHOOSH, FX_WHIP, INTRO_COIN_REVEAL, NOTIFICATION_OPEN }

	public PlayListManager() {
		instance = this;
	}

	public static PlayListManager getInstance() {
		return instance;
	}

	void Awake() {
		soundActive = PlayerPrefs.GetString("soundState") == "On";
		musicActive = PlayerPrefs.GetString("musicState") == "On";
	}

	void Start() {
		playMusic(MusicType.COMMON_BG);
	}

	/// <summary>
	/// Replaces the current music with the given track. Nothing plays while music is off.
	/// </summary>
	public void playMusic(MusicType type) {
		if (!musicActive) {
			return;
		}
		stopCurrentMusic();
		if (type == MusicType.MATCH_SIM_BG) {
			currentMusic = matchSimBGMusic;
		} else {
			currentMusic = commonBGMusic;
		}
		currentMusic.Play();
	}

	public void stopCurrentMusic() {
		if (currentMusic != null) {
			currentMusic.Stop();
		}
	}

	public void playFX(SoundFXType type) {
		if (soundActive) {
			fxSources[(int)type].Play();
		}
	}

	public void playButtonFX(int index) {
		if (soundActive) {
			buttonFXSources[index].Play();
		}
	}
}
