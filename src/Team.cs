using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Team {
	public string name;
	public string shortName;
	public string logoPath;
	public float rating;
	public float netRunRate;
	public int matches;
	public int win;
	public int lose;
	public int points;
	public float tRating;
	public float tNetRunRate;
	public int tMatches;
	public int tWin;
	public int tLose;
	public int tPoints;
}
