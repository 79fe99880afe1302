/*
 * Builds the fixed tutorial texts and hands them out in order by kind. Each kind keeps its own
 * list and counter. getNextSingleTutorialResource advances the counter for the requested kind and
 * switches on the matching success mode in TutorialV1 where there is one. It then returns the
 * chosen text.
 */
using UnityEngine;
using System.Collections;


public class TutorialResources {

	int singleCounter;
	int multiCounter;
	int placementCounter;
	int contactCounter;
	int catchCounter;
	int bowlingCounter;

	SingleTutRes currentSingleRes;
	MultiTutRes currentMultiRes;

	ArrayList singleTutorialResources = new ArrayList();
	ArrayList multiTutorialResources = new ArrayList();
	ArrayList placementResources = new ArrayList();
	ArrayList contactResources = new ArrayList();
	ArrayList catchResources = new ArrayList ();
	ArrayList bowlingResources = new ArrayList ();
	ArrayList throwResources = new ArrayList();

	//Constructor
	public TutorialResources()
	{

		// Placement and contact texts alternate here. placementResources ends with four texts and
		// contactResources with three, while singleTutorialResources holds all seven in
		// constructor order.
		SingleTutRes sR = new SingleTutRes ("Tap anywhere on the screen to select the dircetion of the shot");
		singleTutorialResources.Add (sR);
		placementResources.Add (sR);

		sR = new SingleTutRes ("Swipe and try to cut the ball through its center");
		singleTutorialResources.Add (sR);
		contactResources.Add (sR);

		sR = new SingleTutRes ("Tap on the upper quarter of the screen to perform a lofted shot");
		singleTutorialResources.Add (sR);
		placementResources.Add (sR);

		sR = new SingleTutRes ("You can also try to tap the ball on its center when the ball comes closer");
		singleTutorialResources.Add (sR);
		contactResources.Add (sR);

		sR = new SingleTutRes ("Tap on the lower quarter of the screen to perform a ground shot");
		singleTutorialResources.Add (sR);
		placementResources.Add (sR);

		sR = new SingleTutRes ("You know what to do here!");
		singleTutorialResources.Add (sR);
		contactResources.Add (sR);

		sR = new SingleTutRes("Perform 3 successful shots. Watch out for the fielders while making a shot.");

		singleTutorialResources.Add (sR);
		placementResources.Add (sR);


		sR = new SingleTutRes ("Tap on the screen when the marker turns green!");
		catchResources.Add (sR);

		sR = new SingleTutRes ("Tap onto the pitch where you want the ball to land. Hold your finger till the red ball is at the center of the green circle.");
		bowlingResources.Add (sR);

		sR = new SingleTutRes ("Tap when the marker with the stump is smallest");
		throwResources.Add (sR);
	}

	public int getPlacementCount()
	{
		return placementCounter;
	}
	internal string getNextSingleTutorialResource (TutResType type)
	{
		switch (type)
		{
		case TutResType.PLACEMENT:
			Debug.Log ("Fetching tutorial resource. p.counter: " + placementCounter);
			// On the fourth placement fetch the counter is 3, which equals Count - 1, so batting
			// success mode starts along with the last text.
			if (placementCounter == placementResources.Count - 1)
			{
				TutorialV1.getInstance ().activateBattingSuccessMode ();
			}

			// Callers must not ask for more placement, contact or catch texts than the lists hold;
			// a counter past the end makes the ArrayList indexer throw
			// ArgumentOutOfRangeException.
			currentSingleRes = (SingleTutRes) placementResources [placementCounter];
			placementCounter++;
			break;
		case TutResType.CONTACT:
			currentSingleRes = (SingleTutRes) contactResources [contactCounter];
			contactCounter++;
			break;
		case TutResType.CATCH:
			currentSingleRes = (SingleTutRes) catchResources [catchCounter];
			catchCounter++;
			break;
		case TutResType.BOWLING:
			if(bowlingResources.Count > bowlingCounter){	// Case obtained when double bowling in bowling tutorial
				currentSingleRes = (SingleTutRes) bowlingResources [bowlingCounter];
				bowlingCounter++;
			}
			// Runs on every bowling fetch, and the guard in activateBowlingSuccessMode makes
			// repeats harmless. Once the single bowling text is used, currentSingleRes keeps the
			// previous fetch's text, which is returned again.
			TutorialV1.getInstance ().activateBowlingSuccessMode ();
			break;
		case TutResType.RUNOUT:
			// The throw text is always index 0 and no counter advances, so every runout fetch
			// returns the same text.
			currentSingleRes = (SingleTutRes) throwResources [0];
			TutorialV1.getInstance ().activateRunoutSuccessMode ();

			break;
		default:
			break;

		}
		return currentSingleRes.getText ();
	}

	public enum TutResType
	{
		PLACEMENT,
		CONTACT,
		CATCH,
		BOWLING,
		RUNOUT
	}

}
