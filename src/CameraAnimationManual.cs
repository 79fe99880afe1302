using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraAnimationManual : MonoBehaviour {
	public bool rotateDone;
	public float getRotationProgress() {
		throw new System.NotImplementedException ();
	}
	public void rotateTo(GameObject cameraContainer, float angle, float speed, int x) {
		throw new System.NotImplementedException ();
	}
	public void zoomOut(GameObject target, Vector3 direction, float time) {
		throw new System.NotImplementedException ();
	}
	public void zoomOut(GameObject target, Vector3 direction, float time, float extra) {
		throw new System.NotImplementedException ();
	}
	public void cancelZoom() {
		throw new System.NotImplementedException ();
	}
	public void followFielderFromBehind(GameObject camera, Fielder fielder, float distanceFromFielder, float angleDeviation, Vector3 offset) {
		throw new System.NotImplementedException ();
	}
	public void focusBallWhileCatching(GameObject camera, GameObject fielder, RoutineFieldingLongCatch.CatchingGameMode mode, Vector3 offset) {
		throw new System.NotImplementedException ();
	}
}
