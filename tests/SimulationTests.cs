/*
 * Two tests check how the week's matches are simulated and how the standings change. The first
 * saves a career and continues it to Home. It checks that the week's three other matches were each
 * played exactly once, with the winner credited. It then times the Simulation scene's slider and
 * the reveal of each winner. The second calls autoSimMatch 300 times, cycling through league,
 * tournament and practice weeks, and compares each team's records before and after the match.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class SimulationTests
	{
		/// <summary>
		/// Home comes first and away second, so index 0 is home and index 1 is away. This matches
		/// the `isHomeWinner ? 0 : 1` indexing used by the tests.
		/// </summary>
		static Team[] Teams (Match m, Country country)
		{
			return new Team[] { country.getTeam (m.homeTeamId), country.getTeam (m.awayTeamId) };
		}

		// A week's other matches are simulated when the week is entered and not again when a continued
		// game replays that week; the Simulation screen then reveals each winner.
		[Fact]
		public void TheWeeksOtherMatchesArePlayedOnceAndRevealed ()
		{
			using (Harness h = new Harness ()) {
				h.game.Start ("Start");
				DataManager d = DataManager.instance;
				StartSceneTests.SaveCareer (d.playerCareer.name);
				h.game.Wait (1);
				h.game.Click ("Canvas", "continueClicked");
				Assert.Equal ("Home", h.game.sceneName);

				Country country = d.countryManager.getCountry (0);
				Match[] others = d.matchManger.otherMatches;
				Assert.Equal (3, others.Length);
				foreach (Match m in others) {
					Team[] teams = Teams (m, country);
					Team winner = teams [m.isHomeWinner ? 0 : 1];
					// The pair's combined match count must be 2, one match each. If the replayed
					// week had simulated the match again, the count would be 4.
					Assert.Equal (2, teams [0].matches + teams [1].matches);
					Assert.Equal (1, winner.win);
					Assert.Equal (2, winner.points);
					// Net run rate is zero-sum between the two sides: the winner's value is the
					// exact negation of the loser's.
					Assert.True (winner.netRunRate == -teams [m.isHomeWinner ? 1 : 0].netRunRate);
				}
				// The player's own match is still unplayed, so its teams have no matches recorded
				// yet.
				foreach (Team t in Teams (d.matchManger.playerMatch, country))
					Assert.Equal (0, t.matches);

				h.game.LoadScene ("Simulation");
				Image slider = h.game.Find<Image> ("Canvas/Match1/nowPlaying/slider");
				h.game.Wait (0.5f);
				// The slider is still empty at 0.5 s and must be full by 4.5 s.
				Assert.Equal (0f, slider.fillAmount);
				h.game.Wait (4f);
				Assert.Equal (1f, slider.fillAmount);
				for (int i = 0; i < 3; i++) {
					string panel = "Canvas/Match" + (i + 1);
					// Waits add up across the loop. The first winner is due 2.2 s after the full
					// slider, and each later one 6.9 s after the previous reveal.
					h.game.Wait (i == 0 ? 2.2f : 6.9f);
					Match m = others [i];
					Assert.Equal (country.getTeamName (m.isHomeWinner ? m.homeTeamId : m.awayTeamId), h.game.Find<Text> (panel + "/nowPlaying/winner").text);
					Assert.Equal (m.isHomeWinner ? "go_home" : "go_away", h.game.Find<Animator> (panel + "/cup").current.state);
				}
				h.game.Wait (0.5f);
				// Half a second after the last reveal, the fourth panel is in "up" and the third
				// panel's flash is "active".
				Assert.Equal ("up", h.game.Find<Animator> ("Canvas/Match4").current.state);
				Assert.Equal ("active", h.game.Find<Animator> ("Canvas/Match3/flash").current.state);
			}
		}

		// matches, win, lose, points, rating and net run rate of the league or of the tournament.
		static double[] Record (Team t, bool tournament)
		{
			if (tournament)
				return new double[] { t.tMatches, t.tWin, t.tLose, t.tPoints, t.tRating, t.tNetRunRate };
			return new double[] { t.matches, t.win, t.lose, t.points, t.rating, t.netRunRate };
		}

		/// <summary>
		/// Each value must move by exactly `by[i]`, give or take 1e-4, to absorb float rounding in
		/// run rates. For example, a rating of 5 moving by 0.3 must land between 5.2999 and 5.3001.
		/// </summary>
		static void Moved (double[] before, double[] after, double[] by)
		{
			for (int i = 0; i < before.Length; i++)
				Assert.InRange (after [i], before [i] + by [i] - 1e-4, before [i] + by [i] + 1e-4);
		}

		[Fact]
		public void AnAutoSimulatedResultGoesToTheHigherScoreAndMovesOnlyItsCompetition ()
		{
			using (Harness h = new Harness ()) {
				DataManager d = new DataManager ();
				Country country = d.countryManager.getCountry (0);
				bool homeWon = false, awayWon = false;
				for (int i = 0; i < 300; i++) {
					// League, tournament, then the practice week, which moves neither.
					d.calender.leagueMatch = i % 3 == 0;
					d.calender.tournamentMatch = i % 3 == 1;
					Match m = new Match (1, 3, 2);
					Team[] teams = Teams (m, country);
					// The order is home league, home tournament, away league, away tournament. So
					// `before[2 * team + c]` selects a team's league (c = 0) or tournament (c = 1)
					// record.
					double[][] before = { Record (teams [0], false), Record (teams [0], true), Record (teams [1], false), Record (teams [1], true) };
					m.autoSimMatch ();

					Assert.True (m.matchPlayed);
					Assert.Equal (120, m.totalBallsToSim);
					float[] runs = { m.homeRunsScored, m.awayRunsScored };
					float[] balls = { m.homeOversPlayed, m.awayOversPlayed };
					float[] wickets = { m.HomeRunsWicketsFallen, m.awayWicketsFallen };
					int w = m.isHomeWinner ? 0 : 1, l = 1 - w;
					Assert.True (runs [w] > runs [l]);
					for (int s = 0; s < 2; s++)
						Assert.True (balls [s] <= 120 && balls [s] >= 90 && (balls [s] == 120 || wickets [s] == 10));
					homeWon |= m.isHomeWinner;
					awayWon |= !m.isHomeWinner;

					// The winner's net run rate rises by its runs per ball less the loser's; the loser's
					// falls by as much.
					double rate = runs [w] / balls [w] - runs [l] / balls [l];
					// The deltas are matches, wins, losses, points, rating and net run rate. For
					// example, 150 runs off 120 balls against 120 off 120 gives rate = 1.25 - 1.0
					// = 0.25: the winner gains +0.25 and the loser -0.25.
					double[] won = { 1, 1, 0, 2, 0.3, rate }, lost = { 1, 0, 1, 0, -0.3, -rate }, none = new double[6];
					for (int c = 0; c < 2; c++) {
						bool inPlay = c == 0 ? d.calender.leagueMatch : d.calender.tournamentMatch;
						Moved (before [2 * w + c], Record (teams [w], c == 1), inPlay ? won : none);
						Moved (before [2 * l + c], Record (teams [l], c == 1), inPlay ? lost : none);
					}
				}
				// Across the 300 runs, both the home and the away side must win at least once.
				Assert.True (homeWon && awayWon);
			}
		}
	}
}
