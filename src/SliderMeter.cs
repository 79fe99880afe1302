using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A handle sweeping to and fro along a slider. The first tap starts it; the second and third stop
/// it for loft and accuracy, each read as the handle's offset from the middle: touch2_data is ±50
/// and touch3_data ±100 at the ends, and 0 inside the sweet spot, middle_point_size wide, at the
/// middle. eventFinished fires after the third tap.
/// </summary>
public class SliderMeter : MonoBehaviour {
	public RoutineEvent eventFinished = new RoutineEvent();
	public float middle_point_size;
	public float touch2_data;
	public float touch3_data;

	// Slider lengths per second.
	float speed = 1.5f;

	bool running;
	int touches;
	float position;
	bool goBack;

	public IEnumerator StartMeter() {
		touches = 0;
		position = 0;
		goBack = false;
		touch2_data = touch3_data = 0;
		running = true;
		yield return 0;
	}

	void Update () {
		if (!running) {
			return;
		}
		if (touches > 0) {
			position += (goBack ? -speed : speed) * Time.deltaTime;
			if (position >= 1) {
				position = 1;
				goBack = true;
			} else if (position <= 0) {
				position = 0;
				goBack = false;
			}
			GetComponent<Slider>().value = position;
		}
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
		touches++;
		float offset = position - 0.5f;
		if (Mathf.Abs(offset) <= middle_point_size * 0.5f) {
			offset = 0;
		}
		if (touches == 2) {
			touch2_data = offset * 100;
		} else if (touches == 3) {
			touch3_data = offset * 200;
			running = false;
			eventFinished.trigger();
		}
	}
}
