using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CircularOneTimeMeter : MonoBehaviour {
	public float totalTime;
	public RoutineEvent eventFinished;
	public CatchPerformance catchPerformance;
	public GameObject scatterEffect;
	public IEnumerator startMeter() {
		throw new System.NotImplementedException ();
	}
	public void reset() {
		throw new System.NotImplementedException ();
	}
	public enum CatchPerformance { PERFECT, GOOD, AVERAGE, BAD_DELAYED }
}
