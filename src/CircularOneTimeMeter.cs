using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The catch meter. Its ring fills once over totalTime, the time the ball takes to reach the
/// fielder, and its marker turns from red to yellow and then green for the last stretch. The first
/// tap ends it: in the green it is GOOD, in the yellow AVERAGE, and before that, in the red, PERFECT.
/// With no tap before the ring is full it is BAD_DELAYED. RoutineFieldingLongCatch rules GOOD out,
/// PERFECT and BAD_DELAYED not out, and AVERAGE out by chance. The green widens with catch skill.
/// </summary>
public class CircularOneTimeMeter : MonoBehaviour {
	public float totalTime;
	public RoutineEvent eventFinished = new RoutineEvent();
	public CatchPerformance catchPerformance;
	public GameObject scatterEffect;

	// Parts of the ring, as fractions of totalTime.
	float yellowPart = 0.15f;
	float minGreenPart = 0.1f;
	float maxGreenPart = 0.2f;

	Image ring;
	Image marker;
	bool running;
	float time;
	float greenStart;
	float yellowStart;

	void Awake () {
		ring = transform.FindChild("Ring").GetComponent<Image>();
		marker = transform.FindChild("Marker").GetComponent<Image>();
	}

	public IEnumerator startMeter() {
		float green = Utility.range(0, 100, minGreenPart, maxGreenPart, DataManager.instance.playerCareer.catchSkill);
		greenStart = 1 - green;
		yellowStart = greenStart - yellowPart;
		time = 0;
		gameObject.SetActive(true);
		show(0);
		running = true;
		yield return 0;
	}

	void Update () {
		if (!running) {
			return;
		}
		time += Time.deltaTime;
		float progress = Mathf.Min(1, time / totalTime);
		show(progress);
		if (Input.GetMouseButtonDown(0)) {
			if (progress >= greenStart) {
				catchPerformance = CatchPerformance.GOOD;
			} else if (progress >= yellowStart) {
				catchPerformance = CatchPerformance.AVERAGE;
			} else {
				catchPerformance = CatchPerformance.PERFECT;
			}
			scatterEffect.SetActive(true);
			finish();
		} else if (progress >= 1) {
			catchPerformance = CatchPerformance.BAD_DELAYED;
			finish();
		}
	}

	void finish() {
		running = false;
		eventFinished.trigger();
	}

	void show(float progress) {
		ring.fillAmount = progress;
		if (progress >= greenStart) {
			marker.color = Color.green;
		} else if (progress >= yellowStart) {
			marker.color = Color.yellow;
		} else {
			marker.color = Color.red;
		}
	}

	/// <summary>
	/// Stops the meter and hides it until the next catch.
	/// </summary>
	public void reset() {
		running = false;
		time = 0;
		show(0);
		gameObject.SetActive(false);
	}

	public enum CatchPerformance { PERFECT, GOOD, AVERAGE, BAD_DELAYED }
}
