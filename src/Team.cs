using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One side of the player's country. The plain fields are its league record and the t-prefixed
/// ones its tournament record. Ratings are on a 0 to 100 scale.
/// </summary>
[System.Serializable]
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
