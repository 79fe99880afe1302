/*
 * Checks the fielding minigames (the run-out throw and the catch) by driving them on the host a
 * frame at a time and reading the game's log, audio sources and objects. StartMatch sets up a
 * Match scene for each test. Start launches a flow from a fresh Routine bound to MatchSim.
 * WaitForEnd then runs frames until the log gains one more end line for that flow, collecting what
 * the illustration showed and whether the boo sound played. Several tests run the same flow more
 * than once on one harness, so every wait counts end lines against a snapshot taken before it. Two
 * tests call private members through reflection to test the run-out threshold alone.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class FieldingTests
	{
		// The Match scene outside the tutorial, with sound on and the minigame canvas shown, as MatchSim leaves them.
		static Harness StartMatch ()
		{
			Harness h = new Harness ();
			// The prefs file goes into the harness's own save folder before the scene starts, so
			// the game starts with sound on; the booed checks below read whether the boo
			// AudioSource is playing.
			System.IO.File.WriteAllText (System.IO.Path.Combine (h.folder, "PlayerPrefs.txt"), "soundState=On\n");
			h.game.Start ("Match");
			// One frame runs before MatchSim is looked up and its tutorial flag is cleared.
			h.game.Frames (1);
			h.game.Find<MatchSim> ("Matchsim").isTutorialOn = false;
			return h;
		}

		/// <summary>
		/// The flow builder receives both the routine and the canvas, so a flow can drive a routine
		/// it did not create. The canvas is switched on here because WaitForEnd later asserts that
		/// the flow switched it off.
		/// </summary>
		static Routine Start (Harness h, Func<Routine, GameObject, System.Collections.IEnumerator> flow)
		{
			GameObject canvas = h.game.Find ("CanvasMinigame");
			canvas.SetActive (true);
			Routine routine = new Routine (h.game.Find<MatchSim> ("Matchsim"));
			routine.Flow = flow (routine, canvas);
			routine.startRoutine ();
			return routine;
		}

		/// <summary>
		/// The frame budget assumes 60 frames a second, so 5 seconds allows at most 300 frames. The
		/// condition is evaluated once more for the assert, so a condition with side effects, like
		/// the one in WaitForEnd, runs one extra time.
		/// </summary>
		static void WaitUntil (Harness h, Func<bool> condition, float seconds)
		{
			for (int i = 0; i < seconds * 60 && !condition (); i++)
				h.game.Frames (1);
			Assert.True (condition ());
		}

		static int Ended (Harness h, string flow)
		{
			// The lines are counted, not just checked for, because the same flow can end more than
			// once in one test; callers compare the count against an earlier one.
			return h.game.log.FindAll (line => line == "Analytics: end " + flow).Count;
		}

		// Runs until the flow has ended, and returns the illustration's lines and whether the crowd booed.
		static List<string> WaitForEnd (Harness h, string flow, out bool booed)
		{
			// The snapshot is taken before the wait so that ends left from earlier runs of the
			// flow do not finish it at once.
			int ended = Ended (h, flow);
			List<string> shown = new List<string> ();
			AudioSource boo = h.game.Find<AudioSource> ("AudioManager/Booo");
			bool heard = false;
			// Each frame adds the illustration's lines to the list and ORs in the boo, so a sound
			// or a line that lasts a single frame is still caught. The budget is 30 seconds, or
			// 1800 frames.
			WaitUntil (h, () => {
				shown.AddRange (h.game.Show ("Illustration/RenderCamera"));
				heard |= boo.isPlaying;
				return Ended (h, flow) > ended;
			}, 30);
			booed = heard;
			// Every fielding flow must hide the minigame canvas that Start switched on.
			Assert.False (h.game.Find ("CanvasMinigame").activeSelf);
			return shown;
		}

		[Fact]
		public void AThrowTappedWhenTheMarkerIsSmallestRunsOutAndOneNotTappedBeforeTheRunnerIsHomeIsSafe ()
		{
			using (Harness h = StartMatch ()) {
				RoutineFieldingThrow rt = h.game.Find<RoutineFieldingThrow> ("RunOut");
				Transform marker = h.game.Find ("RunOut/MarkerParent/ThrowMarker").transform;
				bool booed;
				Start (h, rt.Flow);
				// The fielder gathers the ball, and the marker round the stumps shrinks as it turns.
				WaitUntil (h, () => marker.gameObject.activeInHierarchy && marker.localScale.x < 0.15f, 5);
				// This must already hold once the marker is small, before any tap.
				Assert.True (Fielder.FielderCollided);
				h.game.Tap (640, 360);
				List<string> shown = WaitForEnd (h, "RUNOUT", out booed);
				Assert.Equal (1, rt.totalWicket);
				// A wicket from the tap also breaks the stumps.
				Assert.True (CollisionStump.collidedStumps);
				Assert.Contains ("Illustration/RenderCamera/Character/CharRunOut: image -", shown);
				Assert.Contains ("Illustration/RenderCamera/TextHolder/OutText: \"OUT!\"", shown);
				Assert.False (booed);

				// The second run has no tap, so the runner gets home and the throw is scored with
				// an accuracy of 0.
				Start (h, rt.Flow);
				shown = WaitForEnd (h, "RUNOUT", out booed);
				// This reads 0 after a run that came first with 1, so the count is kept per run
				// and not across runs.
				Assert.Equal (0, rt.totalWicket);
				Assert.Equal (0, h.game.Find<UIFieldingThrow> ("RunOut").accuracy);
				Assert.Contains ("Illustration/RenderCamera/TextHolder/SafeText: \"SAFE!\"", shown);
				Assert.True (booed);
			}
		}

		// Taps the catch meter when tap says so, and returns the illustration's lines.
		static List<string> Catch (Harness h, RoutineFieldingLongCatch.CatchingGameMode mode, Func<Color, bool> tap, out bool booed)
		{
			RoutineFieldingLongCatch rc = h.game.Find<RoutineFieldingLongCatch> ("Catch");
			// The lambda passes the chosen mode along with the routine and the canvas that Start
			// provides.
			Start (h, (r, canvas) => rc.Flow (r, mode, canvas));
			// Play pauses for "Catch it!" while the camera swings round, then resumes.
			WaitUntil (h, () => Time.timeScale == 0, 3);
			Assert.Equal ("Catch it!", h.game.Find<Text> ("CanvasMinigame/Catch/TextRun").text);
			Assert.True (h.game.Find ("CanvasMinigame/Catch/CatchIt").activeInHierarchy);
			WaitUntil (h, () => Time.timeScale == 1, 3);
			Image marker = h.game.Find<Image> ("CanvasMinigame/Catch/CircularMeter/Marker");
			// A null tap means no tap at all, so the meter runs out and the flow ends by itself.
			if (tap != null) {
				WaitUntil (h, () => marker.gameObject.activeInHierarchy && tap (marker.color), 3);
				h.game.Tap (640, 360);
			}
			return WaitForEnd (h, "CATCH", out booed);
		}

		static bool Green (Color c)
		{
			// The colour components are compared exactly, so this matches only a marker colour set
			// to exactly 0 red and full green.
			return c.r == 0 && c.g == 1;
		}

		[Fact]
		public void ACatchTappedInTheGreenIsOutAndAMissedOneIsNotForAFielderAndForTheBowler ()
		{
			using (Harness h = StartMatch ()) {
				RoutineFieldingLongCatch rc = h.game.Find<RoutineFieldingLongCatch> ("Catch");
				bool booed;
				// Both modes share one harness, so the six catch runs happen one after another in
				// the same scene. The end-line snapshot in WaitForEnd keeps each run separate.
				foreach (RoutineFieldingLongCatch.CatchingGameMode mode in new[] { RoutineFieldingLongCatch.CatchingGameMode.FIELDER, RoutineFieldingLongCatch.CatchingGameMode.BOWLER }) {
					List<string> shown = Catch (h, mode, Green, out booed);
					Assert.True (rc.caughtOut);
					Assert.Contains ("Illustration/RenderCamera/Character/CharCatch: image -", shown);
					Assert.Contains ("Illustration/RenderCamera/TextHolder/OutText: \"OUT!\"", shown);
					Assert.False (booed);

					// Too early, in the red, and not at all.
					foreach (Func<Color, bool> tap in new Func<Color, bool>[] { c => c.r == 1 && c.g == 0, null }) {
						shown = Catch (h, mode, tap, out booed);
						Assert.False (rc.caughtOut);
						Assert.Contains ("Illustration/RenderCamera/Character/CharCatchMiss: image -", shown);
						Assert.Contains ("Illustration/RenderCamera/TextHolder/MissText: \"MISSED!\"", shown);
						Assert.True (booed);
					}
				}
				// After six runs that each paused and resumed play, time runs at normal speed
				// again.
				Assert.Equal (1, Time.timeScale);
			}
		}

		[Fact]
		public void TheRunOutFlagComesFromAccuracyAloneAgainstAThresholdSetByThrowSkill ()
		{
			using (Harness h = StartMatch ()) {
				RoutineFieldingThrow rt = h.game.Find<RoutineFieldingThrow> ("RunOut");
				// The method name is spelled as the class declares it. Reflection finds private
				// members only by their exact name.
				MethodInfo apply = typeof(RoutineFieldingThrow).GetMethod ("applyAccurary", BindingFlags.Instance | BindingFlags.NonPublic);
				FieldInfo best = typeof(RoutineFieldingThrow).GetField ("performedBest", BindingFlags.Instance | BindingFlags.NonPublic);
				Func<float, float, bool> flagged = (skill, accuracy) => {
					DataManager.instance.playerCareer.throwSkill = skill;
					// The flag is cleared before each call, so the result reflects that call
					// alone.
					best.SetValue (rt, false);
					object[] args = { Vector3.zero, accuracy };
					apply.Invoke (rt, args);
					// The aim still strays off the middle stump when the flag is set.
					Vector3 p = (Vector3)args [0];
					Assert.True (p.x > 0 && p.x == p.z);
					return (bool)best.GetValue (rt);
				};
				// The threshold is 0.85 of (1 - m), with m from 0.1 at skill 0 to 0.3 at skill 100.
				Assert.False (flagged (50, 0.67f));
				Assert.True (flagged (50, 0.69f));
				Assert.False (flagged (0, 0.76f));
				Assert.True (flagged (0, 0.77f));
				Assert.False (flagged (100, 0.59f));
				Assert.True (flagged (100, 0.6f));

				// The flag alone takes the wicket when the ball has touched no stump, and breaks them.
				rt.testFielder = h.game.Find<Fielder> ("Field/Fielders/Point");
				CollisionStump.collidedStumps = false;
				rt.totalWicket = 0;
				rt.declareRun ();
				Assert.Equal (1, rt.totalWicket);
				Assert.True (CollisionStump.collidedStumps);
			}
		}

		// Every roll of 0 to 99 comes out as roll; other ranges are left to chance.
		class FixedRoll : System.Random
		{
			readonly int roll;

			public FixedRoll (int roll)
			{
				this.roll = roll;
			}

			public override int Next (int minValue, int maxValue)
			{
				// Only the exact range 0 to 100 is fixed. Every other call still draws at random,
				// so unrelated rolls made during the flow keep working.
				return minValue == 0 && maxValue == 100 ? roll : base.Next (minValue, maxValue);
			}
		}

		[Fact]
		public void AnAverageCatchIsOutAtHalfTheRollsFallingByOnePerMatchToAThird ()
		{
			using (Harness h = StartMatch ()) {
				RoutineFieldingLongCatch rc = h.game.Find<RoutineFieldingLongCatch> ("Catch");
				bool booed;
				// Each case is a roll, a match count and whether the catch is out. The cases fit
				// "out when the roll is below 50 minus matches, but never below 33". For example,
				// 16 matches gives 34, so roll 33 is out; 17 matches gives 33, so it is not; 40
				// matches stays at 33, so roll 32 is out.
				int[,] cases = { { 49, 0, 1 }, { 49, 1, 0 }, { 33, 16, 1 }, { 33, 17, 0 }, { 32, 40, 1 } };
				for (int i = 0; i < cases.GetLength (0); i++) {
					// The generator is swapped before each catch, so the flow's 0 to 99 roll is
					// the case's value.
					UnityEngine.Random.generator = new FixedRoll (cases [i, 0]);
					DataManager.instance.playerCareer.playerBatStats.matches = cases [i, 1];
					// The tap waits for a full-red, nearly full-green colour. The assertion below
					// needs that colour to be graded AVERAGE, so that only the roll decides the
					// result.
					Catch (h, RoutineFieldingLongCatch.CatchingGameMode.BOWLER, c => c.r == 1 && c.g > 0.9f, out booed);
					Assert.Equal (CircularOneTimeMeter.CatchPerformance.AVERAGE, h.game.Find<UIFieldingLongCatch> ("Catch").performance);
					Assert.True (rc.caughtOut == (cases [i, 2] == 1), "roll " + cases [i, 0] + " at " + cases [i, 1] + " matches");
				}
				// A fresh unseeded generator replaces the fixed one, so later tests on the host
				// get random rolls again.
				UnityEngine.Random.generator = new System.Random ();
			}
		}

		[Fact]
		public void TheThrowMarkerBouncesBetweenZeroAndAHundredUntilATapHoldsIt ()
		{
			using (Harness h = StartMatch ()) {
				UIFieldingThrow ut = h.game.Find<UIFieldingThrow> ("RunOut");
				Transform marker = h.game.Find ("RunOut/MarkerParent/ThrowMarker").transform;
				Start (h, h.game.Find<RoutineFieldingThrow> ("RunOut").Flow);
				WaitUntil (h, () => marker.gameObject.activeInHierarchy, 5);

				// A frame's step is speedScale / 60: 250 at throw skill 0 down to 150 at 100.
				float step = Utility.range (0, 100, 250, 150, DataManager.instance.playerCareer.getThrowSkill ()) / 60 + 0.01f;
				float last = ut.loft;
				int bounces = 0, direction = 1;
				// At the slowest rate, 150 a second, a full sweep of 100 takes about 40 frames, so
				// 90 frames allow at least two turns wherever the marker starts.
				for (int i = 0; i < 90; i++) {
					h.game.Frames (1);
					Assert.InRange (ut.loft, -step, 100 + step);
					// The scale falls linearly as loft rises: 0.7 at loft 0, 0.05 at loft 100,
					// about 0.375 at 50.
					Assert.Equal (Utility.range (0, 100, 0.7f, 0.05f, ut.loft), marker.localScale.x, 4);
					int d = Math.Sign (ut.loft - last);
					if (d != 0 && d != direction) {
						bounces++;
						direction = d;
						// The first direction is taken as upward, so a marker that starts out
						// falling counts a turn at once. The assert then requires that it started
						// at or past an end.
						Assert.True (last <= 0 || last >= 100, "turned at " + last);
					}
					last = ut.loft;
				}
				Assert.True (bounces >= 2);

				// After the tap the loft stays frozen for ten frames, becomes the accuracy, and
				// the marker is hidden.
				h.game.Tap (640, 360);
				float held = ut.loft;
				h.game.Frames (10);
				Assert.Equal (held, ut.loft);
				Assert.Equal (held, ut.accuracy);
				Assert.False (marker.gameObject.activeInHierarchy);
			}
		}
	}
}
