using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the practice match's hints and completion screens for each minigame through TutorialV1.
/// Both routines end by themselves, so the minigames can wait on them.
/// </summary>
public class Tutorials : MonoBehaviour {

	private static Tutorials instance;

	public Tutorials()
	{
		instance = this;
	}

	public static Tutorials Instance
	{
		get{
			return instance;
		}
	}

	public IEnumerator showTutorial(TutorialResources.TutResType type)
	{
		// Returns once Next is pressed, or at once when the fetched hint is empty.
		yield return StartCoroutine(TutorialV1.getInstance().showPopUp(type));
	}

	public IEnumerator showTutorialComplete(TutorialResources.TutResType type)
	{
		if (type == TutorialResources.TutResType.CATCH)
		{
			// The catch screen is the catch minigame's own, and its button hides it.
			GameObject catchComplete = FindObjectsOfType<RoutineFieldingLongCatch>()[0].catchTutorialComplete;
			catchComplete.SetActive(true);
			while (catchComplete.activeInHierarchy)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			// Batting, bowling and run-out share one completion screen, as they share the success
			// panel. It leads on to the match through the welcome screen, whose wait either button
			// ends.
			TutorialV1 tutorial = TutorialV1.getInstance();
			tutorial.battingTutorialComplete.SetActive(true);
			yield return StartCoroutine(tutorial.tutorialWelcomeRoutine());
			tutorial.battingTutorialComplete.SetActive(false);
		}
	}
}
