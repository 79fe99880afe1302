using UnityEngine;
using System.Collections;
using System.Collections.Generic;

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
	public string bestFigure;
	public string bestFigureTeam;
}
