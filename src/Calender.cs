using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The weeks of the career. Each year starts with a practice week, then the league weeks, then the
/// tournament weeks; the year ends when the tournament's final has been played. weekNumber counts
/// the weeks of the current year from 1. A week's fixtures are handed to the match manager by
/// setPlayersWeeklyMatches before increaseWeek enters that week.
/// </summary>
[System.Serializable]
public class Calender {
	public bool leagueMatch;
	public bool tournamentMatch;
	public bool PracticePlayed;
	public bool yearChanged;
	public int weekNumber = 1;
	public int yearNumber = 1;
	public int maxYearNumber = 5;
	public League playerCurrentLeague;
	public Tournament playerCurrentTournament;

	// One ArrayList of Matches per league week.
	ArrayList leagueFixture;

	/// <summary>
	/// A new career starts in the first week of its first year, with the practice match.
	/// </summary>
	public Calender() {
		setCompetitions();
		setPracticeMatch();
	}

	/// <summary>
	/// The player's matches of the year, league then tournament. Each entry is an ArrayList of the
	/// Match and the name of its competition.
	/// </summary>
	public ArrayList getPlayersYearlyMatches() {
		ArrayList matches = new ArrayList();
		addPlayersMatches(matches, leagueFixture, playerCurrentLeague.name);
		addPlayersMatches(matches, playerCurrentTournament.tournamentFixture, playerCurrentTournament.name);
		return matches;
	}

	void addPlayersMatches(ArrayList matches, ArrayList weeks, string competition) {
		int playerTeam = DataManager.instance.playerCareer.nationalTeamId;
		foreach (ArrayList week in weeks) {
			foreach (Match match in week) {
				if (match.homeTeamId == playerTeam || match.awayTeamId == playerTeam) {
					ArrayList entry = new ArrayList();
					entry.Add(match);
					entry.Add(competition);
					matches.Add(entry);
				}
			}
		}
	}

	/// <summary>
	/// The year ends once both competitions are past their last week: the next week is the first of
	/// a new year, with new competitions and a practice match to play again.
	/// </summary>
	public void increaseWeek() {
		yearChanged = false;
		if (playerCurrentLeague.weekNumber > playerCurrentLeague.endWeek && playerCurrentTournament.weekNumber > playerCurrentTournament.endWeek) {
			yearNumber++;
			yearChanged = true;
			PracticePlayed = false;
			setCompetitions();
		}
		// Worked out from the competitions' weeks, so entering the same week again keeps it.
		weekNumber = PracticePlayed ? playerCurrentLeague.weekNumber + playerCurrentTournament.weekNumber : 1;
	}

	/// <summary>
	/// The practice week is neither a league nor a tournament week. After it the league runs until
	/// its last week, then the tournament. Once the week's type is known its other matches are
	/// simulated; those a saved week already played are kept as they are, so a continued game
	/// plays them only once.
	/// </summary>
	public void setPlayerMatchType() {
		leagueMatch = false;
		tournamentMatch = false;
		if (PracticePlayed) {
			if (playerCurrentLeague.weekNumber <= playerCurrentLeague.endWeek) {
				leagueMatch = true;
			} else {
				tournamentMatch = true;
			}
			foreach (Match match in DataManager.instance.matchManger.otherMatches) {
				if (!match.matchPlayed) {
					match.autoSimMatch();
				}
			}
		}
	}

	/// <summary>
	/// Hands the coming week's fixtures to the match manager: the player's team's match (null when
	/// the team does not play that week) and the other matches. Until it is played, it is the
	/// practice match. The competitions' own week numbers tell which week is next; with both over,
	/// it is next year's practice match.
	/// </summary>
	public void setPlayersWeeklyMatches() {
		ArrayList week;
		if (!PracticePlayed) {
			setPracticeMatch();
			return;
		} else if (playerCurrentLeague.weekNumber <= playerCurrentLeague.endWeek) {
			week = (ArrayList)leagueFixture[playerCurrentLeague.weekNumber - 1];
		} else if (playerCurrentTournament.weekNumber <= playerCurrentTournament.endWeek) {
			week = (ArrayList)playerCurrentTournament.tournamentFixture[playerCurrentTournament.weekNumber - 1];
		} else {
			setPracticeMatch();
			return;
		}
		int playerTeam = DataManager.instance.playerCareer.nationalTeamId;
		Match playerMatch = null;
		ArrayList otherMatches = new ArrayList();
		for (int i = 0; i < week.Count; i++) {
			Match match = (Match)week[i];
			// A fixture not yet played gets a new Match, so that it updates the teams now in memory
			// and not the copies saved with this calendar.
			if (!match.matchPlayed) {
				match = new Match(match.homeTeamId, match.awayTeamId, 2);
				week[i] = match;
			}
			if (match.homeTeamId == playerTeam || match.awayTeamId == playerTeam) {
				playerMatch = match;
			} else {
				otherMatches.Add(match);
			}
		}
		DataManager.instance.matchManger.setPlayerMatch(playerMatch);
		DataManager.instance.matchManger.setOtherMatches((Match[])otherMatches.ToArray(typeof(Match)));
	}

	/// <summary>
	/// The practice match is the player's team at home to another team drawn at random, and the
	/// other teams do not play.
	/// </summary>
	void setPracticeMatch() {
		int playerTeam = DataManager.instance.playerCareer.nationalTeamId;
		ArrayList teamIds = playerCurrentLeague.standings;
		int opponent = playerTeam;
		while (opponent == playerTeam) {
			opponent = (int)teamIds[Random.Range(0, teamIds.Count)];
		}
		DataManager.instance.matchManger.setPlayerMatch(new Match(playerTeam, opponent, 2));
		DataManager.instance.matchManger.setOtherMatches(new Match[0]);
	}

	/// <summary>
	/// The year's league, played twice round, and the tournament's group weeks, both groups playing
	/// in the same weeks.
	/// </summary>
	void setCompetitions() {
		playerCurrentLeague = new League();
		playerCurrentTournament = new Tournament();
		leagueFixture = roundRobin(playerCurrentLeague.standings, false);
		leagueFixture.AddRange(roundRobin(playerCurrentLeague.standings, true));
		ArrayList group1 = roundRobin(playerCurrentTournament.g1Standings, false);
		ArrayList group2 = roundRobin(playerCurrentTournament.g2Standings, false);
		for (int i = 0; i < group1.Count; i++) {
			ArrayList week = (ArrayList)group1[i];
			week.AddRange((ArrayList)group2[i]);
			playerCurrentTournament.tournamentFixture.Add(week);
		}
	}

	/// <summary>
	/// Circle method for an even number of teams: the last team stays put while the others move
	/// round one place a week, so each pair meets once in Count - 1 weeks. The return leg swaps
	/// home and away.
	/// </summary>
	static ArrayList roundRobin(ArrayList teamIds, bool returnLeg) {
		ArrayList weeks = new ArrayList();
		int n = teamIds.Count;
		for (int w = 0; w < n - 1; w++) {
			ArrayList matches = new ArrayList();
			for (int i = 0; i < n / 2; i++) {
				int home = (w + i) % (n - 1);
				int away = i == 0 ? n - 1 : (w + n - 1 - i) % (n - 1);
				if (returnLeg) {
					int swap = home;
					home = away;
					away = swap;
				}
				matches.Add(new Match((int)teamIds[home], (int)teamIds[away], 2));
			}
			weeks.Add(matches);
		}
		return weeks;
	}
}
