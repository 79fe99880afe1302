using System.Collections;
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
			Assert.Equal (0, Time.timeScale);
			string text = h.game.Find<Text> ("CanvasTutorial/Info").text;
			h.game.Click ("CanvasTutorial", "NextButtonPressed");
			Assert.Equal (1, Time.timeScale);
			return text;
		}

		[Fact]
		public void PlacementSuccessModeStartsAtTheLastHint ()
		{
			using (Harness h = Practice ()) {
				Hint (h, TutorialResources.TutResType.PLACEMENT);
				Hint (h, TutorialResources.TutResType.PLACEMENT);
				Assert.StartsWith ("Tap on the lower", Hint (h, TutorialResources.TutResType.PLACEMENT));
				Assert.False (TutorialV1.getInstance ().battingSuccessMode);
				Assert.StartsWith ("Perform 3", Hint (h, TutorialResources.TutResType.PLACEMENT));
				Assert.True (TutorialV1.getInstance ().battingSuccessMode);
				Assert.Equal ("3", h.game.Find<Text> ("CanvasTutorial/SuccessPanel/Required").text);
			}
		}

		[Fact]
		public void RunOutRepeatsAndBowlingKeepsItsLastHint ()
		{
			using (Harness h = Practice ()) {
				string throwHint = Hint (h, TutorialResources.TutResType.RUNOUT);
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
