using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The year's league: every team of the player's country meets every other team twice, once at
/// home. The calendar holds its fixtures. weekNumber is the league week being played, from 1 to
/// endWeek.
/// </summary>
[System.Serializable]
public class League {
	public string name = "National League";
	public int weekNumber = 1;
	public int endWeek;
	// Boxed int team ids, top of the table first.
	public ArrayList standings = new ArrayList();

	public League() {
		Country country = DataManager.instance.countryManager.getCountry(DataManager.instance.playerCareer.countryId);
		for (int teamId = 0; country.getTeam(teamId) != null; teamId++) {
			standings.Add(teamId);
		}
		endWeek = 2 * (standings.Count - 1);
	}

	/// <summary>
	/// Orders the table by points, then by net run rate. Teams level on both keep their places.
	/// </summary>
	public void setStandings() {
		sortTeams(standings, false);
	}

	/// <summary>
	/// Orders team ids by the league's columns, or the tournament's t-prefixed ones.
	/// </summary>
	internal static void sortTeams(ArrayList teamIds, bool tournament) {
		Country country = DataManager.instance.countryManager.getCountry(DataManager.instance.playerCareer.countryId);
		for (int i = 1; i < teamIds.Count; i++) {
			int teamId = (int)teamIds[i];
			Team team = country.getTeam(teamId);
			int j = i;
			while (j > 0 && ranksAbove(team, country.getTeam((int)teamIds[j - 1]), tournament)) {
				teamIds[j] = teamIds[j - 1];
				j--;
			}
			teamIds[j] = teamId;
		}
	}

	static bool ranksAbove(Team team, Team other, bool tournament) {
		if (tournament) {
			return team.tPoints > other.tPoints || (team.tPoints == other.tPoints && team.tNetRunRate > other.tNetRunRate);
		}
		return team.points > other.points || (team.points == other.points && team.netRunRate > other.netRunRate);
	}

	public void updateWeek() {
		weekNumber++;
	}
}
