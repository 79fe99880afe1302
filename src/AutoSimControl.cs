/*
 * Stays hidden unless auto-sim was purchased. Each press cycles a three-state mode, asks MatchSim
 * to update the sim speed and swaps in the sprite for the new mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoSimControl : MonoBehaviour {

	private static AutoSimControl instance;
	public Sprite[] spriteSim;
	public int mode;
	public Button btn;
	// Use this for initialization
	void Start () {
		if(!DataManager.instance.playerHistory.autosimPurchased ) {
			gameObject.SetActive (false);
		}


	}

	public void changeMode() {
		mode += 1;
		// Cycles 0, 1, 2, 0, so spriteSim needs at least three sprites.
		if (mode == 3) {
			mode = 0;
		}
		Debug.Log ("Auto sim Mode changed to " + mode);
		MatchSim.Instance.setSimSpeed (true);
		GetComponent<Image>().sprite = spriteSim [mode];
	}




	public AutoSimControl()
	{

		instance = this;
	}

	//Getter for the instance
	public static AutoSimControl Instance
	{
		get{
			return instance;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
