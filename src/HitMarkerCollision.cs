using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HitMarkerCollision : MonoBehaviour {
	public static MarkerType hitWithMarker;
	public static BowlMarker.MarkerCluster hitWithCluster;
	public static int angleZone1Static;
	public static int angleZone2Static;
	public MarkerType markerType;
	public BowlMarker.MarkerCluster markerCluster;
	public enum MarkerType { RED, GREEN, YELLOW }
}
