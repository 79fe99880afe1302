/*
 * Plays a short celebration: both flashes animate in with a cheer, stay for 1.6 s, then animate
 * out, and the coroutine ends 0.1 s later, about 1.7 s in all.
 */
using UnityEngine;
using System.Collections;

public class Match3 : MonoBehaviour {

	public GameObject flash, flash2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public IEnumerator startNowPlaying()
	{
		flash.GetComponent<Animator> ().SetTrigger ("active");
		flash2.GetComponent<Animator> ().SetTrigger ("active");
		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_CHEER);
		yield return new WaitForSeconds (1.6f);
		flash.GetComponent<Animator> ().SetTrigger ("deactive");
		flash2.GetComponent<Animator> ().SetTrigger ("deactive");
		yield return new WaitForSeconds (0.1f);
		
	}
}
