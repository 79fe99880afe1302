using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SliderMeter : MonoBehaviour {
	public RoutineEvent eventFinished;
	public float middle_point_size;
	public float touch2_data;
	public float touch3_data;
	public IEnumerator StartMeter() {
		throw new System.NotImplementedException ();
	}
}
