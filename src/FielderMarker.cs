using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ground markers under the fielders, shown while the batsman picks his shot and swipes. The
/// markers are this object's children, used in order, one for each fielder.
/// </summary>
public class FielderMarker : MonoBehaviour {

	private static FielderMarker instance;

	// How many markers the last populateMarker placed.
	int placed;

	public FielderMarker() {
		instance = this;
	}

	public static FielderMarker getInstance() {
		return instance;
	}

	/// <summary>
	/// Puts a marker at every fielder's feet, hidden until focusStart.
	/// </summary>
	public void populateMarker() {
		Fielder[] fielders = FindObjectsOfType<Fielder>();
		placed = fielders.Length < transform.childCount ? fielders.Length : transform.childCount;
		for (int i = 0; i < transform.childCount; i++) {
			GameObject marker = transform.GetChild(i).gameObject;
			marker.SetActive(false);
			if (i < placed) {
				marker.transform.position = fielders[i].transform.position;
			}
		}
	}

	public void focusStart() {
		showMarkers(true);
	}

	public void focusRelease() {
		showMarkers(false);
	}

	public void removeMarkers() {
		showMarkers(false);
		placed = 0;
	}

	void showMarkers(bool show) {
		for (int i = 0; i < placed; i++) {
			transform.GetChild(i).gameObject.SetActive(show);
		}
	}
}
