/*
 * Keeps a UI Image toggle in step with the "soundState" preference. Start shows onImage only when
 * the stored value is "On". changeSoundState flips the preference, swaps the sprite and sets
 * PlayListManager's soundActive. Turning sound off also stops the current music, and turning it on
 * starts the common background track.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour {

	public Sprite onImage;
	public Sprite offImage;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetString ("soundState") == "On"){
			this.GetComponent<Image>().sprite = onImage;
		}
		else{
			this.GetComponent<Image>().sprite = offImage;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void changeSoundState(){
		Debug.Log ("Change state called");
		if (PlayerPrefs.GetString ("soundState") == "On") {
			this.GetComponent<Image>().sprite = offImage;
			PlayerPrefs.SetString ("soundState", "Off");
			PlayListManager.getInstance().soundActive = false;
			PlayListManager.getInstance().stopCurrentMusic();
		} else {
			this.GetComponent<Image>().sprite = onImage;
			PlayerPrefs.SetString ("soundState", "On");
			PlayListManager.getInstance().soundActive = true;
			PlayListManager.getInstance().playMusic(PlayListManager.MusicType.COMMON_BG);
		}
	}
}
