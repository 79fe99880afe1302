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
			return h;
		}

		static void Continue (Harness h)
		{
			h.game.Click ("CanvasCards/MatchPreUIPanel", "ContinueButtonAction");
		}

		static bool Shown (Harness h, string path)
		{
			return h.game.Find (path).activeInHierarchy;
		}

		// The player's answer to whatever waits for him: the tutorial's buttons; the batting placement tap
		// once the camera has turned half way, then the swipe through the contact ball; the throw when the
		// marker round the stumps is small; the catch when the meter's marker is green.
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
				if (Shown (h, "CameraBatting/MainCamera/PlacementCanvas/Ball3D")) {
					h.game.Frames (30);
					Vector3 c = contact.transform.position;
					h.game.Drag (c.x - 150, c.y, c.x + 150, c.y, 0.25f);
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

		// The latest ball of the log, found from its end.
		static Line LastBall (Harness h)
		{
			for (int i = h.game.log.Count - 1; i >= 0; i--) {
				Line m = BallLine.Match (h.game.log [i]);
				if (m.Success)
					return m;
			}
			return null;
		}

		static bool SimulatedOtherwise (Line l)
		{
			return l != null && l.Groups [7].Value.StartsWith ("batting minigame") && !l.Groups [7].Value.EndsWith (" 0");
		}

		static int N (Line l, int group)
		{
			return int.Parse (l.Groups [group].Value);
		}

		[Fact]
		public void PlayedMatchReachesTheResultWithConsistentTotals ()
		{
			// An all-rounder's match, in which he comes in to bat late and bowls his side out.
			using (Harness h = League (2, true, 3)) {
				Continue (h);
				PlayUntil (h, () => h.game.sceneName == "MatchResult");
				h.game.Wait (4);
				DataManager d = DataManager.instance;
				global::Match m = d.matchManger.playerMatch;
				MatchSim.UserPlayInfo p = m.userPlayInfo;
				Country country = d.countryManager.getCountry (0);

				// Every ball adds its result to its side's score, and the last one is the side's total.
				Dictionary<string, int[]> sides = new Dictionary<string, int[]> ();
				int batBalls = 0, batRuns = 0, fours = 0, sixes = 0, bowlBalls = 0, bowlRuns = 0, bowlWickets = 0;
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
					} else if (l.Groups [7].Value.StartsWith ("bowling minigame")) {
						bowlBalls += l.Groups [5].Value == "" ? 1 : 0;
						bowlRuns += runs;
						bowlWickets += wicket ? 1 : 0;
					}
				}
				int[] home = sides [country.getTeam (m.homeTeamId).shortName];
				int[] away = sides [country.getTeam (m.awayTeamId).shortName];
				Assert.Equal (new float[] { home [0], home [1], home [2] }, new[] { m.homeRunsScored, m.HomeRunsWicketsFallen, m.homeOversPlayed });
				Assert.Equal (new float[] { away [0], away [1], away [2] }, new[] { m.awayRunsScored, m.awayWicketsFallen, m.awayOversPlayed });
				bool chaseWon = m.homeBatFirst ? away [0] > home [0] : home [0] > away [0];
				Assert.Equal (m.homeBatFirst != chaseWon, m.isHomeWinner);
				Assert.True (m.matchPlayed);

				Assert.True (batBalls > 0 && bowlBalls > 0);
				Assert.Equal (new[] { batBalls, batRuns, fours, sixes }, new[] { p.playerBatBall, p.playerBatRun, p.playerBat4, p.playerBat6 });
				Assert.Equal (new[] { bowlBalls, bowlRuns, bowlWickets }, new[] { p.playerBowlBall, p.playerBowlRun, p.playerBowlWicket });
				Assert.True (p.playerDidBat && p.playerDidBowl);
				Assert.Equal (p.isManOfTheMatch, m.playerManofTheMatch);

				// The result screen shows what was played, and the career has recorded it.
				Assert.Equal (home [1] == 10 ? "" + home [0] : home [0] + "/" + home [1], h.game.Find<Text> ("Canvas/result/homeTeamResult").text);
				Assert.Equal (p.playerBatRun + (p.playerBatNotOut ? "*" : "") + "(" + p.playerBatBall + ")", h.game.Find<Text> ("Canvas/playerReport/batHolder/BatVal").text);
				Assert.Equal (p.playerBowlWicket + "/" + p.playerBowlRun + "(" + p.playerBowlBall / 6 + "." + p.playerBowlBall % 6 + ")", h.game.Find<Text> ("Canvas/playerReport/bowlHolder/BowlVal").text);
				Assert.Equal (p.playerBatRun, d.playerCareer.playerBatStats.runs);
				Assert.Equal (p.playerBowlWicket, d.playerCareer.playerBowlStats.wickets);
				Assert.Equal (1, country.getTeam (d.playerCareer.nationalTeamId).matches);
			}
		}
		static IEnumerator Replay (Routine r, int run, bool wide, List<int> done)
		{
			yield return r.runFlow (RoutineWagon.Instance.flowWagon (r.SubRoutine, run, false, wide));
			done.Add (run);
		}

		// Replays one ball, hearing the run and out sounds, and returns the striker's end once it is over.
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

				// A single: the batsmen cross with the run's sound, then go back to their ends for the next ball.
				List<string> heard = new List<string> ();
				Assert.True (Replay (h, 1, false, heard));
				Assert.Equal (new[] { "RunBlop" }, heard);
				Assert.Equal (start, striker.position);
				Assert.Equal ("CRR 7.50", h.game.Find<Text> ("CanvasMatch/RunRates/Current").text);
				Assert.False (h.game.Find<Text> ("CanvasMatch/RunRates/Required").enabled);

				// A wide's run does not end the ball, so the batsmen stay where they ran to.
				Assert.False (Replay (h, 1, true, heard));
				Assert.True (striker.position.z > 9);

				// A wicket in the chase: the out sound, and the rate the chasing side needs, 11 off 108 balls.
				m.awayRunsScored = 20;
				m.awayOversPlayed = 12;
				h.game.Wait (1);
				heard.Clear ();
				Assert.True (Replay (h, -1, false, heard));
				Assert.Equal (new[] { "OutSound" }, heard);
				Assert.Equal ("CRR 10.00", h.game.Find<Text> ("CanvasMatch/RunRates/Current").text);
				Assert.Equal ("RRR 0.61", h.game.Find<Text> ("CanvasMatch/RunRates/Required").text);
			}
		}
		[Fact]
		public void BattingObjectivesAreCheckedAgainstThePlayersInningsOnceHeIsOut ()
		{
			using (Harness h = League (0, true, 3)) {
				// After 40 matches a played-and-missed ball can get him out.
				DataManager.instance.playerCareer.playerBatStats.matches = 40;
				Continue (h);
				h.game.Wait (5);
				Text runs = h.game.Find<Text> ("CanvasMatch/Objectives/Objective0");
				Text six = h.game.Find<Text> ("CanvasMatch/Objectives/Objective1");
				Assert.Equal (new[] { "Score 30 runs", "Hit a six" }, new[] { runs.text, six.text });

				// His first ball is lofted for six; then he stops playing shots, and a miss soon gets him out.
				MatchSim.UserPlayInfo p = DataManager.instance.matchManger.playerMatch.userPlayInfo;
				PlayUntil (h, () => p.playerBatBall == 1, true, 600);
				Assert.Equal (6, p.playerBatRun);
				Assert.Equal (new[] { "Score 30 runs", "Hit a six" }, new[] { runs.text, six.text });
				PlayUntil (h, () => h.Logged ("Objective "), false);
				// Checked on the ball he is out, against his six runs.
				Assert.False (p.playerBatNotOut);
				Assert.Equal ("W", LastBall (h).Groups [4].Value);
				Assert.Equal (6, p.playerBatRun);
				Assert.Equal (new[] { "Score 30 runs: missed", "Hit a six: done" }, new[] { runs.text, six.text });
			}
		}

		[Fact]
		public void TheBattingMinigameOutcomeReplacesTheSimulatedBall ()
		{
			using (Harness h = League (0, true, 3)) {
				Continue (h);
				// Without a touch every ball he faces is played and missed, whatever the simulation had.
				PlayUntil (h, () => SimulatedOtherwise (LastBall (h)), false);
				Line last = LastBall (h);
				List<Line> balls = Balls (h);
				Line before = balls.Count > 1 ? balls [balls.Count - 2] : null;
				Assert.Equal ("0", last.Groups [4].Value);
				Assert.Equal (before != null && before.Groups [3].Value == last.Groups [3].Value ? N (before, 8) : 0, N (last, 8));
				MatchSim.UserPlayInfo p = DataManager.instance.matchManger.playerMatch.userPlayInfo;
				Assert.Equal (0, p.playerBatRun);
				Assert.Equal (balls.FindAll (l => l.Groups [7].Value.StartsWith ("batting minigame")).Count, p.playerBatBall);
			}
		}

		[Fact]
		public void SimulatedInningsEndAtTenWicketsTheLastBallOrTheTargetAndStrikeFollowsTheRuns ()
		{
			using (Harness h = League (0, false)) {
				global::Match m = DataManager.instance.matchManger.playerMatch;
				Country country = DataManager.instance.countryManager.getCountry (0);
				country.getTeam (m.homeTeamId).rating = 100;
				country.getTeam (m.awayTeamId).rating = 0;
				Continue (h);
				PlayUntil (h, () => h.game.sceneName == "MatchResult", false);

				// The striker, his partner and the next man in, followed through the log: a wicket brings the
				// next man in at the striker's end, and odd runs and the over's end swap the ends.
				List<int[]> innings = new List<int[]> ();
				string side = null;
				int striker = 0, partner = 1, next = 2, runs = 0, wickets = 0, legal = 0;
				foreach (Line l in Balls (h)) {
					if (l.Groups [3].Value != side) {
						if (side != null)
							innings.Add (new[] { runs, wickets, legal });
						side = l.Groups [3].Value;
						striker = 0; partner = 1; next = 2; runs = 0; wickets = 0; legal = 0;
					}
					Assert.Equal (striker, N (l, 6));
					if (l.Groups [4].Value == "W") {
						wickets++;
						striker = next++;
					} else {
						runs += N (l, 4);
						if (N (l, 4) % 2 == 1) {
							int t = striker; striker = partner; partner = t;
						}
					}
					legal++;
					if (legal % 6 == 0) {
						int t = striker; striker = partner; partner = t;
					}
				}
				innings.Add (new[] { runs, wickets, legal });

				Assert.Equal (2, innings.Count);
				Assert.True (innings [0] [1] == 10 || innings [0] [2] == 120);
				Assert.True (innings [1] [1] == 10 || innings [1] [2] == 120 || innings [1] [0] > innings [0] [0]);
				Assert.True (innings [1] [0] <= innings [0] [0] + 6);
				// The weak side was all out before its last ball.
				Assert.Contains (innings, i => i [1] == 10 && i [2] < 120);
			}
		}
		static string Jersey (Harness h, string body)
		{
			return h.game.Find<Renderer> (body).material.textures ["_MainTex"].name;
		}

		[Fact]
		public void TheMatchPlaysItsCuesAndDressesTheSceneForEachSide ()
		{
			using (Harness h = League (0)) {
				string[] cues = { "IntroTeams", "CoinToss", "CoinToss2", "IntroAnnounce", "Transition0", "BallWhip", "RunBlop", "OutSound", "Transition1", "MinigameStart" };
				List<string> heard = new List<string> ();
				Transform coin = h.game.Find ("CanvasMatch/TopNarrative/Coin").transform;
				List<Quaternion> turns = new List<Quaternion> ();
				Continue (h);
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
				Assert.Equal (cues.Length, heard.Count);
				Assert.Equal ("Transition1", heard [heard.Count - 2]);
				// The coin spun while it was tossed.
				Assert.True (turns.Count > 10);
				Assert.NotEqual (turns [0], turns [turns.Count - 1]);
				Assert.False (coin.gameObject.activeSelf);

				// The batsmen wear the batting side's jersey and both bowlers the other side's.
				global::Match m = DataManager.instance.matchManger.playerMatch;
				Country country = DataManager.instance.countryManager.getCountry (0);
				int mine = DataManager.instance.playerCareer.nationalTeamId;
				string other = country.getTeam (m.homeTeamId == mine ? m.awayTeamId : m.homeTeamId).shortName;
				Assert.Equal ("Jerseys/" + country.getTeam (mine).shortName, Jersey (h, "Field/Batsman/Body"));
				Assert.Equal ("Jerseys/" + country.getTeam (mine).shortName, Jersey (h, "Field/Runner/Body"));
				Assert.Equal ("Jerseys/" + other, Jersey (h, "Field/Bowler/Body"));
				Assert.Equal ("Jerseys/" + other, Jersey (h, "Field/BowlerDelivery/Body"));

				// The wall shows one of the adverts, the ball's shadow stays on the ground, and the jersey
				// plates face the wagon camera.
				Assert.StartsWith ("Ads/Ad", Jersey (h, "Stadium/AdWall"));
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
