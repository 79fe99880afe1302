using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tournament {
	public string name;
	public int weekNumber;
	public int endWeek;
	public bool playerTeamInGroup1;
	public ArrayList g1Standings;
	public ArrayList g2Standings;
	public ArrayList tournamentFixture;
	public void setTheStanding() {
		throw new System.NotImplementedException ();
	}
	public void updateWeek() {
		throw new System.NotImplementedException ();
	}
}
