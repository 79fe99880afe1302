/*
 * Runs a timed "now playing" sequence on one panel: status text with dots added one by one over a
 * filling bar, then the winner's name and a cup that flies to the winning side's glow. Start
 * caches the panel's children by name, and Update grows the bar once startNowPlaying sets
 * startSlider. homeWinner and winnerName must be set before the coroutine starts. It moves no
 * other panel except raising match3 with its "up" trigger at the very end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Match2 : MonoBehaviour {

	public GameObject nowPlaying,match3,cup;
	public GameObject homeGlow, awayGlow;
	public bool homeWinner;
	public string winnerName;
	/// <summary>
	/// Children of nowPlaying, looked up by name in Start; dot and dot2 are the two dot labels and
	/// txt the status label.
	/// </summary>
	GameObject bg, slider, dot, winner,txt,dot2;
	
	bool startSlider;
	// Use this for initialization
	void Start () {
		bg = nowPlaying.gameObject.transform.FindChild ("bg").gameObject;
		slider = nowPlaying.gameObject.transform.FindChild ("slider").gameObject;
		dot = nowPlaying.gameObject.transform.FindChild ("Text").gameObject;
		dot2 = nowPlaying.gameObject.transform.FindChild ("Text2").gameObject;
		txt = nowPlaying.gameObject.transform.FindChild ("txt").gameObject;
		winner= nowPlaying.gameObject.transform.FindChild ("winner").gameObject;
		startSlider = false;
		// Empty until startNowPlaying turns startSlider on.
		slider.GetComponent<Image> ().fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// At 0.3 per second the bar goes from empty to full in about 3.3 s.
		if (startSlider && slider.GetComponent <Image> ().fillAmount <= 1.0f) {
			slider.GetComponent <Image> ().fillAmount += 0.3f * Time.deltaTime;
		}
	}
	
	/// <summary>
	/// About 6.6 s in all. The bar starts 0.6 s in, fills near 3.9 s and is hidden about 4.8 s in.
	/// Every step waits on scaled time, so the sequence stalls while Time.timeScale is 0.
	/// </summary>
	public IEnumerator startNowPlaying()
	{
		
		txt.GetComponent<Animator> ().SetTrigger ("active");
		dot.GetComponent<Animator> ().SetTrigger ("active");

		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_SIMULATE_BEEP1);
		yield return new WaitForSeconds (0.1f);
        
		nowPlaying.GetComponent<Animator> ().SetTrigger ("middle");
		yield return new WaitForSeconds (0.5f);
		startSlider = true;
		yield  return new WaitForSeconds (0.26f);
		// This first beat adds dots to the label's existing text; the later beat resets it to one
		// dot and builds up to three.
		dot.GetComponent<Text> ().text = dot.GetComponent<Text> ().text + ".";
		yield  return new WaitForSeconds (0.26f);
		dot.GetComponent<Text> ().text = dot.GetComponent<Text> ().text + ".";
		yield  return new WaitForSeconds (0.26f);
		dot.GetComponent<Text> ().text = dot.GetComponent<Text> ().text + ".";
		yield  return new WaitForSeconds (0.13f);
		
		txt.GetComponent<Animator> ().SetTrigger ("deactive");
		dot.GetComponent<Animator> ().SetTrigger ("deactive");
		yield return new WaitForSeconds (0.4f);
		dot.GetComponent<Text> ().text = string.Empty;
		txt.GetComponent<Animator> ().SetTrigger ("active");
		dot.GetComponent<Animator> ().SetTrigger ("active");
		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_SIMULATE_BEEP1);
		yield return new WaitForSeconds (0.5f);
		dot.GetComponent<Text> ().text = ".";
		yield  return new WaitForSeconds (0.26f);
		dot.GetComponent<Text> ().text = dot.GetComponent<Text> ().text + ".";
		yield  return new WaitForSeconds (0.26f);
		dot.GetComponent<Text> ().text = dot.GetComponent<Text> ().text + ".";
		yield  return new WaitForSeconds (0.13f);
		
		txt.GetComponent<Animator> ().SetTrigger ("deactive");
		dot.GetComponent<Animator> ().SetTrigger ("deactive");
		yield return new WaitForSeconds (0.4f);
		
		txt.GetComponent<Text> ().text = "Winner";
		txt.GetComponent<Animator> ().SetTrigger ("active");
		dot2.GetComponent<Animator> ().SetTrigger ("active");
		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_SIMULATE_BEEP2);
		yield  return new WaitForSeconds (0.13f);
		dot2.GetComponent<Text> ().text = ".";
		yield  return new WaitForSeconds (0.26f);
		dot2.GetComponent<Text> ().text = dot2.GetComponent<Text> ().text + ".";
		yield  return new WaitForSeconds (0.26f);
		dot2.GetComponent<Text> ().text = dot2.GetComponent<Text> ().text + ".";
		yield  return new WaitForSeconds (0.13f);

		yield return new WaitForSeconds (0.5f);
		txt.GetComponent<Animator> ().SetTrigger ("deactive");
		dot2.GetComponent<Animator> ().SetTrigger ("deactive");
		yield return new WaitForSeconds (0.1f);
		// Bar and background go off before the winner's name is shown.
		bg.SetActive (false);
		slider.SetActive (false);
		yield return new WaitForSeconds (0.3f);
		
		winner.GetComponent<Text> ().text = winnerName;
		winner.GetComponent<Animator> ().SetTrigger ("active");
		cup.GetComponent<Animator> ().SetTrigger ("active");
		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.INTRO_COIN_REVEAL);

		yield return new WaitForSeconds(1.0f);
		
		// homeWinner picks the cup direction and glow; winnerName is only displayed.
		if (homeWinner) {
			cup.GetComponent<Animator> ().SetTrigger ("go_home");
			homeGlow.GetComponent<Animator> ().SetTrigger ("active");
			PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_SIMULATE_WHOOSH);
			yield return new WaitForSeconds (0.4f);
			homeGlow.GetComponent<Animator> ().SetTrigger ("glow");
		} else {
			cup.GetComponent<Animator> ().SetTrigger ("go_away");
			awayGlow.GetComponent<Animator> ().SetTrigger ("active");
			PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_SIMULATE_WHOOSH);
			yield return new WaitForSeconds (0.4f);
			awayGlow.GetComponent<Animator> ().SetTrigger ("glow");
		}
		
		yield return new WaitForSeconds (0.1f);
		nowPlaying.GetComponent<Animator> ().SetTrigger ("right");
		// Hands on to match3 by trigger with no wait after it, so the coroutine ends as soon as
		// the trigger is set.
		match3.GetComponent<Animator>().SetTrigger("up");
		
	}
}
