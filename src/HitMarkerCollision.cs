using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One marker of BowlMarker's grid, where the delivered ball meets the batsman. The grid's
/// colliders are triggers, so the ball passes through; the marker it passes through is left in the
/// static fields for the AI batsman's shot.
/// </summary>
public class HitMarkerCollision : MonoBehaviour {
	public static MarkerType hitWithMarker;
	public static BowlMarker.MarkerCluster hitWithCluster;
	public static int angleZone1Static;
	public static int angleZone2Static;
	public MarkerType markerType;
	public BowlMarker.MarkerCluster markerCluster;
	public enum MarkerType { RED, GREEN, YELLOW }

	void OnTriggerEnter(Collider other) {
		if (other.GetComponent<Ball>() == null) {
			return;
		}
		hitWithMarker = markerType;
		hitWithCluster = markerCluster;
		angleZone1Static = markerCluster.angleZone1;
		angleZone2Static = markerCluster.angleZone2;
	}
}
