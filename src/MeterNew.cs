using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A three-tap meter on a slider from -100 to 100. The first tap sends the bar up from 0 at speedUp.
/// The second, meant at SliderPoint_ratio, keeps the bar's offset from it in touch2_data and sends
/// the bar down at speedDown. The third, meant at 0, keeps the bar's offset from 0 in touch3_data,
/// and eventFinished fires. A bar left to run takes 100 on the way up, or -100 on the way down, as
/// the tap.
/// </summary>
public class MeterNew : MonoBehaviour {
	public RoutineEvent eventFinished = new RoutineEvent();
	public int SliderPoint_ratio;
	public float speedUp;
	public float speedDown;
	public float speedUpBase;
	public float speedDownBase;
	public float touch2_data;
	public float touch3_data;

	bool running;
	int touches;
	float value;

	public IEnumerator StartMeter() {
		touches = 0;
		value = 0;
		touch2_data = touch3_data = 0;
		running = true;
		yield return 0;
	}

	void Update () {
		if (!running) {
			return;
		}
		bool tap = Input.GetMouseButtonDown(0);
		if (touches == 0) {
			if (tap) {
				touches = 1;
			}
		} else if (touches == 1) {
			value = Mathf.Min(100, value + speedUp * Time.deltaTime);
			if (tap || value >= 100) {
				touch2_data = value - SliderPoint_ratio;
				touches = 2;
			}
		} else {
			value = Mathf.Max(-100, value - speedDown * Time.deltaTime);
			if (tap || value <= -100) {
				touch3_data = value;
				running = false;
				eventFinished.trigger();
			}
		}
		GetComponent<Slider>().value = (value + 100) / 200;
	}
}
