/*
 * Tests the career data that outlives a match. It covers a save-and-load round trip, a full year
 * of weeks driven the way the result screens drive them, and the ordering of league and tournament
 * tables. Each test builds its own DataManager, and the harness supplies the folder the save file
 * is written to. EndWeek is the shared step: one call closes the current week and sets up the
 * next.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CareerTests
	{
		[Fact]
		public void EverySavedPartComesBackAfterAReset ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = new DataManager ();
				d.playerCareer.name = "Round Trip";
				d.playerCareer.increaseMoney (250);
				d.playerCareer.playerBatStats.runs = 73;
				d.playerHistory.removeAds = true;
				d.playerSeason.playerBowlStats.wickets = 4;
				// These three calendar calls are the same ones EndWeek makes, so the saved
				// calendar is at week 2 with a league match, which the asserts after loading
				// expect.
				d.calender.PracticePlayed = true;
				d.calender.setPlayersWeeklyMatches ();
				d.calender.increaseWeek ();
				d.calender.setPlayerMatchType ();
				d.countryManager.getCountry (0).getTeam (3).points = 6;
				d.inventory.inventoryItems.Add (new InventoryItem { condition = 40 });
				d.playerCareer.mom = 1;
				d.achievements.checkForPageUnlock ();

				d.SavePlayerSeasonStats ();
				d.SavePlayerCareerStats ();
				d.SavePlayerHistoryStats ();
				d.SaveCalender ();
				d.SaveCountryManager ();
				d.SaveInventory ();
				d.SaveAchievements ();
				Assert.True (File.Exists (Path.Combine (h.folder, "playerInfo.dat")));

				// The reset returns the calendar to week 1, so the values checked below can only
				// come from the loads.
				d.resetDataManger ();
				Assert.Equal (1, d.calender.weekNumber);
				d.LoadCountryManager ();
				d.LoadCalender ();
				d.LoadPlayerCareerStats ();
				d.LoadPlayerHistoryStats ();
				d.LoadPlayerSeasonStats ();
				d.LoadInventory ();
				d.LoadAchievements ();

				Assert.Equal ("Round Trip", d.playerCareer.name);
				Assert.Equal (73, d.playerCareer.playerBatStats.runs);
				Assert.True (d.playerHistory.removeAds);
				Assert.Equal (4, d.playerSeason.playerBowlStats.wickets);
				Assert.Equal (2, d.calender.weekNumber);
				Assert.True (d.calender.leagueMatch);
				Assert.Equal (6, d.countryManager.getCountry (0).getTeam (3).points);
				Assert.Equal (40f, ((InventoryItem)d.inventory.inventoryItems [0]).condition);
				Assert.Equal (1, d.inventory.cards.getActiveCardCount (Cards.ActiveCards.NOTOUT_BATTING));
				// The first man-of-the-match level was unlocked before the save, so it is not new again.
				CC.Achievement mom = (CC.Achievement)d.achievements.listOfAchievementTypes [2];
				mom.checkForAchievementsUnlocked ();
				Assert.Null (mom.newUnlockedAchievements);
			}
		}

		// One week's end as the result and standings screens do it.
		static void EndWeek (DataManager d)
		{
			// The current competition, if any, closes its week before the calendar moves on; a
			// week with neither a tournament nor a league match counts as the practice week.
			Calender c = d.calender;
			if (c.tournamentMatch)
				c.playerCurrentTournament.updateWeek ();
			else if (c.leagueMatch)
				c.playerCurrentLeague.updateWeek ();
			else
				c.PracticePlayed = true;
			c.setPlayersWeeklyMatches ();
			c.increaseWeek ();
			c.setPlayerMatchType ();
			d.setCarryOvers ();
		}

		static bool Plays (Match m, int team)
		{
			return m.homeTeamId == team || m.awayTeamId == team;
		}

		[Fact]
		public void AYearIsPracticeThenLeagueThenTournamentThenANewYear ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = new DataManager ();
				Calender c = d.calender;
				int me = d.playerCareer.nationalTeamId;
				Assert.Equal (1, c.weekNumber);
				// Week 1 is the practice week: no competition flag is set, and the player's team
				// plays alone with no other matches.
				Assert.False (c.PracticePlayed || c.leagueMatch || c.tournamentMatch);
				Assert.True (Plays (d.matchManger.playerMatch, me));
				Assert.Empty (d.matchManger.otherMatches);

				// League: every week all eight teams play once; over the league the player's team
				// meets each other team twice, once at home.
				int[] home = new int[8], away = new int[8];
				// Each pass ends one week, so the loop runs endWeek (14) times. The player's match
				// plus 3 others is 4 matches for 8 teams, and the teams list checks that no team
				// appears twice in a week.
				for (int week = 1; week <= c.playerCurrentLeague.endWeek; week++) {
					EndWeek (d);
					Assert.Equal (week + 1, c.weekNumber);
					Assert.True (c.leagueMatch && !c.tournamentMatch);
					Match m = d.matchManger.playerMatch;
					Assert.Equal (3, d.matchManger.otherMatches.Length);
					ArrayList teams = new ArrayList { m.homeTeamId, m.awayTeamId };
					foreach (Match o in d.matchManger.otherMatches) {
						Assert.False (teams.Contains (o.homeTeamId) || teams.Contains (o.awayTeamId));
						teams.Add (o.homeTeamId);
						teams.Add (o.awayTeamId);
					}
					// Each opponent is tallied as a home or away meeting; 7 opponents met twice
					// each gives the 14 league weeks.
					if (m.homeTeamId == me)
						home [m.awayTeamId]++;
					else
						away [m.homeTeamId]++;
				}
				for (int t = 0; t < 8; t++) {
					Assert.Equal (t == me ? 0 : 1, home [t]);
					Assert.Equal (t == me ? 0 : 1, away [t]);
				}
				Assert.Equal (14, c.playerCurrentLeague.endWeek);
				// The year's fixture list: 14 league matches and 3 group matches; the final is not drawn yet.
				Assert.Equal (17, c.getPlayersYearlyMatches ().Count);

				// Tournament: the group weeks, then the final between the group winners.
				Tournament t2 = c.playerCurrentTournament;
				ArrayList myGroup = t2.playerTeamInGroup1 ? t2.g1Standings : t2.g2Standings;
				// The loop covers every week before the tournament's end week, and each of the
				// player's opponents comes from his own group.
				for (int week = 1; week < t2.endWeek; week++) {
					EndWeek (d);
					Assert.True (c.tournamentMatch && !c.leagueMatch);
					Match m = d.matchManger.playerMatch;
					Assert.True (myGroup.Contains (m.homeTeamId == me ? m.awayTeamId : m.homeTeamId));
				}
				Country country = d.countryManager.getCountry (0);
				// Two teams, one from each group, are given 10 tournament points so that they win
				// their groups. The last EndWeek then draws the final between them: winner1 at
				// home, winner2 away.
				int winner1 = (int)t2.g1Standings [2], winner2 = (int)t2.g2Standings [1];
				country.getTeam (winner1).tPoints = 10;
				country.getTeam (winner2).tPoints = 10;
				EndWeek (d);
				Assert.Equal (t2.endWeek, t2.weekNumber);
				Match final = (Match)((ArrayList)t2.tournamentFixture [t2.tournamentFixture.Count - 1]) [0];
				Assert.Equal (winner1, final.homeTeamId);
				Assert.Equal (winner2, final.awayTeamId);
				// If the player's team reaches the final, no other match is left that week;
				// otherwise the final is the one other match.
				Assert.Equal (Plays (final, me) ? 0 : 1, d.matchManger.otherMatches.Length);
				Assert.False (c.yearChanged);

				// After the final the next week is a new year's practice week, and the season and
				// the tables start again.
				d.playerSeason.playerBatStats.runs = 50;
				country.getTeam (4).rating = 80;
				EndWeek (d);
				Assert.True (c.yearChanged);
				Assert.Equal (2, c.yearNumber);
				Assert.Equal (1, c.weekNumber);
				Assert.False (c.PracticePlayed || c.leagueMatch || c.tournamentMatch);
				Assert.True (Plays (d.matchManger.playerMatch, me));
				Assert.NotSame (t2, c.playerCurrentTournament);
				Assert.Equal (0, d.playerSeason.playerBatStats.runs);
				Assert.Equal (0, country.getTeam (winner1).tPoints);
				Assert.Equal (80, country.getTeam (4).rating);
				// Continue enters the saved week again: the practice match and the week stay.
				c.setPlayersWeeklyMatches ();
				c.increaseWeek ();
				c.setPlayerMatchType ();
				// Running the week-entry calls again leaves week 1 unchanged, with no league flag
				// and no other matches.
				Assert.Equal (1, c.weekNumber);
				Assert.False (c.PracticePlayed || c.leagueMatch);
				Assert.Empty (d.matchManger.otherMatches);

				EndWeek (d);
				Assert.False (c.yearChanged);
				Assert.True (c.leagueMatch);
				Assert.Equal (2, c.weekNumber);
			}
		}

		[Fact]
		public void StandingsGoByPointsThenNetRunRate ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = new DataManager ();
				Country country = d.countryManager.getCountry (0);
				country.getTeam (3).points = 4;
				country.getTeam (3).netRunRate = 0.5f;
				country.getTeam (5).points = 4;
				country.getTeam (5).netRunRate = 1.2f;
				country.getTeam (6).points = 6;
				country.getTeam (1).netRunRate = -0.4f;
				League league = d.calender.playerCurrentLeague;
				league.setStandings ();
				// Team 6 leads on 6 points; 5 and 3 tie on 4, and 5's run rate of 1.2 beats 0.5.
				// Among the teams on no points, 1 comes last with its run rate of -0.4.
				Assert.Equal (new object[] { 6, 5, 3, 0, 2, 4, 7, 1 }, league.standings.ToArray ());

				Tournament t = d.calender.playerCurrentTournament;
				// The last team in group 2 is the only one given tournament points, 2, so after
				// the table is recalculated it is first.
				int last = (int)t.g2Standings [3];
				country.getTeam (last).tPoints = 2;
				t.setTheStanding ();
				Assert.Equal (last, (int)t.g2Standings [0]);
			}
		}
	}
}
