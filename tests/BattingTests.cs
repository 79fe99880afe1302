using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BattingTests
	{
		// The Match scene with a league match under way outside the tutorial, no card in use, and the minigame canvas
		// shown, as MatchSim leaves them before a batting ball.
		static RoutinePlacement StartBatting (Harness h)
		{
			h.game.Start ("Match");
			h.game.Frames (1);
			MatchSim sim = h.game.Find<MatchSim> ("Matchsim");
			sim.isTutorialOn = false;
			sim.isBattingGod = false;
			DataManager.instance.calender.setPlayersWeeklyMatches ();
			sim.userPlayInfo = new MatchSim.UserPlayInfo { battingForm = 50 };
			DataManager.instance.matchManger.playerMatch.userPlayInfo = sim.userPlayInfo;
			new CardEffect (Cards.MatchCards.NONE, Cards.ActiveCards.NONE);
			return h.game.Find<RoutinePlacement> ("Batting");
		}

		static IEnumerator Then (Routine r, IEnumerator flow, List<string> steps, string step)
		{
			yield return r.runFlow (flow);
			steps.Add (step);
		}

		static void WaitUntil (Harness h, Func<bool> condition, float seconds)
		{
			for (int i = 0; i < seconds * 10 && !condition (); i++)
				h.game.Frames (6);
			Assert.True (condition ());
		}

		// One ball whose simulated result is autoSimScore, with the minigame canvas shown as MatchSim shows it: the shot
		// placed at height tapY on the screen as the camera turns towards where that result goes, then a quick swipe
		// along the point of contact's height, off it by off. The contact ball flies in from up the pitch, down the
		// screen to that point at 30% of its height, gathering pace. The swipe starts when, at the pace it has, the ball
		// is six frames from that point, or, if early, as soon as it shows. (Before its clip moves it, the circle is at
		// 0, then for a frame at the horizon.) Runs until the flow ends; seen gathers the illustration's texts, and rope
		// and cue tell whether the boundary and an illustration's start sounded. A swipe given takes the quick one's place.
		static void Bat (Harness h, RoutinePlacement rp, int autoSimScore, float tapY, float off, bool early, List<string> seen, out bool rope, out bool cue, Action swipe = null)
		{
			h.game.Find ("CanvasMinigame").SetActive (true);
			Routine r = new Routine (h.game.Find<MatchSim> ("Matchsim"));
			List<string> steps = new List<string> ();
			r.Flow = Then (r, rp.Flow (r.SubRoutine, autoSimScore, h.game.Find ("CanvasMinigame")), steps, "ball over");
			r.startRoutine ();

			CameraAnimationManual turn = h.game.Find<CameraAnimationManual> ("CameraBatting");
			GameObject placement = h.game.Find ("CanvasMinigame/Batting/Placement");
			WaitUntil (h, () => placement.activeInHierarchy && turn.getRotationProgress () > 0.9f, 20);
			h.game.Tap (640, tapY);

			GameObject ball3D = h.game.Find ("CameraBatting/MainCamera/PlacementCanvas/Ball3D");
			Transform circle = h.game.Find ("CanvasMinigame/Batting/Contact").transform;
			WaitUntil (h, () => ball3D.activeInHierarchy && circle.position.y > 0 && circle.position.y < 300, 3);
			for (float y = circle.position.y; !early && circle.position.y - 216 > 6 * (y - circle.position.y); ) {
				y = circle.position.y;
				h.game.Frames (1);
			}
			if (swipe == null)
				h.game.Drag (490, 216 + off, 790, 216 + off, 0.1f);
			else
				swipe ();

			AudioSource boundary = h.game.Find<AudioSource> ("AudioManager/Boundary");
			AudioSource[] cues = { h.game.Find<AudioSource> ("AudioManager/IllustrationStart0"), h.game.Find<AudioSource> ("AudioManager/IllustrationStart1") };
			bool heard = false, started = false;
			WaitUntil (h, () => {
				seen.AddRange (h.game.Show ("Illustration/RenderCamera/TextHolder"));
				heard |= boundary.isPlaying;
				started |= cues [0].isPlaying || cues [1].isPlaying;
				return steps.Count > 0;
			}, 30);
			rope = heard;
			cue = started;
		}

		[Fact]
		public void ABallTappedHighAndSweptThroughItsCentreGoesForABoundaryWithItsIllustrationAndSounds ()
		{
			using (Harness h = new Harness ()) {
				System.IO.File.WriteAllText (System.IO.Path.Combine (h.folder, "PlayerPrefs.txt"), "soundState=On\n");
				UnityEngine.Random.generator = new System.Random (3);
				RoutinePlacement rp = StartBatting (h);
				List<string> shown = new List<string> ();
				bool rope, cue;
				Bat (h, rp, 6, 600, 0, false, shown, out rope, out cue);
				Assert.True (rp.runLastBall == 6 || rp.runLastBall == 4, "runLastBall " + rp.runLastBall);
				Assert.Equal (rp.runLastBall, rp.totalRun);
				Assert.Equal (0, rp.totalWicket);
				Assert.Contains ("Illustration/RenderCamera/TextHolder/" + (rp.runLastBall == 6 ? "SixText: \"SIX!\"" : "FourText: \"FOUR!\""), shown);
				Assert.True (rope);
				Assert.True (cue);
				Assert.False (h.game.Find ("CanvasMinigame").activeSelf);
				Assert.Equal (1, Time.timeScale);

				// Tapped low and swept near the edge of the ball, which the camera has turned towards a fielder: a weak shot
				// along the ground, which he stops inside the rope.
				Bat (h, rp, 0, 300, 12, false, shown, out rope, out cue);
				Assert.True (Fielder.FielderCollided);
				Assert.False (Fielder.caughtBall);
				Assert.False (rope);
				Assert.InRange (rp.runLastBall, 0, 2);
				Assert.Equal (rp.runLastBall, rp.totalRun);
				Assert.InRange (Ball.Instance.transform.position.y, 0, 0.1f);

				// A long swipe whose last stretch, from its last held point to where it lets go, crosses the ball.
				Bat (h, rp, 6, 600, 0, false, shown, out rope, out cue, () => h.game.Drag (40, 216, 840, 216, 2 / 60f));
				Assert.False (rp.missed);

				// A tap below the ball, then a swipe far above it: no contact.
				Bat (h, rp, 6, 600, 0, false, shown, out rope, out cue, () => {
					h.game.Tap (630, 60);
					h.game.Drag (630, 600, 930, 600, 0.1f);
				});
				Assert.True (rp.missed);

				// Swept as soon as the ball shows, while it is still far up the pitch: played and missed.
				Bat (h, rp, 6, 600, 0, true, shown, out rope, out cue);
				Assert.True (rp.missed);
				Assert.Equal (0, rp.uiContact.accuracy);
				Assert.Equal (0, rp.runLastBall);
			}
		}

		[Fact]
		public void DeclareRunTakesAMissThenTheStumpsThenAFielderThenSixOrFour ()
		{
			using (Harness h = new Harness ()) {
				RoutinePlacement rp = StartBatting (h);
				DataManager.instance.playerCareer.playerBatStats.matches = 0;
				rp.missed = true;
				CollisionStump.collidedStumps = true;
				Fielder.FielderCollided = true;
				Fielder.caughtBall = true;
				Ball.Instance.isOnAir = true;
				Batsman.rbwScore = 2;

				// Under five matches a played-and-missed ball is never out.
				rp.declareRun ();
				Assert.Equal (0, rp.runLastBall);
				Assert.Equal ("Played & Missed", rp.textRun.text);
				rp.missed = false;
				rp.declareRun ();
				Assert.Equal (-1, rp.runLastBall);
				Assert.Equal ("Bold Out!", rp.textRun.text);
				CollisionStump.collidedStumps = false;
				rp.declareRun ();
				Assert.Equal ("Catch Out!", rp.textRun.text);
				Fielder.caughtBall = false;
				rp.declareRun ();
				Assert.Equal (2, rp.runLastBall);
				Assert.Equal ("Two Runs", rp.textRun.text);
				Fielder.FielderCollided = false;
				rp.declareRun ();
				Assert.Equal (6, rp.runLastBall);
				Ball.Instance.isOnAir = false;
				rp.declareRun ();
				Assert.Equal (4, rp.runLastBall);
				Assert.Equal ("FOUR", rp.textRun.text);
				Assert.Equal (2, rp.totalWicket);
				Assert.Equal (12, rp.totalRun);

				// From 45 matches on, 35 misses in a hundred are out.
				DataManager.instance.playerCareer.playerBatStats.matches = 45;
				rp.missed = true;
				int outs = 0;
				for (int i = 0; i < 400; i++) {
					rp.declareRun ();
					if (rp.runLastBall == -1)
						outs++;
				}
				Assert.InRange (outs, 100, 180);
			}
		}

		[Fact]
		public void ContactAccuracyIsFullInsideThePerfectShareAndFallsToNothingAtTheRim ()
		{
			using (Harness h = new Harness ()) {
				StartBatting (h);
				ContactListener contact = h.game.Find<ContactListener> ("CanvasMinigame/Batting/Contact");
				MethodInfo perf = typeof(ContactListener).GetMethod ("calculatePerformance", BindingFlags.NonPublic | BindingFlags.Instance);
				Func<float, float> accuracy = d => (float)perf.Invoke (contact, new object[] { d });
				float radius = contact.GetComponent<CircleCollider2D> ().radius;

				// Contact skill 50 with both forms at 100 makes the perfect share 0.06 of the radius.
				DataManager.instance.playerCareer.battingForm = 100;
				DataManager.instance.matchManger.playerMatch.userPlayInfo.battingForm = 100;
				Assert.Equal (50, DataManager.instance.playerCareer.getContactSkill ());
				Assert.Equal (100, accuracy (0));
				Assert.Equal (100, accuracy (radius * 0.06f));
				Assert.Equal (50, accuracy (radius * 0.53f), 3);
				Assert.Equal (0, accuracy (radius));
				Assert.Equal (0, accuracy (radius * 1.5f));

				new CardEffect (Cards.MatchCards.NONE, Cards.ActiveCards.CONTACT_BOOST_BATTING);
				Assert.Equal (100, accuracy (radius));
				new CardEffect (Cards.MatchCards.NONE, Cards.ActiveCards.NONE);
			}
		}

		static IEnumerator TriggerAtOnce (RoutineEvent e)
		{
			e.trigger ();
			yield return new WaitForSeconds (100);
		}

		static IEnumerator TriggerAfter (RoutineEvent e, float seconds)
		{
			yield return new WaitForSeconds (seconds);
			e.trigger ();
		}

		static IEnumerator TwoWaits (Routine r, RoutineEvent e, List<string> steps)
		{
			yield return r.runTask (TriggerAtOnce (e), e);
			steps.Add ("first");
			yield return r.runTask (TriggerAfter (e, 1), e);
			steps.Add ("second");
		}

		[Fact]
		public void RoutineWaitsForItsEventEvenWhenTheTaskTriggersBeforeItsFirstYield ()
		{
			using (Harness h = new Harness ()) {
				h.game.Start ("Match");
				h.game.Frames (1);
				Routine r = new Routine (h.game.Find<MatchSim> ("Matchsim"));
				RoutineEvent e = new RoutineEvent ();
				List<string> steps = new List<string> ();
				r.Flow = TwoWaits (r, e, steps);
				r.startRoutine ();
				// The first task fired its event before yielding, so the flow went on at once; the second
				// wait is not ended by that earlier trigger.
				h.game.Wait (0.5f);
				Assert.Equal (new[] { "first" }, steps);
				h.game.Wait (0.6f);
				Assert.Equal (new[] { "first", "second" }, steps);
			}
		}
	}
}
