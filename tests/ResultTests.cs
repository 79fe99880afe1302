/*
 * Checks the screens shown after a match (MatchResult, MOM and Standings) on a fresh career, with
 * a fixed scorecard written straight into the player's match. NewCareer starts Home and must run
 * first, because the other helpers work on the DataManager it returns. LeagueWeek moves the
 * calendar into the first league week, and Played writes a known result that the tests then read
 * back from screen texts, career, season and history stats, money and energy. Show loads a scene
 * and waits long enough for its timed steps. Several tests show MatchResult more than once on one
 * career, so each showing adds to stats left by the one before.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ResultTests
	{
		/// <summary>
		/// Starting Home on an empty save folder is what gives a new career here.
		/// </summary>
		static DataManager NewCareer (Harness h)
		{
			h.game.Start ("Home");
			return DataManager.instance;
		}

		// The practice is over and the first league week is on, as the result screen leaves it.
		static Match LeagueWeek (DataManager d)
		{
			// The first three calls move the calendar past the practice match. The last call then
			// chooses the match type for the new week, and only after that does playerMatch name
			// the league match.
			d.calender.PracticePlayed = true;
			d.calender.setPlayersWeeklyMatches ();
			d.calender.increaseWeek ();
			d.calender.setPlayerMatchType ();
			return d.matchManger.playerMatch;
		}

		// As the match flow leaves it: the player's side made 150/6 in 120 balls and the other 131 all
		// out in 117; the player made 42* off 30, took 2/24 in 22 balls, 1 catch of 2, 1 run-out of 1.
		static MatchSim.UserPlayInfo Played (DataManager d, Match m, bool won = true)
		{
			// The player's side always bats first. Worked example: if it plays at home and won is
			// true, isHomeWinner is true; if it plays away and won is true, isHomeWinner is false,
			// so the away side wins.
			bool home = m.homeTeamId == d.playerCareer.nationalTeamId;
			m.homeBatFirst = home;
			m.isHomeWinner = home == won;
			m.homeRunsScored = home ? 150 : 131;
			m.HomeRunsWicketsFallen = home ? 6 : 10;
			// The overs fields hold balls, not overs: 120 balls is 20 overs, and 117 balls shows
			// as 19.3.
			m.homeOversPlayed = home ? 120 : 117;
			m.awayRunsScored = home ? 131 : 150;
			m.awayWicketsFallen = home ? 10 : 6;
			m.awayOversPlayed = home ? 117 : 120;
			// These figures give a bowling line of 22 balls = 3.4 overs, and a fielding line of 1
			// catch plus 1 run-out from 2 + 1 chances, which shows as 2/3.
			m.userPlayInfo = new MatchSim.UserPlayInfo {
				playerDidBat = true, playerBatNotOut = true, playerBatRun = 42, playerBatBall = 30,
				playerDidBowl = true, playerBowlBall = 22, playerBowlRun = 24, playerBowlWicket = 2,
				playerFieldingCatchChances = 2, playerFieldingCatchTaken = 1, playerFieldingChances = 1, playerFieldingRunOut = 1
			};
			return m.userPlayInfo;
		}

		/// <summary>
		/// Scene changes run immediately, so the wait is what lets the scene's timed steps, such as
		/// awards and pay, take place.
		/// </summary>
		static void Show (Harness h, string scene, float seconds)
		{
			h.game.LoadScene (scene);
			h.game.Wait (seconds);
		}

		static string Text (Harness h, string path)
		{
			return h.game.Find<Text> (path).text;
		}

		static int Money (DataManager d)
		{
			// Money is a private field of PlayerCareer, so it is read through reflection by its
			// exact name.
			return (int)typeof(PlayerCareer).GetField ("money", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (d.playerCareer);
		}

		static string Opponent (DataManager d, Match m)
		{
			Country c = d.countryManager.getCountry (0);
			// The opponent is whichever of the two team ids is not the player's national team.
			return c.getTeamName (m.homeTeamId == d.playerCareer.nationalTeamId ? m.awayTeamId : m.homeTeamId);
		}

		[Fact]
		public void ResultScreenShowsTheMatchRecordsItAndMovesOn ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				// Before LeagueWeek the player's match is the practice. The result is shown, but
				// it does not count toward his batting matches.
				Played (d, d.matchManger.playerMatch);
				Show (h, "MatchResult", 4);
				h.game.Click ("Canvas", "checkAll");
				Assert.Equal ("Home", h.game.sceneName);
				// After the practice, checkAll goes Home, marks the practice as played, switches
				// to league matches and saves the calendar file.
				Assert.Equal (0, d.playerCareer.playerBatStats.matches);
				Assert.True (d.calender.PracticePlayed && d.calender.leagueMatch);
				Assert.True (File.Exists (Path.Combine (h.folder, "calender.dat")));

				Match m = d.matchManger.playerMatch;
				// The second match is a league match and counts, unlike the practice before it.
				Played (d, m);
				// The fans stand at 70, and this match takes them past 75: the pay still goes by the
				// multiplier shown.
				d.playerCareer.setRelationsValue (100, 0, 0, 0, 0, 0, false, false);
				int money = Money (d);
				float energy = d.playerCareer.energy;
				Show (h, "MatchResult", 4);
				string mine = d.countryManager.getCountry (0).getTeam (d.playerCareer.nationalTeamId).shortName;
				bool home = m.homeBatFirst;
				// An all-out side shows just its runs, 131, while a side with wickets in hand
				// shows 150/6.
				Assert.Equal (home ? "150/6" : "131", Text (h, "Canvas/result/homeTeamResult"));
				Assert.Equal (home ? "OVR-19.3" : "OVR-20.0", Text (h, "Canvas/result/awayTeamOvers"));
				// The target is the first innings plus one: 150 + 1 = 151. The margin is 150 − 131
				// = 19 runs.
				Assert.Equal ("151", Text (h, "Canvas/result/target"));
				Assert.Equal (mine + " won by 19 runs", Text (h, "Canvas/announcementBg/announce"));
				Assert.Equal ("Arjun Mehra", Text (h, "Canvas/playerName"));
				Assert.Equal ("42*(30)", Text (h, "Canvas/playerReport/batHolder/BatVal"));
				Assert.Equal ("2/24(3.4)", Text (h, "Canvas/playerReport/bowlHolder/BowlVal"));
				Assert.Equal ("2/3", Text (h, "Canvas/playerReport/fieldHolder/FieldVal"));
				// A multiplier of 3 times the fee of 50, plus 1 for the run-out and 1 for the catch.
				Assert.Equal ("+152", Text (h, "Canvas/money/amount"));
				Assert.Equal (money + 152, Money (d));
				Assert.Equal ("-20", Text (h, "Canvas/energy/lossAmount"));
				Assert.Equal (energy - 20, d.playerCareer.energy);
				Assert.False (h.game.Find ("Canvas/textMOM").activeSelf);

				// One league match updates the career, history and season stats alike. The
				// asterisk in the best figure marks a not-out innings.
				foreach (BatStats bat in new[] { d.playerCareer.playerBatStats, d.playerHistory.playerBatStats, d.playerSeason.playerBatStats }) {
					Assert.Equal (1, bat.matches);
					Assert.Equal (42, bat.runs);
					Assert.Equal ("42*", bat.bestFigure);
					Assert.Equal ("vs " + Opponent (d, m), bat.bestFigureTeam);
				}

				// Unlike after the practice, checkAll after a league match logs the big ad and
				// goes to Standings rather than Home.
				h.game.Click ("Canvas", "checkAll");
				Assert.True (h.Logged ("Ad: big ad"));
				Assert.Equal ("Standings", h.game.sceneName);
			}
		}

		[Fact]
		public void MOMScreenShowsTheBonusAndEachGiftPaysThemAndGoesHome ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				Match m = LeagueWeek (d);
				Played (d, m);
				m.playerManofTheMatch = true;
				// Two earlier awards unlocked the first level, and this one is the third.
				d.playerCareer.mom = 2;
				d.achievements.checkForPageUnlock ();
				d.playerCareer.mom = 3;
				d.playerCareer.playingRole = 0;
				int money = Money (d);
				int week = d.calender.weekNumber;
				// Standings moves the league on before the award.
				d.calender.playerCurrentLeague.updateWeek ();

				// The waits that follow step through the award in order: the bonus text, then the
				// sponsor's prize, the skill point and the card, then the return Home.
				Show (h, "MOM", 3.5f);
				Assert.Equal ("+6", Text (h, "Canvas/reward/Text"));
				h.game.Wait (1.3f);
				Assert.Equal ("Sponsor's Prize", Text (h, "Canvas/gift/giftText"));
				h.game.Wait (3.4f);
				Assert.Equal ("Skill Point", Text (h, "Canvas/gift/giftText"));
				Assert.Equal ("skill_point", h.game.Find<Image> ("Canvas/gift/rewardGift/Image").image.name);
				h.game.Wait (3.4f);
				// Every third award brings a card for the batsman.
				Assert.EndsWith (" Card", Text (h, "Canvas/gift/giftText"));
				Assert.StartsWith ("Shop/ShopCard/Battingcards/ActiveCard/", h.game.Find<Image> ("Canvas/gift/rewardGift/Image").image.name);
				h.game.Wait (5);

				Assert.Equal ("Home", h.game.sceneName);
				// The shown bonus of 6 is paid along with a further 50.
				Assert.Equal (money + 6 + 50, Money (d));
				Assert.Equal (1, d.playerCareer.skillPoints);
				Cards cards = d.inventory.cards;
				// The count covers active card types 1 to 3 together, so the check does not depend
				// on which type the card was.
				Assert.Equal (4, cards.getActiveCardCount ((Cards.ActiveCards)1) + cards.getActiveCardCount ((Cards.ActiveCards)2) + cards.getActiveCardCount ((Cards.ActiveCards)3));
				Assert.Equal (week + 1, d.calender.weekNumber);
				// Reloading the career from storage still gives one skill point, so the award was
				// saved as well as set in memory.
				d.LoadPlayerCareerStats ();
				Assert.Equal (1, d.playerCareer.skillPoints);
			}
		}

		[Fact]
		public void AnAwardGoesToAchievementWhenOneUnlocksAndToTheYearEndAfterTheFinal ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				Played (d, LeagueWeek (d));
				d.playerCareer.mom = 1;
				// Fourteen seconds lets the award's steps run through. With one award, an
				// achievement unlocks and the next scene is Achievement.
				Show (h, "MOM", 14);
				Assert.Equal ("Achievement", h.game.sceneName);
				Assert.True (d.achUnlocked);

				// With both the league and the tournament past their last week, the award leads to
				// the year-end screen and the year moves on to 2.
				d.calender.playerCurrentLeague.weekNumber = d.calender.playerCurrentLeague.endWeek + 1;
				d.calender.playerCurrentTournament.weekNumber = d.calender.playerCurrentTournament.endWeek + 1;
				Show (h, "MOM", 14);
				Assert.Equal ("YearEndStatistic", h.game.sceneName);
				Assert.Equal (2, d.calender.yearNumber);
			}
		}

		[Fact]
		public void StandingsAfterAMatchShowTheTableThenMoveTheWeekOn ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				Match m = LeagueWeek (d);
				Played (d, m);
				// The result is applied before the table is shown, so the win's 2 points appear in
				// the player's row.
				m.setMatchResult ();
				Show (h, "Standings", 1);
				Assert.Equal ("National League", Text (h, "Canvas/leagueName"));
				// The week's other matches were simulated too, so the player's row is found by its rank.
				string mine = d.countryManager.getCountry (0).getTeam (d.playerCareer.nationalTeamId).shortName;
				int rank = d.calender.playerCurrentLeague.standings.IndexOf (d.playerCareer.nationalTeamId) + 1;
				string row = "Canvas/table/row" + rank + "/texts/";
				Assert.Equal (mine, Text (h, row + "team"));
				Assert.Equal ("2", Text (h, row + "points"));
				// The player's row is tinted, and any other row stays white. Choosing row 2 when
				// he ranks first makes sure the white check never lands on his own row.
				Assert.Equal (new Color (0.94f, 0.95f, 0.42f, 1), h.game.Find<Text> (row + "team").color);
				Assert.Equal (Color.white, h.game.Find<Text> ("Canvas/table/row" + (rank == 1 ? 2 : 1) + "/texts/team").color);
				Assert.False (h.game.Find ("Canvas/backBtn").activeSelf || h.game.Find ("Canvas/fixtureList").activeSelf);

				int week = d.calender.weekNumber;
				// Continue after a match moves both the league week and the calendar week on, and
				// saves the calendar.
				h.game.Click ("Canvas", "continuePressed");
				Assert.Equal ("Home", h.game.sceneName);
				Assert.Equal (2, d.calender.playerCurrentLeague.weekNumber);
				Assert.Equal (week + 1, d.calender.weekNumber);
				Assert.True (File.Exists (Path.Combine (h.folder, "calender.dat")));
			}
		}

		[Fact]
		public void StandingsFromHomeListTheFixturesAndEscapeGoesHome ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				Match m = LeagueWeek (d);
				Played (d, m);
				m.matchPlayed = true;
				// Coming from Home, the screen shows the fixture list in place of the table and
				// hides continue.
				d.goingToStandingsFromHome = true;
				Show (h, "Standings", 1);
				Country c = d.countryManager.getCountry (0);
				Assert.Equal (c.getTeamName (d.playerCareer.nationalTeamId), Text (h, "Canvas/leagueName"));
				Assert.Equal (c.getTeamName (m.homeTeamId), Text (h, "Canvas/fixtureList/Content/row1/home"));
				Assert.Equal (c.getTeamName (m.awayTeamId), Text (h, "Canvas/fixtureList/Content/row1/away"));
				Assert.EndsWith (" won by 19 runs", Text (h, "Canvas/fixtureList/Content/row1/result"));
				// The list ends at row 17, so it holds 17 fixtures, the last one a Champions Cup
				// match.
				Assert.Equal ("Champions Cup", Text (h, "Canvas/fixtureList/Content/row17/competition"));
				Assert.Null (h.game.Find ("Canvas/fixtureList/Content/row18"));
				Assert.False (h.game.Find ("Canvas/continueBtn").activeSelf || h.game.Find ("Canvas/table/row1").activeSelf);

				int week = d.calender.weekNumber;
				// Escape goes back Home without moving the week on.
				h.game.Key ("Escape");
				Assert.Equal ("Home", h.game.sceneName);
				Assert.Equal (week, d.calender.weekNumber);
			}
		}

		[Fact]
		public void ContinueGoesToTheAwardOrAnAchievementAndTheFinalWeekShowsTheWinner ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				Match m = LeagueWeek (d);
				Played (d, m);
				// With a man-of-the-match award pending, continue goes to MOM.
				m.playerManofTheMatch = true;
				Show (h, "Standings", 1);
				h.game.Click ("Canvas", "continuePressed");
				Assert.Equal ("MOM", h.game.sceneName);

				m.playerManofTheMatch = false;
				d.playerCareer.mom = 1;
				League league = d.calender.playerCurrentLeague;
				league.weekNumber = league.endWeek;
				// Giving team 4 the most points makes it the league winner shown on the
				// end-of-league banner.
				d.countryManager.getCountry (0).getTeam (4).points = 20;
				// Every fifth match the rate-us panel stands in for continue until it is closed.
				d.playerCareer.playerBatStats.matches = 5;
				Show (h, "Standings", 1);
				Assert.True (h.game.Find<Animator> ("Canvas/endOf").GetCurrentAnimatorStateInfo (0).IsName ("stay"));
				Assert.Equal ("Sandhill Strikers", Text (h, "Canvas/endOf/winnerNameText"));
				Assert.True (h.game.Find ("Canvas/endOf/banner/bannerGlow").activeSelf);
				Assert.False (h.game.Find ("Canvas/continueBtn").activeSelf);
				h.game.Click ("Canvas/rateUsPanel", "laterClicked");
				Assert.True (h.game.Find ("Canvas/continueBtn").activeSelf);
				h.game.Click ("Canvas", "continuePressed");
				// With no award this week and mom at 1, continue goes to Achievement.
				Assert.Equal ("Achievement", h.game.sceneName);
			}
		}

		[Fact]
		public void TheTournamentTableShowsOnlyThePlayersGroupInOrder ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				LeagueWeek (d);
				d.calender.leagueMatch = false;
				d.calender.tournamentMatch = true;
				Tournament t = d.calender.playerCurrentTournament;
				// The table should list only the group the player's team is in, so the test picks
				// that group's standings.
				System.Collections.ArrayList group = t.playerTeamInGroup1 ? t.g1Standings : t.g2Standings;
				Team third = d.countryManager.getCountry (0).getTeam ((int)group [2]);
				Team last = d.countryManager.getCountry (0).getTeam ((int)group [3]);
				// The third and last teams are given 2 points, and the third also gets the better
				// net run rate. The table must re-sort them into rows 1 and 2 in that order.
				third.tPoints = last.tPoints = 2;
				third.tNetRunRate = 0.5f;
				Show (h, "Standings", 1);
				Assert.Equal ("Champions Cup", Text (h, "Canvas/leagueName"));
				Assert.Equal (third.shortName, Text (h, "Canvas/table/row1/texts/team"));
				Assert.Equal (last.shortName, Text (h, "Canvas/table/row2/texts/team"));
				Assert.Equal ("0.5", Text (h, "Canvas/table/row1/texts/nrr"));
				// Only four rows are active, one for each of the four group positions used above.
				Assert.True (h.game.Find ("Canvas/table/row4").activeSelf);
				Assert.False (h.game.Find ("Canvas/table/row5").activeSelf);
			}
		}

		[Fact]
		public void BattingBandsAndBestScores ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				Match m = LeagueWeek (d);
				MatchSim.UserPlayInfo p = Played (d, m);
				BatStats bat = d.playerCareer.playerBatStats;
				// Runs, not out, then the fifties, hundreds and best figure after that match.
				object[][] innings = {
					new object[] { 73, true, 1, 0, "73*" },
					new object[] { 73, false, 2, 0, "73*" },
					new object[] { 49, false, 2, 0, "73*" },
					new object[] { 99, false, 3, 0, "99" },
					new object[] { 100, true, 3, 1, "100*" },
				};
				// Each MatchResult showing records the same match again with new runs. Worked
				// through: 73* gives one fifty; 73 out gives two but does not replace 73*; 49 adds
				// nothing; 99 makes three and becomes the best; 100* counts as a hundred, not a
				// fifty, and becomes the best.
				foreach (object[] i in innings) {
					p.playerBatRun = (int)i [0];
					p.playerBatNotOut = (bool)i [1];
					Show (h, "MatchResult", 0.1f);
					Assert.Equal ((int)i [2], bat.fifties);
					Assert.Equal ((int)i [3], bat.hundreds);
					Assert.Equal ((string)i [4], bat.bestFigure);
					Assert.Equal ((string)i [4], d.playerSeason.playerBatStats.bestFigure);
				}
				// History agrees with the career, and the two not-outs are the 73* and the 100*.
				Assert.Equal (3, d.playerHistory.playerBatStats.fifties);
				Assert.Equal (2, bat.notOuts);
				Assert.Equal ("vs " + Opponent (d, m), bat.bestFigureTeam);
			}
		}

		[Fact]
		public void BestBowlingTakesMoreWicketsOrFewerRunsForAsMany ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				MatchSim.UserPlayInfo p = Played (d, LeagueWeek (d));
				BowlStats bowl = d.playerHistory.playerBowlStats;
				// Wickets and runs, then the best figure after that match.
				int[][] spells = { new[] { 3, 25, 3, 25 }, new[] { 3, 20, 3, 20 }, new[] { 3, 30, 3, 20 }, new[] { 2, 5, 3, 20 }, new[] { 4, 40, 4, 40 } };
				// Each spell is recorded in turn. 3/20 beats 3/25 on runs; 3/30 does not beat
				// 3/20; 2/5 loses to 3/20 however few runs it cost; 4/40 wins on wickets.
				foreach (int[] s in spells) {
					p.playerBowlWicket = s [0];
					p.playerBowlRun = s [1];
					Show (h, "MatchResult", 0.1f);
					Assert.Equal (s [2], bowl.bestWicket);
					Assert.Equal (s [3], bowl.bestRun);
					Assert.Equal (s [3], d.playerCareer.playerBowlStats.bestRun);
				}
				// Only the 4/40 spell reaches four wickets, and the history total is 3 + 3 + 3 + 2
				// + 4 = 15.
				Assert.Equal (1, d.playerSeason.playerBowlStats.fourWickets);
				Assert.Equal (15, bowl.wickets);
			}
		}

		[Fact]
		public void EnergyIsSpentByPlayingRestoredBySittingOutAndCappedAt100 ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				Played (d, LeagueWeek (d));
				d.playerCareer.energy = 60;
				Show (h, "MatchResult", 0.1f);
				// Playing costs 20 energy: 60 becomes 40.
				Assert.Equal (40f, d.playerCareer.energy);

				d.playerCareer.playingNextMatch = false;
				d.playerHistory.removeAds = true;
				int money = Money (d);
				Show (h, "MatchResult", 2);
				// Sitting out restores 30 a match: 40 becomes 70, then 100. He earns no money, his
				// name is hidden, and his batting matches stay at 1.
				Assert.Equal (70f, d.playerCareer.energy);
				Show (h, "MatchResult", 2);
				Assert.Equal (100f, d.playerCareer.energy);
				Assert.Equal (money, Money (d));
				Assert.False (h.game.Find ("Canvas/playerName").activeSelf);
				Assert.Equal (1, d.playerCareer.playerBatStats.matches);
				h.game.Click ("Canvas", "checkAll");
				Assert.Equal ("Standings", h.game.sceneName);
				// With removeAds set, going on to Standings logs no big ad.
				Assert.False (h.Logged ("Ad: big ad"));

				// A week his side does not play: he rests and earns nothing.
				d.playerCareer.playingNextMatch = true;
				// Without a player match, the week counts as rest: 60 becomes 90, with no pay.
				d.matchManger.setPlayerMatch (null);
				d.playerCareer.energy = 60;
				Show (h, "MatchResult", 0.1f);
				Assert.Equal (90f, d.playerCareer.energy);
				Assert.Equal (money, Money (d));
			}
		}

		[Fact]
		public void RunOutAndCatchEarningsFollowTheSkillBands ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = NewCareer (h);
				MatchSim.UserPlayInfo p = Played (d, LeagueWeek (d), false);
				// No runs or wickets, and a loss, so the fans and the multiplier stay as they are.
				p.playerBatRun = 0;
				p.playerBowlWicket = 0;
				p.playerFieldingRunOut = 3;
				p.playerFieldingCatchTaken = 5;
				// The base fee is worked out once, before the loop, since these results leave the
				// multiplier unchanged. It is then compared with each showing's total.
				int fee = d.playerCareer.getMoneyMultiplier () * d.playerCareer.nationalLeagueEarningPerMatch;
				// Throw and catch skill, then the extra earned for 3 run-outs and 5 catches.
				int[][] bands = { new[] { 39, 39, 0 }, new[] { 40, 39, 3 }, new[] { 79, 40, 3 + 5 }, new[] { 80, 79, 6 + 5 }, new[] { 39, 80, 10 } };
				// The bands fit this rule: skill below 40 earns nothing, 40 to 79 earns 1 each,
				// and 80 or more earns 2 each. Worked example: throw 80 with catch 79 earns 3 × 2
				// + 5 × 1 = 11; throw 39 with catch 80 earns 0 + 5 × 2 = 10.
				foreach (int[] b in bands) {
					d.playerCareer.throwSkill = b [0];
					d.playerCareer.catchSkill = b [1];
					int money = Money (d);
					Show (h, "MatchResult", 0.1f);
					Assert.Equal ("+" + (fee + b [2]), Text (h, "Canvas/money/amount"));
					Assert.Equal (money + fee + b [2], Money (d));
				}
			}
		}
	}
}
