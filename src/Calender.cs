using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Calender {
	public bool leagueMatch;
	public bool tournamentMatch;
	public bool PracticePlayed;
	public bool yearChanged;
	public int weekNumber;
	public int yearNumber;
	public int maxYearNumber;
	public League playerCurrentLeague;
	public Tournament playerCurrentTournament;
	public ArrayList getPlayersYearlyMatches() {
		throw new System.NotImplementedException ();
	}
	public void increaseWeek() {
		throw new System.NotImplementedException ();
	}
	public void setPlayerMatchType() {
		throw new System.NotImplementedException ();
	}
	public void setPlayersWeeklyMatches() {
		throw new System.NotImplementedException ();
	}
}
