using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The minigame's own panel. It is hidden once the contact phase begins and shown again by
/// whoever starts the next minigame.
/// </summary>
public class MinigameUIManager : MonoBehaviour {

	private static MinigameUIManager instance;

	public MinigameUIManager() {
		instance = this;
	}

	public static MinigameUIManager Instance {
		get {
			return instance;
		}
	}

	public void hideMinigameUI() {
		gameObject.SetActive(false);
	}
}
