using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One batting objective of the match: the runs, fours and sixes the player's innings must reach.
/// Its label on the match UI shows it, and once it is checked, whether it was done.
/// </summary>
public class CCObjective {

	string description;
	int runs;
	int fours;
	int sixes;
	Text label;

	public CCObjective(string description, int runs, int fours, int sixes, Text label) {
		this.description = description;
		this.runs = runs;
		this.fours = fours;
		this.sixes = sixes;
		this.label = label;
		label.text = description;
	}

	/// <summary>
	/// Compares the player's innings of this match with the objective.
	/// </summary>
	public void checkDone() {
		MatchSim.UserPlayInfo info = MatchSim.Instance.userPlayInfo;
		bool done = info.playerBatRun >= runs && info.playerBat4 >= fours && info.playerBat6 >= sixes;
		label.text = description + (done ? ": done" : ": missed");
		Debug.Log ("Objective " + label.text);
	}
}
