/*
 * Tests the tutorial hints shown in the practice Match scene. Practice starts that scene and runs
 * one frame. Hint starts a tutorial coroutine the way a minigame does and presses Next, checking
 * that time is paused while the hint shows and resumes afterwards. Bat drives one batting ball
 * through a Routine wrapped by Then, which adds "ball over" to the steps list when the flow ends,
 * so tests can wait on that list. WaitUntil polls a condition and fails the test if it never
 * holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class TutorialTests
	{
		static Harness Practice ()
		{
			Harness h = new Harness ();
			h.game.Start ("Match");
			h.game.Frames (1);
			return h;
		}

		// Starts a hint the way a minigame does and returns the text it shows, after pressing Next.
		static string Hint (Harness h, TutorialResources.TutResType type)
		{
			TutorialV1.getInstance ().StartCoroutine (Tutorials.Instance.showTutorial (type));
			// The hint pauses the game at once, with no frames in between.
			Assert.Equal (0, Time.timeScale);
			string text = h.game.Find<Text> ("CanvasTutorial/Info").text;
			h.game.Click ("CanvasTutorial", "NextButtonPressed");
			Assert.Equal (1, Time.timeScale);
			return text;
		}

		static void WaitUntil (Harness h, Func<bool> condition, float seconds)
		{
			// Polls ten times per second of budget, running 6 frames between checks. For example,
			// a 20-second budget allows up to 200 checks. The final assert makes a timeout fail
			// the test.
			for (int i = 0; i < seconds * 10 && !condition (); i++)
				h.game.Frames (6);
			Assert.True (condition ());
		}

		static IEnumerator Then (Routine r, IEnumerator flow, List<string> steps)
		{
			// The step is appended only after the whole flow has finished, so a non-empty list
			// means the ball is over.
			yield return r.runFlow (flow);
			steps.Add ("ball over");
		}

		// A batting ball started the way MatchSim starts it; the player places the shot high and swipes through the ball.
		static void Bat (Harness h, List<string> steps, Action beforeShot)
		{
			// Clearing first makes `steps.Count > 0` signal the end of this ball, not an earlier
			// one.
			steps.Clear ();
			h.game.Find ("CanvasMinigame").SetActive (true);
			Routine r = new Routine (MatchSim.Instance);
			r.Flow = Then (r, h.game.Find<RoutinePlacement> ("Batting").Flow (r.SubRoutine, 6, h.game.Find ("CanvasMinigame")), steps);
			r.startRoutine ();
			beforeShot ();
			CameraAnimationManual turn = h.game.Find<CameraAnimationManual> ("CameraBatting");
			GameObject placement = h.game.Find ("CanvasMinigame/Batting/Placement");
			// The tap waits until the placement UI is visible and the batting camera has turned
			// more than 90 percent.
			WaitUntil (h, () => placement.activeInHierarchy && turn.getRotationProgress () > 0.9f, 20);
			h.game.Tap (640, 600);
			GameObject ball3D = h.game.Find ("CameraBatting/MainCamera/PlacementCanvas/Ball3D");
			WaitUntil (h, () => ball3D.activeInHierarchy, 3);
			h.game.Wait (0.3f);
			Vector3 circle = h.game.Find ("CanvasMinigame/Batting/Contact").transform.position;
			// A 300-pixel horizontal swipe centred on the contact circle, taking 0.25 s.
			h.game.Drag (circle.x - 150, circle.y, circle.x + 150, circle.y, 0.25f);
		}

		[Fact]
		public void ThePracticeMatchTeachesBattingUntilThreeSuccessesAndShowsTheCompletionOnce ()
		{
			using (Harness h = Practice ()) {
				// A fixed seed makes each ball's outcome repeat from run to run.
				UnityEngine.Random.generator = new System.Random (3);
				MatchSim sim = MatchSim.Instance;
				Assert.True (sim.isTutorialOn);
				Assert.True (sim.isBattingGod);
				DataManager.instance.calender.setPlayersWeeklyMatches ();
				sim.userPlayInfo = new MatchSim.UserPlayInfo { battingForm = 50 };
				// The sim and the player's match share the same play info, with batting form 50.
				DataManager.instance.matchManger.playerMatch.userPlayInfo = sim.userPlayInfo;
				new CardEffect (Cards.MatchCards.NONE, Cards.ActiveCards.NONE);
				TutorialV1 tutorial = TutorialV1.getInstance ();
				GameObject next = h.game.Find ("CanvasTutorial/Next");
				GameObject popup = h.game.Find ("CanvasTutorial/ConfirmPopup");
				Text info = h.game.Find<Text> ("CanvasTutorial/Info");
				List<string> steps = new List<string> ();

				// The first ball shows the direction hint at once and holds play until Next.
				Bat (h, steps, () => {
					WaitUntil (h, () => next.activeInHierarchy, 2);
					Assert.StartsWith ("Tap anywhere", info.text);
					h.game.Wait (1);
					Assert.Equal (0, Time.timeScale);
					h.game.Click ("CanvasTutorial", "NextButtonPressed");
					Assert.Equal (1, Time.timeScale);
				});
				WaitUntil (h, () => steps.Count > 0, 30);
				// The first ball counts as a batting success.
				Assert.Equal (1, tutorial.battingSuccessCount);

				// Later balls ask first: no skips the hint, yes shows the next one.
				Bat (h, steps, () => {
					WaitUntil (h, () => popup.activeInHierarchy, 2);
					h.game.Click ("CanvasTutorial/ConfirmPopup", "noPressed");
					Assert.False (popup.activeSelf);
					Assert.False (next.activeSelf);
				});
				WaitUntil (h, () => steps.Count > 0, 30);
				Assert.Equal (1, tutorial.tutResource.getPlacementCount ());
				// The success panel shows the running count, 2 after the second ball.
				Assert.Equal ("2", h.game.Find<Text> ("CanvasTutorial/SuccessPanel/Count").text);
				Bat (h, steps, () => {
					WaitUntil (h, () => popup.activeInHierarchy, 2);
					h.game.Click ("CanvasTutorial/ConfirmPopup", "yesPressed");
					WaitUntil (h, () => next.activeInHierarchy, 2);
					Assert.StartsWith ("Tap on the upper", info.text);
					Assert.True (h.game.Find ("CanvasTutorial/Glow").activeSelf);
					h.game.Click ("CanvasTutorial", "NextButtonPressed");
				});

				// The third success ends god mode and shows the completion until its button is pressed.
				GameObject complete = h.game.Find ("CanvasTutorial/Complete");
				WaitUntil (h, () => complete.activeInHierarchy, 30);
				// Reaching three successes turns god mode off.
				Assert.False (sim.isBattingGod);
				h.game.Wait (2);
				// The ball's flow stays held while the completion is shown; only pressing its
				// button lets it finish.
				Assert.Empty (steps);
				h.game.Click ("CanvasTutorial", "showBattingTutorialComplete");
				WaitUntil (h, () => steps.Count > 0, 2);
				Assert.False (complete.activeSelf);

				// Once complete, a ball neither asks nor shows the completion again.
				Bat (h, steps, () => { });
				WaitUntil (h, () => steps.Count > 0, 30);
				Assert.False (popup.activeSelf);
				Assert.False (complete.activeSelf);
				// A ball played after completion leaves the count at 3.
				Assert.Equal (3, tutorial.battingSuccessCount);
			}
		}

		[Fact]
		public void PlacementSuccessModeStartsAtTheLastHint ()
		{
			using (Harness h = Practice ()) {
				Hint (h, TutorialResources.TutResType.PLACEMENT);
				Hint (h, TutorialResources.TutResType.PLACEMENT);
				// Each PLACEMENT hint moves to the next text. The third starts with "Tap on the
				// lower", and success mode is still off until the fourth.
				Assert.StartsWith ("Tap on the lower", Hint (h, TutorialResources.TutResType.PLACEMENT));
				Assert.False (TutorialV1.getInstance ().battingSuccessMode);
				Assert.StartsWith ("Perform 3", Hint (h, TutorialResources.TutResType.PLACEMENT));
				Assert.True (TutorialV1.getInstance ().battingSuccessMode);
				// The success panel asks for 3 successes.
				Assert.Equal ("3", h.game.Find<Text> ("CanvasTutorial/SuccessPanel/Required").text);
			}
		}

		[Fact]
		public void RunOutRepeatsAndBowlingKeepsItsLastHint ()
		{
			using (Harness h = Practice ()) {
				string throwHint = Hint (h, TutorialResources.TutResType.RUNOUT);
				// RUNOUT shows the same text again and enters its success mode. BOWLING, checked
				// next, behaves the same way with its own text.
				Assert.Equal (throwHint, Hint (h, TutorialResources.TutResType.RUNOUT));
				Assert.True (TutorialV1.getInstance ().runoutSuccessMode);

				string bowlHint = Hint (h, TutorialResources.TutResType.BOWLING);
				Assert.NotEqual (throwHint, bowlHint);
				Assert.Equal (bowlHint, Hint (h, TutorialResources.TutResType.BOWLING));
				Assert.True (TutorialV1.getInstance ().bowlingSuccessMode);
			}
		}
	}
}
