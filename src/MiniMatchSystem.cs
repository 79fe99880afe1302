using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The batsmen's part of a simulated ball, played while RoutineWagon replays it: the run between the
/// wickets, the dismissal, and the reset for the next ball.
/// </summary>
public class MiniMatchSystem : MonoBehaviour {

	public static MiniMatchSystem instance;

	// How long a dismissal holds the replay before the next ball.
	float wicketTime = 1f;

	public MiniMatchSystem() {
		instance = this;
	}

	/// <summary>
	/// The batsmen cross once per run through Batsman.taskRBW, which swaps their ends when both
	/// arrive. Each finished run plays the run sound.
	/// </summary>
	public IEnumerator runBetweenWicketRoutine(Routine r, int runs) {
		Batsman striker = CommonInfo.Instance.batsman.GetComponent<Batsman>();
		Batsman.isRunning = true;
		for (int i = 0; i < runs; i++) {
			yield return r.runTask(striker.taskRBW());
			AudioManagerTest.getInstance().runPerformed();
		}
		Batsman.isRunning = false;
	}

	public IEnumerator wicketRoutine(Routine r) {
		batsmanIdle();
		AudioManagerTest.getInstance().playOutSound();
		yield return new WaitForSeconds(wicketTime);
	}

	public void batsmanIdle() {
		CommonInfo.Instance.batsman.GetComponent<Batsman>().setToIdle();
		CommonInfo.Instance.runner.GetComponent<Batsman>().setToIdle();
	}

	/// <summary>
	/// The batsmen go back to their own ends for the next delivery.
	/// </summary>
	public void ballEnd() {
		Batsman.resetAllBatsman();
	}
}
