using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Part of the Match scene: the practice-match tutorial UI. TutorialV1 and Tutorials sit on CanvasTutorial,
	/// so its Next, completion and welcome buttons are clicked there; the confirmation popup answers on itself.
	/// </summary>
	public static class MatchTutorial
	{
		public static void Build (Scene s)
		{
			GameObject canvas = s.UI ("CanvasTutorial");
			s.Add<Tutorials> (canvas);
			TutorialV1 t = s.Add<TutorialV1> (canvas);
			t.infoText = s.Text ("CanvasTutorial/Info");
			t.NextButton = s.Button ("CanvasTutorial/Next").gameObject;
			t.qGlow = s.Image ("CanvasTutorial/Glow").gameObject;

			t.successTextPanel = s.Image ("CanvasTutorial/SuccessPanel").gameObject;
			s.Text ("CanvasTutorial/SuccessPanel/Label", "Successes");
			t.successCoutText = s.Text ("CanvasTutorial/SuccessPanel/Count");
			t.successReqText = s.Text ("CanvasTutorial/SuccessPanel/Required");
			t.catchSuccessCoutText = s.Text ("CanvasTutorial/SuccessPanel/CatchCount");
			t.catchSuccessReqText = s.Text ("CanvasTutorial/SuccessPanel/CatchRequired");

			t.battingTutorialComplete = s.Image ("CanvasTutorial/Complete").gameObject;
			s.Text ("CanvasTutorial/Complete/Text", "Well done! Tutorial complete.");
			s.Button ("CanvasTutorial/Complete/Continue");
			t.battingTutorialWelcome = s.Image ("CanvasTutorial/Welcome").gameObject;
			s.Text ("CanvasTutorial/Welcome/Text", "Now play on in the match.");
			s.Button ("CanvasTutorial/Welcome/Continue");

			GameObject popup = s.Image ("CanvasTutorial/ConfirmPopup", false).gameObject;
			s.Add<TutorialConfirmationPopup> (popup).tutorialConfirmPopup = popup;
			s.Text ("CanvasTutorial/ConfirmPopup/Text", "Do you want to see the hint again?");
			s.Button ("CanvasTutorial/ConfirmPopup/Yes");
			s.Button ("CanvasTutorial/ConfirmPopup/No");

			// The catch minigame's own completion screen; its button calls catchTutorialCompletePressed on
			// the catch minigame's object.
			GameObject catchComplete = s.Image ("CanvasTutorial/CatchComplete", false).gameObject;
			s.Text ("CanvasTutorial/CatchComplete/Text", "Well done! Catch tutorial complete.");
			s.Button ("CanvasTutorial/CatchComplete/Continue");
			s.Later (() => {
				foreach (GameObject go in Engine.objects) {
					RoutineFieldingLongCatch c = go.GetComponent<RoutineFieldingLongCatch> ();
					if (c != null)
						c.catchTutorialComplete = catchComplete;
				}
			});
		}
	}
}
