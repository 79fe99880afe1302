using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Utility {
	public static float range(float inMin, float inMax, float outMin, float outMax, float value) {
		throw new System.NotImplementedException ();
	}
	public static void boundValueMinMax(ref float value, float min, float max) {
		throw new System.NotImplementedException ();
	}
	public static object chooseFromDensity(Dictionary<object, float> density) {
		throw new System.NotImplementedException ();
	}
}
