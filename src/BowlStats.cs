/*
 * Holds bowling totals as serializable fields; Achievement counts career wickets from the player's
 * copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BowlStats {
	public int matches;
	public int innings;
	public int balls;
	public int runs;
	public int wickets;
	public int maidens;
	public int fourWickets;
	public int bestWicket;
	public int bestRun;
	public string bestFigureTeam = "";
}
