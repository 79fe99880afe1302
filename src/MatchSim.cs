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

	void Awake()
	{
		// The practice match, played until its result screen sets PracticePlayed, is the tutorial.
		// Its batting starts in god mode, which TutorialV1.battingCompleteRoutine ends.
		isTutorialOn = !DataManager.instance.calender.PracticePlayed;
		isBattingGod = isTutorialOn;
	}

	public void SetCard() {
		throw new System.NotImplementedException ();
	}
	public void setSimSpeed(bool value) {
		throw new System.NotImplementedException ();
	}
	public void onContinueCardSelection() {
		throw new System.NotImplementedException ();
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
