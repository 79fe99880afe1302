using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIHitMarker : MonoBehaviour {
	public Vector3 hitPoint;
	public float accuracy;
	public float loft;
	public float totalRotation;
	public GameObject HitMarker;
	public Transform maxHitPos;
	public Transform minHitPos;
	public IEnumerator FlowStartUI(Routine r, int autoSimScore, RoutineSingleBall routineSingleBall) {
		throw new System.NotImplementedException ();
	}
	public float getSwingPercentile() {
		throw new System.NotImplementedException ();
	}
}
