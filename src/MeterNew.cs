using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MeterNew : MonoBehaviour {
	public RoutineEvent eventFinished;
	public int SliderPoint_ratio;
	public float speedUp;
	public float speedDown;
	public float speedUpBase;
	public float speedDownBase;
	public float touch2_data;
	public float touch3_data;
	public IEnumerator StartMeter() {
		throw new System.NotImplementedException ();
	}
}
