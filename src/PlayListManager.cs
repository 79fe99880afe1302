using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayListManager {
	public static PlayListManager getInstance() {
		throw new System.NotImplementedException ();
	}
	public bool soundActive;
	public bool musicActive;
	public AudioSource matchSimBGMusic;
	public void playMusic(MusicType type) {
		throw new System.NotImplementedException ();
	}
	public void stopCurrentMusic() {
		throw new System.NotImplementedException ();
	}
	public void playFX(SoundFXType type) {
		throw new System.NotImplementedException ();
	}
	public void playButtonFX(int index) {
		throw new System.NotImplementedException ();
	}
	public enum MusicType { COMMON_BG, MATCH_SIM_BG }
	public enum SoundFXType { FX_CHEER, FX_FIRE_WORKS, FX_GAIN_DISPLAY, FX_IMPACT, FX_SIMULATE_BEEP1, FX_SIMULATE_BEEP2, FX_SIMULATE_WHOOSH, FX_WHIP, INTRO_COIN_REVEAL, NOTIFICATION_OPEN }
}
