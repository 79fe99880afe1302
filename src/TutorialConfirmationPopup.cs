using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialConfirmationPopup : MonoBehaviour {
	public static TutorialConfirmationPopup getInstance() {
		throw new System.NotImplementedException ();
	}
	public GameObject tutorialConfirmPopup;
	public bool confirmationDone;
	public bool tutorialContinueDecision;
}
