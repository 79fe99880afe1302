using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MinigameUIManager : MonoBehaviour {
	public static MinigameUIManager Instance { get { throw new System.NotImplementedException (); } }
	public void hideMinigameUI() {
		throw new System.NotImplementedException ();
	}
}
