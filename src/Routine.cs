using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a flow and its tasks as coroutines of the owner. runTask with an event waits for the event,
/// not for the task, so a task may end long before it triggers, or trigger before its first yield.
/// cancelRoutine stops the flow, its tasks and its sub-routine at their next step.
/// </summary>
public class Routine {

	public IEnumerator Flow;

	MonoBehaviour owner;
	Routine subRoutine;
	// Raised by cancelRoutine. Work started under an older value stops.
	int runNumber;

	/// <summary>
	/// Only stores the owner: RoutineSingleBall builds its routine in its own constructor, before the
	/// component is ready to run anything.
	/// </summary>
	public Routine(MonoBehaviour owner) {
		this.owner = owner;
	}

	public Routine SubRoutine {
		get {
			if (subRoutine == null) {
				subRoutine = new Routine(owner);
			}
			return subRoutine;
		}
	}

	/// <summary>
	/// Starts Flow and returns at once.
	/// </summary>
	public void startRoutine() {
		owner.StartCoroutine(run(Flow));
	}

	public void cancelRoutine() {
		runNumber++;
		if (subRoutine != null) {
			subRoutine.cancelRoutine();
		}
	}

	/// <summary>
	/// Waits until the task itself ends.
	/// </summary>
	public Coroutine runTask(IEnumerator task) {
		return owner.StartCoroutine(run(task));
	}

	/// <summary>
	/// Waits until finishedEvent is triggered. The event is cleared before the task starts, so a
	/// trigger from an earlier wait on the same event does not count, and one the task fires before
	/// its first yield does.
	/// </summary>
	public Coroutine runTask(IEnumerator task, RoutineEvent finishedEvent) {
		finishedEvent.triggered = false;
		owner.StartCoroutine(run(task));
		return owner.StartCoroutine(waitForEvent(finishedEvent));
	}

	/// <summary>
	/// Runs the other routine's Flow on its own owner and waits until it ends.
	/// </summary>
	public Coroutine runTask(Routine routine) {
		return routine.owner.StartCoroutine(routine.run(routine.Flow));
	}

	/// <summary>
	/// Runs a nested flow, built on SubRoutine, and waits until it ends.
	/// </summary>
	public Coroutine runFlow(IEnumerator flow) {
		return owner.StartCoroutine(run(flow));
	}

	IEnumerator run(IEnumerator work) {
		int started = runNumber;
		while (started == runNumber && work.MoveNext()) {
			yield return work.Current;
		}
	}

	IEnumerator waitForEvent(RoutineEvent e) {
		int started = runNumber;
		while (started == runNumber && !e.triggered) {
			yield return 0;
		}
	}
}
