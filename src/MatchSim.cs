using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MatchSim : MonoBehaviour {

	private static MatchSim instance;

	public bool isTutorialOn;
	public bool isBattingGod;
	public bool noBall;
	public bool activeCardUse;
	public int strikeEndID;
	public UserPlayInfo userPlayInfo;
	public GameObject CanvasActiveCardMinigame;

	public MatchSim()
	{
		instance = this;
	}

	public static MatchSim Instance
	{
		get{
			return instance;
		}
	}

	private Cards.MatchCards matchCard;
	// Speed of the simulated balls, from AutoSimControl's mode.
	private float simSpeed = 1f;
	private static float[] simSpeeds = { 1f, 2f, 3f };

	void Awake()
	{
		// The practice match, played until its result screen sets PracticePlayed, is the tutorial.
		// Its batting starts in god mode, which TutorialV1.battingCompleteRoutine ends.
		isTutorialOn = !DataManager.instance.calender.PracticePlayed;
		isBattingGod = isTutorialOn;
	}

	//this function takes the match card the card screen holds now
	public void SetCard() {
		matchCard = page1Script.Instance.GetSelectedMatchCard ();
	}

	//this function applies the auto-sim mode to the speed of the simulated balls, or goes back to normal speed
	public void setSimSpeed(bool value) {
		if (value) {
			simSpeed = simSpeeds [AutoSimControl.Instance.mode];
		} else {
			simSpeed = 1f;
		}
		Debug.Log ("sim speed=" + simSpeed);
	}

	//this function uses up the chosen cards, puts them in effect for the match and closes the card screen
	public void onContinueCardSelection() {
		Cards.ActiveCards activeCard = Cards.ActiveCards.NONE;
		if (activeCardUse) {
			activeCard = page1Script.Instance.GetSelectedActiveCard ();
		}
		DataManager.instance.inventory.cards.useMatchCard (matchCard);
		DataManager.instance.inventory.cards.useActiveCard (activeCard);
		new CardEffect (matchCard, activeCard);
		page1Script.Instance.gameObject.SetActive (false);
	}
	[System.Serializable]
	public class UserPlayInfo {
		public float battingForm;
		public float bowlingForm;
		public bool isManOfTheMatch;
		public bool playerDidBat;
		public bool playerDidBowl;
		public bool playerBatNotOut;
		public int playerBatRun;
		public int playerBatBall;
		public int playerBat4;
		public int playerBat6;
		public int playerBowlBall;
		public int playerBowlRun;
		public int playerBowlWicket;
		public int playerBowlM;
		public int playerFieldingCatchChances;
		public int playerFieldingCatchTaken;
		public int playerFieldingChances;
		public int playerFieldingRunOut;
	}
}
