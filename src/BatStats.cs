/*
 * Holds a career's batting totals as serializable fields; Achievement reads runs and matches from
 * the player's copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BatStats {
	public int matches;
	public int innings;
	public int balls;
	public int runs;
	public int fours;
	public int sixes;
	public int notOuts;
	public int fifties;
	public int hundreds;
	public int best;
	public string bestFigure = "0";
	public string bestFigureTeam = "";
}
