using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The year's tournament: the teams are drawn into two groups, each group plays a round robin,
/// and the two group winners meet in the final. weekNumber is the tournament week being played,
/// from 1 to endWeek.
/// </summary>
[System.Serializable]
public class Tournament {
	public string name = "Champions Cup";
	public int weekNumber = 1;
	public int endWeek;
	public bool playerTeamInGroup1;
	// Boxed int team ids of each group, top of the group first.
	public ArrayList g1Standings = new ArrayList();
	public ArrayList g2Standings = new ArrayList();
	// One ArrayList of Matches per week. The calendar adds the group weeks; the final week, with
	// the final alone, is added once the group games are over.
	public ArrayList tournamentFixture = new ArrayList();

	public Tournament() {
		Country country = DataManager.instance.countryManager.getCountry(DataManager.instance.playerCareer.countryId);
		ArrayList teamIds = new ArrayList();
		for (int teamId = 0; country.getTeam(teamId) != null; teamId++) {
			teamIds.Add(teamId);
		}
		int groupSize = teamIds.Count / 2;
		while (teamIds.Count > 0) {
			int pick = Random.Range(0, teamIds.Count);
			if (g1Standings.Count < groupSize) {
				g1Standings.Add(teamIds[pick]);
			} else {
				g2Standings.Add(teamIds[pick]);
			}
			teamIds.RemoveAt(pick);
		}
		playerTeamInGroup1 = g1Standings.Contains(DataManager.instance.playerCareer.nationalTeamId);
		// groupSize - 1 group weeks, then the final week.
		endWeek = groupSize;
	}

	/// <summary>
	/// Orders each group by tournament points, then by tournament net run rate. Teams level on both
	/// keep their places.
	/// </summary>
	public void setTheStanding() {
		League.sortTeams(g1Standings, true);
		League.sortTeams(g2Standings, true);
	}

	/// <summary>
	/// When the week reached is the final week, the final between the two group winners is added.
	/// </summary>
	public void updateWeek() {
		weekNumber++;
		if (weekNumber == endWeek) {
			setTheStanding();
			ArrayList finalWeek = new ArrayList();
			finalWeek.Add(new Match((int)g1Standings[0], (int)g2Standings[0], 2));
			tournamentFixture.Add(finalWeek);
		}
	}
}
