using UnityEngine;
using System.Collections;

/// <summary>
/// Asks whether to see a minigame's hint again. The minigame shows tutorialConfirmPopup, clears
/// confirmationDone and waits for it; the two buttons answer and hide the popup.
/// </summary>
public class TutorialConfirmationPopup : MonoBehaviour {

	private static TutorialConfirmationPopup instance;
	public GameObject tutorialConfirmPopup;
	public bool confirmationDone;
	public bool tutorialContinueDecision;

	public TutorialConfirmationPopup()
	{
		instance = this;
	}

	public static TutorialConfirmationPopup getInstance()
	{
		return instance;
	}

	public void yesPressed()
	{
		answer(true);
	}

	public void noPressed()
	{
		answer(false);
	}

	void answer(bool seeAgain)
	{
		tutorialContinueDecision = seeAgain;
		confirmationDone = true;
		tutorialConfirmPopup.SetActive(false);
	}
}
