/*
 * Drives the "now playing" panel for one simulated match: a filling progress bar, dot-by-dot
 * status text, the winner's name and a cup that moves to the winning side's glow. Start caches the
 * panel's children by name, and Update fills the slider once startNowPlaying raises startSlider.
 * startNowPlaying runs the whole timed sequence as a coroutine. The caller must set homeWinner and
 * winnerName before starting it, and Start must have run so the cached children exist. The count
 * and playerMatch flags choose which other panels slide down at the start and back at the end;
 * goTo1 and goTo2 move match4 on their own.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Match1 : MonoBehaviour {

	public GameObject nowPlaying,match2,match3,match4,cup;
	public GameObject homeGlow, awayGlow;
	public bool homeWinner;
	public string winnerName;

	GameObject bg, slider, dot, winner,txt,dot2;

    /// <summary>
    /// Only countThree or countOne together with playerMatch, or countTwo without it, move other
    /// panels; any other mix moves none.
    /// </summary>
    public bool countOne;
    public bool countTwo;
    public bool countThree;

    public bool playerMatch;

	bool startSlider;
	// Use this for initialization
	void Start () {
		// Children are found by name under nowPlaying; a missing name makes FindChild return null
		// and the .gameObject access throw.
		bg = nowPlaying.gameObject.transform.FindChild ("bg").gameObject;
		slider = nowPlaying.gameObject.transform.FindChild ("slider").gameObject;
		dot = nowPlaying.gameObject.transform.FindChild ("Text").gameObject;
		dot2 = nowPlaying.gameObject.transform.FindChild ("Text2").gameObject;
		txt = nowPlaying.gameObject.transform.FindChild ("txt").gameObject;
		winner= nowPlaying.gameObject.transform.FindChild ("winner").gameObject;
		startSlider = false;
		// The bar starts empty; Update grows it only once startSlider is set.
		slider.GetComponent<Image> ().fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Grows at 0.3 per second, so filling from empty takes about 3.3 s.
		if (startSlider && slider.GetComponent <Image> ().fillAmount <= 1.0f) {
			slider.GetComponent <Image> ().fillAmount += 0.3f * Time.deltaTime;
		}
	}


	/// <summary>
	/// Each goTo only fires a match4 trigger and waits 0.1 s; the movement itself belongs to the
	/// Animator.
	/// </summary>
	public IEnumerator goTo2()
	{
        Debug.LogError("Aise");
		match4.GetComponent<Animator>().SetTrigger("pos2");
		yield return new WaitForSeconds (0.1f);
	}

	public IEnumerator goTo1()
	{
		match4.GetComponent<Animator>().SetTrigger("pos1");
		yield return new WaitForSeconds (0.1f);
	}


	/// <summary>
	/// Timed sequence of about 6.8 s: two status beats, a "Winner" beat, then the name and cup. The
	/// slider starts 0.6 s in and is hidden about 4.8 s in, so it is already full, at about 3.9 s,
	/// before it disappears.
	/// </summary>
	public IEnumerator startNowPlaying()
	{
		txt.GetComponent<Animator> ().SetTrigger ("active");
		dot.GetComponent<Animator> ().SetTrigger ("active");
		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_SIMULATE_BEEP1);
		yield return new WaitForSeconds (0.1f);


        // Start and end moves pair up: countThree with playerMatch drops match2–4 and later raises
        // match2; countTwo without playerMatch drops and raises match2; countOne with playerMatch
        // sends match4 to pos2Down, then to pos2.
        if (countThree && playerMatch)
        {
            match2.GetComponent<Animator>().SetTrigger("down");
            match3.GetComponent<Animator>().SetTrigger("down");
            match4.GetComponent<Animator>().SetTrigger("down");

        } else if (countTwo && !playerMatch)
        {
            match2.GetComponent<Animator>().SetTrigger("down");
        }
        else if (countOne && playerMatch)
        {
            match4.GetComponent<Animator>().SetTrigger("pos2Down");
        }
		nowPlaying.GetComponent<Animator> ().SetTrigger ("middle");
		yield return new WaitForSeconds (0.5f);
		startSlider = true;
		yield  return new WaitForSeconds (0.26f);
		// This first beat appends to whatever the Text label already holds; the second beat clears
		// it, then builds ".", "..", "...".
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
		// Bar and background are switched off before the name appears, so any further filling is
		// not seen.
		bg.SetActive (false);
		slider.SetActive (false);
		yield return new WaitForSeconds (0.3f);

		winner.GetComponent<Text> ().text = winnerName;
		winner.GetComponent<Animator> ().SetTrigger ("active");
		cup.GetComponent<Animator> ().SetTrigger ("active");
		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.INTRO_COIN_REVEAL);
		yield return new WaitForSeconds(1.0f);

		// homeWinner alone picks the cup's direction and which glow plays; winnerName only sets
		// the label.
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
        if (countOne && playerMatch)
        {
            match4.GetComponent<Animator>().SetTrigger("pos2");
        }
        else if ((countTwo && !playerMatch) || (countThree && playerMatch))
        {
            match2.GetComponent<Animator>().SetTrigger("up");
        }
		yield return new WaitForSeconds (0.2f);
	}
}
