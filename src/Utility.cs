using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Utility {

	/// <summary>
	/// Maps value from [inMin, inMax] onto [outMin, outMax]. Either range may run backwards. Values
	/// outside the input range give the nearer end of the output range.
	/// </summary>
	public static float range(float inMin, float inMax, float outMin, float outMax, float value) {
		float t = (value - inMin) / (inMax - inMin);
		t = Mathf.Max(0f, Mathf.Min(1f, t));
		return outMin + (outMax - outMin) * t;
	}

	public static void boundValueMinMax(ref float value, float min, float max) {
		if (value < min) {
			value = min;
		} else if (value > max) {
			value = max;
		}
	}

	/// <summary>
	/// Picks one key at random, each with a chance in proportion to its weight.
	/// </summary>
	public static object chooseFromDensity(Dictionary<object, float> density) {
		float total = 0;
		foreach (float weight in density.Values) {
			total += weight;
		}
		float roll = Random.Range(0f, total);
		object chosen = null;
		foreach (KeyValuePair<object, float> entry in density) {
			chosen = entry.Key;
			roll -= entry.Value;
			if (roll < 0) {
				break;
			}
		}
		return chosen;
	}
}
