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
		// "Ball 3.2 HCH: 1 (#4 facing, simulated) 23/1": over.ball, side, result, extra, striker, how, score.
		static readonly Regex BallLine = new Regex (@"^Ball (\d+)\.(\d+) (\w+): (W|\d+)( wide| no-ball)? \(#(\d+) facing, ([^)]*)\) (\d+)/(\d+)$");

		// A league match of the default career, sound on, at the fastest sim speed.
		static Harness League (int role, bool playing = true, int seed = 1)
		{
			Harness h = new Harness ();
			System.IO.File.WriteAllText (System.IO.Path.Combine (h.folder, "PlayerPrefs.txt"), "soundState=On\n");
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
			h.game.Click ("CanvasCards/MatchPreUIPanel", "ContinueButtonAction");
			return h;
		}

		static bool Shown (Harness h, string path)
		{
			return h.game.Find (path).activeInHierarchy;
		}

		// The player's answer to whatever waits for him: the tutorial's buttons, the batting placement and
		// swipe, a hold on a bowling marker, the throw when its marker is small, the catch in the green.
		static void Play (Harness h, float placementY = 360)
		{
			GameObject contact = h.game.Find ("CanvasMinigame/Batting/Contact");
			Image catchMarker = h.game.Find<Image> ("CanvasMinigame/Catch/CircularMeter/Marker");
			if (Shown (h, "CanvasTutorial/Next"))
				h.game.Click ("CanvasTutorial", "NextButtonPressed");
			else if (Shown (h, "CanvasTutorial/ConfirmPopup"))
				h.game.Click ("CanvasTutorial/ConfirmPopup", "noPressed");
			else if (Shown (h, "CanvasTutorial/Welcome"))
				h.game.Click ("CanvasTutorial", "continueFromWelcomePressed");
			else if (Shown (h, "CanvasTutorial/CatchComplete"))
				h.game.Click ("Catch", "catchTutorialCompletePressed");
			else if (contact.activeInHierarchy) {
				// Timed as in BattingTests.Bat.
				float y = contact.transform.position.y;
				if (Shown (h, "CameraBatting/MainCamera/PlacementCanvas/Ball3D") && y > 0 && y < 300) {
					h.game.Frames (1);
					float now = contact.transform.position.y;
					if (now - 216 <= 6 * (y - now))
						h.game.Drag (490, 216, 790, 216, 0.1f);
				}
				h.game.Frames (1);
			} else if (Shown (h, "CanvasMinigame/Batting/Placement") && h.game.Find<CameraAnimationManual> ("CameraBatting").getRotationProgress () > 0.5f)
				h.game.Tap (640, placementY);
			else if (Shown (h, "BowlArea")) {
				Vector3 p = h.game.Find<Camera> ("CameraBowling").WorldToScreenPoint (BowlMarker.Instance.markers [2] [3].transform.position);
				h.game.Hold (p.x, p.y, 1);
			} else if (Shown (h, "RunOut/MarkerParent/ThrowMarker") && h.game.Find ("RunOut/MarkerParent/ThrowMarker").transform.localScale.x < 0.15f)
				h.game.Tap (640, 360);
			else if (catchMarker.gameObject.activeInHierarchy && catchMarker.color.r == 0 && catchMarker.color.g == 1)
				h.game.Tap (640, 360);
			else
				h.game.Frames (6);
		}

		static void PlayUntil (Harness h, System.Func<bool> done, bool input = true, float placementY = 360)
		{
			for (int i = 0; i < 100000 && !done (); i++) {
				if (input)
					Play (h, placementY);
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

		static Line LastBall (Harness h)
		{
			for (int i = h.game.log.Count - 1; i >= 0; i--) {
				if (h.game.log [i].StartsWith ("Ball "))
					return BallLine.Match (h.game.log [i]);
			}
			return null;
		}

		static int N (Line l, int group)
		{
			return int.Parse (l.Groups [group].Value);
		}

		static string How (Line l)
		{
			return l.Groups [7].Value;
		}

		[Fact]
		public void PlayedMatchReachesTheResultWithConsistentTotals ()
		{
			// An all-rounder's match: he comes in late to bat, then bowls his side's overs.
			using (Harness h = League (2, true, 3)) {
				PlayUntil (h, () => h.game.sceneName == "MatchResult");
				h.game.Wait (4);
				DataManager d = DataManager.instance;
				global::Match m = d.matchManger.playerMatch;
				MatchSim.UserPlayInfo p = m.userPlayInfo;
				Country country = d.countryManager.getCountry (0);

				// Each ball adds to its side's runs, wickets and legal balls, and the player's to his figures.
				Dictionary<string, int[]> sides = new Dictionary<string, int[]> ();
				int[] bat = new int[4], bowl = new int[3];
				foreach (Line l in Balls (h)) {
					string side = l.Groups [3].Value;
					if (!sides.ContainsKey (side))
						sides [side] = new int[3];
					int[] s = sides [side];
					bool wicket = l.Groups [4].Value == "W";
					int runs = wicket ? 0 : N (l, 4);
					bool legal = l.Groups [5].Value == "";
					s [0] += runs;
					s [1] += wicket ? 1 : 0;
					s [2] += legal ? 1 : 0;
					Assert.Equal (new[] { s [0], s [1] }, new[] { N (l, 8), N (l, 9) });
					if (How (l).StartsWith ("batting minigame")) {
						bat [0]++;
						bat [1] += runs;
						bat [2] += runs == 4 ? 1 : 0;
						bat [3] += runs == 6 ? 1 : 0;
					} else if (How (l).StartsWith ("bowling minigame")) {
						bowl [0] += legal ? 1 : 0;
						bowl [1] += runs;
						bowl [2] += wicket ? 1 : 0;
					}
				}
				int[] home = sides [country.getTeam (m.homeTeamId).shortName];
				int[] away = sides [country.getTeam (m.awayTeamId).shortName];
				Assert.Equal (new float[] { home [0], home [1], home [2], away [0], away [1], away [2] },
					new[] { m.homeRunsScored, m.HomeRunsWicketsFallen, m.homeOversPlayed, m.awayRunsScored, m.awayWicketsFallen, m.awayOversPlayed });
				Assert.Equal (m.homeBatFirst == home [0] >= away [0], m.isHomeWinner);
				Assert.True (m.matchPlayed && p.playerDidBat && p.playerDidBowl && bat [0] > 0 && bowl [0] > 0);
				Assert.Equal (bat, new[] { p.playerBatBall, p.playerBatRun, p.playerBat4, p.playerBat6 });
				Assert.Equal (bowl, new[] { p.playerBowlBall, p.playerBowlRun, p.playerBowlWicket });
				Assert.Equal (p.isManOfTheMatch, m.playerManofTheMatch);

				// The result screen shows what was played, and the career has it.
				Assert.Equal (home [1] == 10 ? "" + home [0] : home [0] + "/" + home [1], h.game.Find<Text> ("Canvas/result/homeTeamResult").text);
				Assert.Equal (p.playerBatRun + (p.playerBatNotOut ? "*" : "") + "(" + p.playerBatBall + ")", h.game.Find<Text> ("Canvas/playerReport/batHolder/BatVal").text);
				Assert.Equal (p.playerBowlWicket + "/" + p.playerBowlRun + "(" + p.playerBowlBall / 6 + "." + p.playerBowlBall % 6 + ")", h.game.Find<Text> ("Canvas/playerReport/bowlHolder/BowlVal").text);
				Assert.Equal (new[] { p.playerBatRun, p.playerBowlWicket }, new[] { d.playerCareer.playerBatStats.runs, d.playerCareer.playerBowlStats.wickets });
				Assert.Equal (1, country.getTeam (d.playerCareer.nationalTeamId).matches);
			}
		}

		static IEnumerator Replay (Routine r, int run, bool wide, List<int> done)
		{
			yield return r.runFlow (RoutineWagon.Instance.flowWagon (r.SubRoutine, run, false, wide));
			done.Add (run);
		}

		// Replays a ball, hearing the run and out sounds, and returns the striker's end after it.
		static bool Replay (Harness h, int run, bool wide, List<string> heard)
		{
			List<int> done = new List<int> ();
			Routine r = new Routine (RoutineWagon.Instance);
			r.Flow = Replay (r, run, wide, done);
			r.startRoutine ();
			for (int i = 0; i < 600 && done.Count == 0; i++) {
				h.game.Frames (1);
				foreach (string sound in new[] { "RunBlop", "OutSound" }) {
					if (h.game.Find<AudioSource> ("AudioManager/" + sound).isPlaying && !heard.Contains (sound))
						heard.Add (sound);
				}
			}
			Assert.Single (done);
			Assert.False (h.game.Find ("Field/Ball").activeSelf);
			return h.game.Find<Batsman> ("Field/Batsman").isStrikeEnd;
		}

		[Fact]
		public void WagonReplayRunsTheBatsmenShowsTheRunRatesAndEndsOnlyLegalBalls ()
		{
			using (Harness h = new Harness ()) {
				System.IO.File.WriteAllText (System.IO.Path.Combine (h.folder, "PlayerPrefs.txt"), "soundState=On\n");
				h.game.Start ("Match");
				h.game.Frames (2);
				global::Match m = DataManager.instance.matchManger.playerMatch;
				m.homeBatFirst = true;
				m.homeRunsScored = 30;
				m.homeOversPlayed = 24;
				Transform striker = h.game.Find ("Field/Batsman").transform;
				Vector3 start = striker.position;
				Text current = h.game.Find<Text> ("CanvasMatch/RunRates/Current");
				Text required = h.game.Find<Text> ("CanvasMatch/RunRates/Required");

				// A single: the batsmen cross with the run's sound, then go back to their ends for the next ball.
				List<string> heard = new List<string> ();
				Assert.True (Replay (h, 1, false, heard));
				Assert.Equal (new[] { "RunBlop" }, heard);
				Assert.Equal (start, striker.position);
				Assert.Equal ("CRR 7.50", current.text);
				Assert.False (required.enabled);

				// A wide's run does not end the ball, so the batsmen stay where they ran to.
				Assert.False (Replay (h, 1, true, heard));
				Assert.True (striker.position.z > 9);
				// Two runs off a wide take them across and back.
				Assert.False (Replay (h, 2, true, heard));

				// The home side is all out. A wide before the chase's first legal ball already shows the chase's
				// rates: 30 needed off 120 balls.
				m.HomeRunsWicketsFallen = 10;
				m.awayRunsScored = 1;
				RunRatesDisplay.Instance.updateRunRates ();
				Assert.Equal (new[] { "CRR 0.00", "RRR 1.50" }, new[] { current.text, required.text });
				Assert.True (required.enabled);

				// A wicket in the chase: the out sound, and the rate the chasing side needs, 11 off 108 balls.
				m.awayRunsScored = 20;
				m.awayOversPlayed = 12;
				h.game.Wait (1);
				heard.Clear ();
				Assert.True (Replay (h, -1, false, heard));
				Assert.Equal (new[] { "OutSound" }, heard);
				Assert.Equal (new[] { "CRR 10.00", "RRR 0.61" }, new[] { current.text, required.text });
			}
		}

		[Fact]
		public void BattingObjectivesAreCheckedAgainstThePlayersInningsOnceHeIsOut ()
		{
			using (Harness h = League (0, true, 3)) {
				// After 40 matches a played-and-missed ball can get him out.
				MatchSim.UserPlayInfo p = DataManager.instance.matchManger.playerMatch.userPlayInfo;
				DataManager.instance.playerCareer.playerBatStats.matches = 40;
				Text runs = h.game.Find<Text> ("CanvasMatch/Objectives/Objective0");
				Text six = h.game.Find<Text> ("CanvasMatch/Objectives/Objective1");

				// He opens and lofts his first ball for six, then plays no shot until a miss gets him out.
				PlayUntil (h, () => p.playerBatBall == 1, true, 600);
				Assert.Equal (6, p.playerBatRun);
				Assert.Equal (new[] { "Score 30 runs", "Hit a six" }, new[] { runs.text, six.text });
				PlayUntil (h, () => h.Logged ("Objective "), false);
				Assert.False (p.playerBatNotOut);
				Assert.Equal ("W", LastBall (h).Groups [4].Value);
				Assert.Equal (new[] { "Score 30 runs: missed", "Hit a six: done" }, new[] { runs.text, six.text });
			}
		}

		[Fact]
		public void TheBattingMinigameOutcomeReplacesTheSimulatedBall ()
		{
			using (Harness h = League (0, true, 3)) {
				// Without a touch every ball he faces is played and missed, whatever the simulation had.
				PlayUntil (h, () => {
					Line l = LastBall (h);
					return l != null && How (l).StartsWith ("batting minigame") && !How (l).EndsWith (" 0");
				}, false);
				List<Line> balls = Balls (h);
				Line last = balls [balls.Count - 1];
				Assert.Equal ("0", last.Groups [4].Value);
				Assert.Equal (balls.Count > 1 ? N (balls [balls.Count - 2], 8) : 0, N (last, 8));
				Assert.Equal (0, DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBatRun);
			}
		}

		[Fact]
		public void SimulatedInningsEndAtTenWicketsTheLastBallOrTheTargetAndStrikeFollowsTheRuns ()
		{
			// The player sits out; the home side is far stronger.
			using (Harness h = League (0, false)) {
				global::Match m = DataManager.instance.matchManger.playerMatch;
				Country country = DataManager.instance.countryManager.getCountry (0);
				country.getTeam (m.homeTeamId).rating = 100;
				country.getTeam (m.awayTeamId).rating = 0;
				Assert.Empty (MGObjectives.Instance.dictObjectives);
				MGObjectives.Instance.recordUserBatScore ();
				PlayUntil (h, () => h.game.sceneName == "MatchResult", false);

				// A wicket brings the next man in at the striker's end; odd runs and the over's end swap ends.
				List<int[]> innings = new List<int[]> ();
				string side = null;
				int striker = 0, partner = 1, next = 2;
				foreach (Line l in Balls (h)) {
					if (l.Groups [3].Value != side) {
						side = l.Groups [3].Value;
						innings.Add (new int[3]);
						striker = 0; partner = 1; next = 2;
					}
					int[] i = innings [innings.Count - 1];
					Assert.Equal (striker, N (l, 6));
					if (l.Groups [4].Value == "W") {
						i [1]++;
						striker = next++;
					} else {
						i [0] += N (l, 4);
						if (N (l, 4) % 2 == 1) {
							int t = striker; striker = partner; partner = t;
						}
					}
					if (++i [2] % 6 == 0) {
						int t = striker; striker = partner; partner = t;
					}
				}

				// Runs, wickets, balls: ten wickets, the last ball or the target passed end an innings.
				Assert.Equal (2, innings.Count);
				Assert.True (innings [0] [1] == 10 || innings [0] [2] == 120);
				Assert.True (innings [1] [1] == 10 || innings [1] [2] == 120 || innings [1] [0] > innings [0] [0]);
				Assert.True (innings [1] [0] <= innings [0] [0] + 6);
				Assert.Contains (innings, i => i [1] == 10 && i [2] < 120);
			}
		}

		static string Texture (Harness h, string path)
		{
			return h.game.Find<Renderer> (path).material.textures ["_MainTex"].name;
		}

		[Fact]
		public void TheMatchPlaysItsCuesAndDressesTheSceneForEachSide ()
		{
			using (Harness h = League (0)) {
				string[] cues = { "IntroTeams", "CoinToss", "CoinToss2", "IntroAnnounce", "Transition0", "BallWhip", "RunBlop", "OutSound", "Transition1", "MinigameStart" };
				List<string> heard = new List<string> ();
				Transform coin = h.game.Find ("CanvasMatch/TopNarrative/Coin").transform;
				List<Quaternion> turns = new List<Quaternion> ();
				// Until the player's own side bats, in the second innings.
				PlayUntil (h, () => {
					foreach (string cue in cues) {
						if (h.game.Find<AudioSource> ("AudioManager/" + cue).isPlaying && !heard.Contains (cue))
							heard.Add (cue);
					}
					if (coin.gameObject.activeInHierarchy)
						turns.Add (coin.rotation);
					return heard.Contains ("MinigameStart");
				});
				Assert.Equal (new[] { "IntroTeams", "CoinToss", "CoinToss2", "IntroAnnounce", "Transition0", "BallWhip" }, heard.GetRange (0, 6));
				Assert.Equal (new[] { cues.Length - 2, cues.Length - 1 }, new[] { heard.IndexOf ("Transition1"), heard.Count - 1 });
				Assert.True (turns.Count > 10);
				Assert.NotEqual (turns [0], turns [turns.Count - 1]);
				Assert.False (coin.gameObject.activeSelf);
				// After the replays the minigame's ball has its own trail again, not the replay's trail and score.
				Assert.Equal (new[] { true, false, false }, new[] { h.game.Find ("Field/Ball/Trail").activeSelf, h.game.Find ("Field/Ball/TrailWagon").activeSelf, h.game.Find ("Field/Ball/CanvasWagon").activeSelf });

				global::Match m = DataManager.instance.matchManger.playerMatch;
				Country country = DataManager.instance.countryManager.getCountry (0);
				int mine = DataManager.instance.playerCareer.nationalTeamId;
				string other = "Jerseys/" + country.getTeam (m.homeTeamId == mine ? m.awayTeamId : m.homeTeamId).shortName;
				string ours = "Jerseys/" + country.getTeam (mine).shortName;
				Assert.Equal (new[] { ours, ours, other, other }, new[] { Texture (h, "Field/Batsman/Body"), Texture (h, "Field/Runner/Body"), Texture (h, "Field/Bowler/Body"), Texture (h, "Field/BowlerDelivery/Body") });

				Assert.StartsWith ("Ads/Ad", Texture (h, "Stadium/AdWall"));
				PlayUntil (h, () => Shown (h, "Field/Ball"));
				h.game.Frames (1);
				Assert.Equal (-0.016f, h.game.Find ("Field/Ball/Shadow").transform.position.y, 4);
				Transform plate = h.game.Find ("Field/Runner/JerseyPlate").transform;
				Vector3 toCamera = h.game.Find ("Wagon/Camera").transform.position - plate.position;
				Assert.True (Vector3.Distance (plate.forward, toCamera / Vector3.Distance (toCamera, Vector3.zero)) < 0.01f);
			}
		}
	}
}
