using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The teams of a country. A team's id is its row in the table below.
/// </summary>
[System.Serializable]
public class Country {

	// New-career teams: name, short name and rating. Each logo is at "Logos/" + short name.
	static readonly string[] teamNames = { "Harbour City Hawks", "Northfield Kings", "Red Valley Rangers", "Eastport Titans", "Sandhill Strikers", "Lakeside Lions", "Capital Chargers", "Westbrook Warriors" };
	static readonly string[] teamShortNames = { "HCH", "NFK", "RVR", "EPT", "SHS", "LSL", "CPC", "WBW" };
	static readonly float[] teamRatings = { 55f, 70f, 62f, 48f, 66f, 58f, 74f, 51f };

	ArrayList teams = new ArrayList();

	public Country() {
		for (int i = 0; i < teamNames.Length; i++) {
			Team team = new Team();
			team.name = teamNames[i];
			team.shortName = teamShortNames[i];
			team.logoPath = "Logos/" + teamShortNames[i];
			team.rating = teamRatings[i];
			team.tRating = teamRatings[i];
			teams.Add(team);
		}
	}

	/// <summary>
	/// null for an id past the last team.
	/// </summary>
	public Team getTeam(int teamId) {
		if (teamId >= teams.Count) {
			return null;
		}
		return (Team)teams[teamId];
	}

	public string getTeamName(int teamId) {
		return getTeam(teamId).name;
	}
}
