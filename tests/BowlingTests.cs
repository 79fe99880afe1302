using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BowlingTests
	{
		const HitMarkerCollision.MarkerType RED = HitMarkerCollision.MarkerType.RED;
		const HitMarkerCollision.MarkerType GREEN = HitMarkerCollision.MarkerType.GREEN;

		// The Match scene, outside the tutorial, with the player's bowling skills at skill, his forms at 100 and the
		// match he plays in.
		static RoutineHitMarker Bowling (Harness h, float skill)
		{
			h.game.Start ("Match");
			MatchSim.Instance.isTutorialOn = false;
			PlayerCareer player = DataManager.instance.playerCareer;
			Harness.Set (player, "accuracySkill", skill);
			Harness.Set (player, "swingSkill", skill);
			player.bowlingForm = 100;
			Match match = new Match (0, 1, 2);
			match.userPlayInfo = new MatchSim.UserPlayInfo { bowlingForm = 100 };
			DataManager.instance.matchManger.setPlayerMatch (match);
			h.game.Frames (1);
			return h.game.Find<RoutineHitMarker> ("CameraBowling");
		}

		// One ball, started as MatchSim starts a minigame. Once the bowler is in his stride and the markers are laid out,
		// the player holds on the marker pick chooses (the top of the screen, off every marker, for none), for a second
		// unless told otherwise, which brings the red ball to the centre of the green circle. hit runs once the batsman
		// has hit the ball; a slide moves the finger sideways while it holds. Runs until the camera turns back to its start.
		static void Ball (Harness h, RoutineHitMarker rhm, int autoSimScore, Func<GameObject[][], GameObject> pick, float hold = 1, Action hit = null, float slide = 0)
		{
			GameObject canvas = h.game.Find ("CanvasMinigame");
			canvas.SetActive (true);
			Routine routine = new Routine (MatchSim.Instance);
			routine.Flow = rhm.Flow (routine, autoSimScore, canvas);
			routine.startRoutine ();
			for (int f = 0; !h.game.Find ("BowlArea").activeSelf; f++) {
				Assert.True (f < 600);
				h.game.Frames (1);
			}
			GameObject marker = pick (BowlMarker.Instance.markers);
			Vector3 p = marker == null ? new Vector3 (640, 700, 0) : h.game.Find<Camera> ("CameraBowling").WorldToScreenPoint (marker.transform.position);
			if (slide == 0)
				h.game.Hold (p.x, p.y, hold);
			else
				h.game.Drag (p.x, p.y, p.x + slide, p.y, hold);
			for (int f = 0; !rhm.animCamera.GetCurrentAnimatorStateInfo (0).IsName ("Start"); f++) {
				Assert.True (f < 60 * 60);
				h.game.Frames (1);
				if (hit != null && global::Ball.Instance.isBallHitStarted) {
					hit ();
					hit = null;
				}
			}
		}

		// A marker of the colour, in the first of the clusters that has one whose lower neighbour is the same: over its
		// four seconds of flight the ball comes down about 0.12 m below where it was aimed.
		static GameObject Marker (GameObject[][] markers, HitMarkerCollision.MarkerType type, params string[] clusters)
		{
			foreach (string cluster in clusters) {
				for (int r = 1; r < markers.Length; r++) {
					for (int c = 0; c < markers [r].Length; c++) {
						HitMarkerCollision m = markers [r] [c].GetComponent<HitMarkerCollision> ();
						HitMarkerCollision below = markers [r - 1] [c].GetComponent<HitMarkerCollision> ();
						if (m.markerCluster.name == cluster && m.markerType == type && below.markerCluster == m.markerCluster && below.markerType == type)
							return markers [r] [c];
					}
				}
			}
			Assert.Fail ("no " + type + " pair");
			return null;
		}

		[Fact]
		public void WhereTheBallMeetsTheBatsmanDecidesTheBall ()
		{
			using (Harness h = new Harness ()) {
				RoutineHitMarker rhm = Bowling (h, 100);

				// A green marker on the stumps, held well by a skilled bowler: the batsman misses and is bowled.
				Ball (h, rhm, -1, m => Marker (m, GREEN, "Stumps"));
				Assert.Equal (GREEN, HitMarkerCollision.hitWithMarker);
				Assert.Equal (-1, rhm.runLastBall);
				Assert.True (CollisionStump.collidedStumps);
				Assert.True (h.Logged ("State=Bold Out!"));

				// A red marker on a short length: the batsman pulls it along the ground through the gap for four. With every
				// fielder out of the way it runs on along the ground over the rope.
				List<GameObject> away = new List<GameObject> ();
				Ball (h, rhm, 6, m => Marker (m, RED, "Short"), 1, () => {
					foreach (Fielder f in UnityEngine.Object.FindObjectsOfType<Fielder> ()) {
						away.Add (f.gameObject);
						f.gameObject.SetActive (false);
					}
				});
				Assert.True (h.Logged ("aiShot=ground for4"));
				Assert.Equal (4, rhm.runLastBall);
				Assert.Equal ("FOUR", rhm.textRun.text);
				Assert.InRange (global::Ball.Instance.transform.position.y, 0, 0.1f);
				away.ForEach (go => go.SetActive (true));

				// A short hold on a green marker off the stumps: the batsman only blocks it. It comes to rest on the field,
				// where a fielder gets to it.
				Ball (h, rhm, 0, m => Marker (m, GREEN, "OffSide", "LegSide", "Short"), 0.2f);
				Assert.True (h.Logged ("aiShot=block forOut"));
				Assert.True (Fielder.FielderCollided);
				Assert.False (Fielder.caughtBall);
				Assert.InRange (rhm.runLastBall, 0, 2);
				Assert.InRange (global::Ball.Instance.transform.position.y, 0, 0.1f);

				// A tap off every marker: a no ball, worth one run more than what the batsman made of it.
				Ball (h, rhm, 0, m => null);
				Assert.True (rhm.noBall);
				Assert.True (MatchSim.Instance.noBall);
				string state = h.game.log.FindLast (l => l.Contains ("BOWLING_BALL_SCORE")).Split ('=') [1];
				Dictionary<string, int> runs = new Dictionary<string, int> {
					{ "Bold Out!", -1 }, { "Catch Out!", -1 }, { "No Runs", 0 }, { "Single", 1 }, { "Two Runs", 2 }, { "FOUR", 4 }, { "SIX", 6 }
				};
				Assert.Equal ("NoBall - " + state, rhm.textRun.text);
				Assert.Equal (runs [state] + 1, rhm.runLastBall);

				// Beyond the off side's wide line: the batsman leaves it, a wide.
				Ball (h, rhm, 2, m => m [2] [0]);
				Assert.True (rhm.wideBall);
				Assert.Equal (1, rhm.runLastBall);
				Assert.Equal ("Wide", rhm.textRun.text);

				// Swing Boost: a slide of a fortieth of the screen swings the ball 3, twice what it gives without the card.
				new CardEffect (Cards.MatchCards.NONE, Cards.ActiveCards.SWING_BOOST_BOWLING);
				Ball (h, rhm, 2, m => m [2] [0], 1, null, 32);
				new CardEffect (Cards.MatchCards.NONE, Cards.ActiveCards.NONE);
				Assert.Equal (3, rhm.uiHitMarker.totalRotation, 3);
				// The ball is sent with that swing, which turns the pitch's friction to the side it swings to.
				global::Ball.Instance.setSwing (rhm.uiHitMarker.totalRotation);
				Assert.Equal (-1, global::Ball.Instance.pitchPhysicsMaterial.frictionDirection2.x);
			}
		}

		static BowlMarker.ScoreToRGY Share (int score, int r, int g)
		{
			return new BowlMarker.ScoreToRGY { autoSimScores = new[] { score }, rMin = r, rMax = r, gMin = g, gMax = g };
		}

		static int[] Count (int autoSimScore)
		{
			BowlMarker.Instance.prepareMarkers (autoSimScore, 60);
			int[] count = new int[3];
			foreach (GameObject[] row in BowlMarker.Instance.markers) {
				foreach (GameObject m in row)
					count [(int)m.GetComponent<HitMarkerCollision> ().markerType]++;
			}
			return count;
		}

		[Fact]
		public void EachPercentOfTheShareIsTwoMarkersAndThreeAndFivePlayAsTwoAndFour ()
		{
			using (Harness h = new Harness ()) {
				// Skills of 60, forms of 100 and an accuracy of 60 give a ratio of 60, where neither share is scaled.
				Bowling (h, 60);
				BowlMarker.Instance.scoreToRGY = new[] { Share (2, 20, 30), Share (3, 45, 45), Share (4, 10, 10), Share (5, 45, 45) };
				Assert.Equal (new[] { 40, 60, 108 }, Count (3));
				Assert.Equal (Count (4), Count (5));
			}
		}

		[Theory]
		[InlineData (true, true, false, false, 1, "Wide")]
		[InlineData (true, false, false, false, -1, "Bold Out!")]
		[InlineData (false, false, true, false, -1, "Catch Out!")]
		[InlineData (false, false, true, true, 2, "NoBall - Single")]
		public void ABallIsScoredWideBowledCaughtOrNoBall (bool missed, bool wide, bool caught, bool noBall, int run, string text)
		{
			using (Harness h = new Harness ()) {
				RoutineHitMarker rhm = Bowling (h, 50);
				Harness.Set (rhm, "missed", missed);
				rhm.wideBall = wide;
				rhm.noBall = noBall;
				CollisionStump.collidedStumps = false;
				Fielder.FielderCollided = caught;
				Fielder.caughtBall = caught;
				Batsman.rbwScore = 1;
				rhm.declareRun ();
				Assert.Equal (run, rhm.runLastBall);
				Assert.Equal (text, rhm.textRun.text);
			}
		}
	}
}
