/*
 * Drives the in-match tutorial UI. showPopUp fetches the next text from the TutorialResources
 * created in Start, freezes time and waits until NextButtonPressed restores it. Batting, bowling
 * and runout each have a success mode that resets its count and shows a shared counter panel;
 * check methods compare counts against a requirement of three. Completion routines delegate to
 * Tutorials, and Awake sets the static instance that TutorialResources calls back through.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class  TutorialV1 : MonoBehaviour {

	static TutorialV1 instance;
	public TutorialResources tutResource;
	public Text infoText;
	public GameObject NextButton;
	public GameObject qGlow;
	public GameObject battingTutorialComplete;
	public GameObject successTextPanel;
	public Text successCoutText;
	public Text successReqText;
	public Text catchSuccessCoutText;
	public Text catchSuccessReqText;
	public bool done = false;
	public bool glowActive = false;
	/// <summary>
	/// Time scale saved by showPopUp and put back by NextButtonPressed.
	/// </summary>
	float previousTimeScale;
	private int battingSuccessReq = 3;
	private int bowlingSuccessReq = 3;
	private int runoutSuccessReq = 3;
	private int catchSuccessReq = 3;
	/// <summary>
	/// Set by either continueFromWelcomePressed or showBattingTutorialComplete; either call ends
	/// tutorialWelcomeRoutine's wait.
	/// </summary>
	bool continueToMatch = false;
	public bool battingCompleteDisplayed = false;
	public bool bowlingCompleteDisplayed = false;
	public bool runoutCompleteDisplayed = false;
	public bool battingSuccessMode;
	public bool bowlingSuccessMode;
	public bool runoutSuccessMode;
	public int battingSuccessCount;
	public int bowlingSuccessCount;
	public int runoutSuccessCount;
	public int catchSuccessCount;
	public 	bool catchTutorialDone;
	public 	bool bowlingTutorialDone;
	public 	bool runoutTutorialDone;
	public GameObject battingTutorialWelcome;

	public static TutorialV1 getInstance()
	{
		return instance;
	}

	void Awake ()
	{
		// Set in Awake so the instance exists before any Start runs.
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		battingSuccessCount = 0;
		// Created here, so showPopUp must not run before Start.
		tutResource = new TutorialResources ();
		qGlow.SetActive(false);
		NextButton.SetActive(false);
		infoText.enabled=false;
		successTextPanel.SetActive (false);
		battingTutorialComplete.SetActive (false);
		battingTutorialWelcome.SetActive (false);
	}

	
	public void activateBattingSuccessMode()
	{
		Debug.Log("activating batting success mode " + battingSuccessMode);
		// The guard keeps a repeated call from resetting a running count to zero.
		if (battingSuccessMode) {
			return;
		}
		battingSuccessMode = true;
		battingSuccessCount = 0;
		// Batting, bowling and runout all write these two texts, so the panel shows whichever mode
		// wrote last; catch uses its own pair.
		successReqText.text = battingSuccessReq + "";
		successCoutText.text = battingSuccessCount + "";
		successTextPanel.SetActive (true);
	}

	public void activateBowlingSuccessMode()
	{
		Debug.Log("activating bowling success mode " + bowlingSuccessMode);
		if (bowlingSuccessMode) {
			return;
		}
		bowlingSuccessMode = true;
		bowlingSuccessCount = 0;
		successReqText.text = bowlingSuccessReq + "";
		successCoutText.text = bowlingSuccessCount + "";
		successTextPanel.SetActive (true);
	}

	public void activateRunoutSuccessMode()
	{
		Debug.Log("activating runout success mode " + runoutSuccessMode);
		if (runoutSuccessMode) {
			return;
		}
		runoutSuccessMode = true;
		runoutSuccessCount = 0;
		successReqText.text = runoutSuccessReq + "";
		successCoutText.text = runoutSuccessCount + "";
		successTextPanel.SetActive (true);
	}

	public void updateBattingSuccessTexts()
	{
		successReqText.text = battingSuccessReq + "";
		successCoutText.text = battingSuccessCount + "";
	}

	public void updateCatchSuccessTexts()
	{
		catchSuccessReqText.text = catchSuccessReq + "";
		catchSuccessCoutText.text = catchSuccessCount + "";
	}
	public void updateBowlingSuccessTexts()
	{
		successReqText.text = bowlingSuccessReq + "";
		successCoutText.text = bowlingSuccessCount + "";
	}

	public void updateRunoutSuccessTexts()
	{
		successReqText.text = runoutSuccessReq + "";
		successCoutText.text = runoutSuccessCount + "";
	}
	// Update is called once per frame
	void Update ()
	{
	}

	public void NextButtonPressed()
	{
		Debug.Log ("Next button pressed");
		Time.timeScale = previousTimeScale;
		infoText.enabled = false;
		NextButton.SetActive (false);
		done = true;
	}

	public IEnumerator showPopUp(TutorialResources.TutResType type)
	{
		previousTimeScale = Time.timeScale;

		Debug.Log ("Freezing");
		infoText.text = tutResource.getNextSingleTutorialResource(type);
		// An empty text skips the freeze and the coroutine ends at once.
		if (infoText.text != string.Empty) 
		{
			Debug.LogError ("ball count " + DataManager.instance.playerHistory.countBatting);
			// The fetch above has already advanced the placement count, so 2 means the second
			// placement text and 3 the third. Each moves qGlow to its own position and shows it.
			if (type == TutorialResources.TutResType.PLACEMENT && tutResource.getPlacementCount () == 2) {
				qGlow.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);
				qGlow.SetActive (true);
			}

			if (type == TutorialResources.TutResType.PLACEMENT && tutResource.getPlacementCount () == 3) {
				qGlow.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, -640, 0);
				qGlow.SetActive(true);
			}
			// Time stops while the pop-up is shown; WaitForEndOfFrame still fires at timeScale 0,
			// so the loop keeps polling done.
			Time.timeScale = 0;

			// Cleared before showing so that an earlier press cannot end this pop-up.
			done = false;

			infoText.enabled = true;
			NextButton.SetActive (true);
			while (!done) {
				yield return new WaitForEndOfFrame ();
			}
		}
	}

	public void deactivateGlow()
	{
		qGlow.SetActive(false);
	}

	internal bool checkTutorialComplete ()
	{
		// All four checks use >=, so going past the requirement still counts, e.g. 4 of 3.
		return battingSuccessCount >= battingSuccessReq;
	}

	internal bool checkCatchTutorialComplete ()
	{
		return catchSuccessCount >= catchSuccessReq;
	}

	internal bool checkTutorialCompleteBowling ()
	{
		return bowlingSuccessCount >= bowlingSuccessReq;
	}

	internal bool checkTutorialCompleteRunout ()
	{
		return runoutSuccessCount >= runoutSuccessReq;
	}

	internal void enableSuccessPanelVisibility (bool active)
	{
		successTextPanel.SetActive (active);
	}

	public void showBattingTutorialComplete()
	{
		continueToMatch = true;
	}

	public IEnumerator battingCompleteRoutine()
	{
		Debug.LogError ("Complete routine done");
		// Unlike the bowling and runout routines, the displayed flag is set before the Tutorials
		// routine runs rather than after it.
		battingCompleteDisplayed = true;
		MatchSim.Instance.isBattingGod = false;
		yield return StartCoroutine(Tutorials.Instance.showTutorialComplete(TutorialResources.TutResType.PLACEMENT));
		yield return 0;
	}

	public IEnumerator bowlingCompleteRoutine()
	{
		yield return StartCoroutine(Tutorials.Instance.showTutorialComplete(TutorialResources.TutResType.BOWLING));
		bowlingCompleteDisplayed = true;
		yield return 0;
	}

	public IEnumerator runoutCompleteRoutine()
	{
		yield return StartCoroutine(Tutorials.Instance.showTutorialComplete(TutorialResources.TutResType.RUNOUT));
		runoutCompleteDisplayed = true;
		yield return 0;
	}

	internal IEnumerator tutorialWelcomeRoutine ()
	{
		// Cleared first so a press from before the welcome was shown does not skip it.
		continueToMatch = false;
		battingTutorialWelcome.SetActive (true);
		while (!continueToMatch) {
			yield return new WaitForEndOfFrame ();
		}
		battingTutorialWelcome.SetActive (false);
	}

	public void continueFromWelcomePressed()
	{
		continueToMatch = true;
	}
}
