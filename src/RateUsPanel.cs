using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Asks the player to rate the game after every fifth match he plays, until he has rated it. While
/// the panel is up it stands in place of the continue button, which comes back when it closes.
/// </summary>
public class RateUsPanel : MonoBehaviour {

	public int matchesBetweenAsks = 5;

	GameObject continueButton;

	public void checkForDisplay(GameObject continueButton) {
		this.continueButton = continueButton;
		int matches = DataManager.instance.playerCareer.playerBatStats.matches;
		bool ask = PlayerPrefs.GetString("rated") != "Yes" && matches > 0 && matches % matchesBetweenAsks == 0;
		gameObject.SetActive(ask);
		continueButton.SetActive(!ask);
	}

	public void rateClicked() {
		PlayerPrefs.SetString("rated", "Yes");
		laterClicked();
	}

	public void laterClicked() {
		gameObject.SetActive(false);
		continueButton.SetActive(true);
	}
}
