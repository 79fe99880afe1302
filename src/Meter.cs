using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A bar from 0 to 100 that moves while shallMoveBar is set. A tap meter sweeps up and down until
/// the player taps, then keeps the bar's value under its own name in eventMinigameDone.Data and
/// triggers it. A timer ignores taps: it fills once and stops by itself when full.
/// </summary>
public class Meter : MonoBehaviour {
	public RoutineEvent eventMinigameDone = new RoutineEvent();
	public bool shallMoveBar;

	// Bar units per second.
	public float speed = 150f;
	public bool isTimer = false;

	float value;
	bool goDown;

	/// <summary>
	/// Shows the meter and starts the bar from empty. It returns at once; the bar runs on in Update.
	/// </summary>
	public IEnumerator taskStartMeter() {
		value = 0;
		goDown = false;
		gameObject.SetActive(true);
		shallMoveBar = true;
		yield return 0;
	}

	void Update () {
		if (!shallMoveBar) {
			return;
		}
		if (isTimer) {
			value += speed * Time.deltaTime;
			if (value >= 100) {
				value = 100;
				shallMoveBar = false;
			}
		} else {
			value += (goDown ? -speed : speed) * Time.deltaTime;
			if (value >= 100) {
				value = 100;
				goDown = true;
			} else if (value <= 0) {
				value = 0;
				goDown = false;
			}
			if (Input.GetMouseButtonDown(0)) {
				shallMoveBar = false;
				eventMinigameDone.Data[name] = value;
				eventMinigameDone.trigger();
			}
		}
		GetComponent<Image>().fillAmount = value / 100;
	}

	/// <summary>
	/// Stops the bar where it is, without a result.
	/// </summary>
	public void cancelMeter() {
		shallMoveBar = false;
	}
}
