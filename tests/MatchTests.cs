using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Line = System.Text.RegularExpressions.Match;

namespace Tests
{
	public class MatchTests
	{
		// "Ball 3.2 HCH: 1 (#4 facing, simulated) 23/1": over.ball, side, result, striker, how, score.
		static readonly Regex BallLine = new Regex (@"^Ball (\d+)\.(\d+) (\w+): (W|\d+)( wide| no-ball)? \(#(\d+) facing, ([^)]*)\) (\d+)/(\d+)$");

		// A league match of the default career on the Match scene, at the fastest sim speed.
		static Harness League (int role, bool playing = true, int seed = 1)
		{
			Harness h = new Harness ();
			UnityEngine.Random.generator = new System.Random (seed);
			h.game.Start ("Home");
			DataManager d = DataManager.instance;
			d.calender.PracticePlayed = true;
			d.calender.setPlayersWeeklyMatches ();
			d.calender.increaseWeek ();
			d.calender.setPlayerMatchType ();
			d.playerCareer.playingRole = role;
			d.playerCareer.playingNextMatch = playing;
			d.playerHistory.autosimPurchased = true;
			h.game.LoadScene ("Match");
			h.game.Wait (1);
			h.game.Click ("CanvasAutoSim/AutoSimButton", "changeMode");
			h.game.Click ("CanvasAutoSim/AutoSimButton", "changeMode");
			return h;
		}

		static void Continue (Harness h)
		{
			h.game.Click ("CanvasCards/MatchPreUIPanel", "ContinueButtonAction");
		}

		// The player's touches on whichever minigame waits for them: the placement tap once the camera
		// has turned half way, then the swipe through the contact ball.
		static void Play (Harness h)
		{
			GameObject placement = h.game.Find ("CanvasMinigame/Batting/Placement");
			GameObject contact = h.game.Find ("CanvasMinigame/Batting/Contact");
			if (contact.activeInHierarchy) {
				if (h.game.Find ("CameraBatting/MainCamera/PlacementCanvas/Ball3D").activeInHierarchy) {
					h.game.Frames (30);
					Vector3 c = contact.transform.position;
					h.game.Drag (c.x - 150, c.y, c.x + 150, c.y, 0.25f);
				}
				h.game.Frames (1);
			} else if (placement.activeInHierarchy && h.game.Find<CameraAnimationManual> ("CameraBatting").getRotationProgress () > 0.5f) {
				h.game.Tap (640, 360);
			} else {
				h.game.Frames (6);
			}
		}

		static void PlayUntil (Harness h, System.Func<bool> done, bool input = true)
		{
			for (int i = 0; i < 100000 && !done (); i++) {
				if (input)
					Play (h);
				else
					h.game.Frames (6);
			}
			Assert.True (done ());
		}

		static List<Line> Balls (Harness h)
		{
			List<Line> lines = new List<Line> ();
			foreach (string line in h.game.log) {
				Line m = BallLine.Match (line);
				if (m.Success)
					lines.Add (m);
			}
			return lines;
		}

		static int N (Line l, int group)
		{
			return int.Parse (l.Groups [group].Value);
		}

		[Fact]
		public void PlayedMatchReachesTheResultWithConsistentTotals ()
		{
			using (Harness h = League (0)) {
				Continue (h);
				PlayUntil (h, () => h.game.sceneName == "MatchResult");
				h.game.Wait (4);
				System.IO.File.WriteAllLines ("/tmp/flowscratch/whole.log", h.game.log);
				DataManager d = DataManager.instance;
				global::Match m = d.matchManger.playerMatch;
				MatchSim.UserPlayInfo p = m.userPlayInfo;
				Country country = d.countryManager.getCountry (0);

				// Every ball adds its result to its side's score, and the last one is the side's total.
				Dictionary<string, int[]> sides = new Dictionary<string, int[]> ();
				int batBalls = 0, batRuns = 0, fours = 0, sixes = 0;
				foreach (Line l in Balls (h)) {
					string side = l.Groups [3].Value;
					if (!sides.ContainsKey (side))
						sides [side] = new int[3];
					int[] s = sides [side];
					bool wicket = l.Groups [4].Value == "W";
					int runs = wicket ? 0 : N (l, 4);
					Assert.Equal (s [0] + runs, N (l, 8));
					Assert.Equal (s [1] + (wicket ? 1 : 0), N (l, 9));
					s [0] += runs;
					s [1] += wicket ? 1 : 0;
					s [2] += l.Groups [5].Value == "" ? 1 : 0;
					if (l.Groups [7].Value.StartsWith ("batting minigame")) {
						batBalls++;
						batRuns += runs;
						fours += runs == 4 ? 1 : 0;
						sixes += runs == 6 ? 1 : 0;
					}
				}
				int[] home = sides [country.getTeam (m.homeTeamId).shortName];
				int[] away = sides [country.getTeam (m.awayTeamId).shortName];
				Assert.Equal (new float[] { home [0], home [1], home [2] }, new[] { m.homeRunsScored, m.HomeRunsWicketsFallen, m.homeOversPlayed });
				Assert.Equal (new float[] { away [0], away [1], away [2] }, new[] { m.awayRunsScored, m.awayWicketsFallen, m.awayOversPlayed });
				bool chaseWon = m.homeBatFirst ? away [0] > home [0] : home [0] > away [0];
				Assert.Equal (m.homeBatFirst != chaseWon, m.isHomeWinner);
				Assert.True (m.matchPlayed);

				Assert.True (batBalls > 0);
				Assert.Equal (new[] { batBalls, batRuns, fours, sixes }, new[] { p.playerBatBall, p.playerBatRun, p.playerBat4, p.playerBat6 });
				Assert.True (p.playerDidBat);
				Assert.False (p.playerDidBowl);
				Assert.Equal (p.isManOfTheMatch, m.playerManofTheMatch);

				// The result screen shows what was played, and the career has recorded it.
				Assert.Equal (home [1] == 10 ? "" + home [0] : home [0] + "/" + home [1], h.game.Find<Text> ("Canvas/result/homeTeamResult").text);
				Assert.Equal (p.playerBatRun + (p.playerBatNotOut ? "*" : "") + "(" + p.playerBatBall + ")", h.game.Find<Text> ("Canvas/playerReport/batHolder/BatVal").text);
				Assert.Equal (p.playerBatRun, d.playerCareer.playerBatStats.runs);
				Assert.Equal (1, country.getTeam (d.playerCareer.nationalTeamId).matches);
			}
		}
	}
}
