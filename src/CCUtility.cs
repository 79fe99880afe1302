using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CCUtility : MonoBehaviour {
	public static CCUtility Instance { get { throw new System.NotImplementedException (); } }
	public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion angle) {
		throw new System.NotImplementedException ();
	}
	public RoutineEvent eventCommon;
	public RoutineEvent eventBallReset;
	public RoutineEvent eventBallTrailReset;
	public RoutineEvent eventAIHitBallForRun;
	public IEnumerator skipFrame() {
		throw new System.NotImplementedException ();
	}
	public IEnumerator delay(float seconds) {
		throw new System.NotImplementedException ();
	}
	public IEnumerator resetBall() {
		throw new System.NotImplementedException ();
	}
	public IEnumerator BallTrailReset(Vector3 position, float trailTime) {
		throw new System.NotImplementedException ();
	}
	public IEnumerator AIHitBallForRun(int run, float timeScale) {
		throw new System.NotImplementedException ();
	}
	public Vector3 getRandomPoint(int startAngle, int endAngle, float rangeDeg, float rangeMag) {
		throw new System.NotImplementedException ();
	}
	public void selectFielder(ref Vector3 target, int angleZone1, int angleZone2) {
		throw new System.NotImplementedException ();
	}
	public void addGlitchToVector(float amount, float max, bool flag, ref Vector3 v) {
		throw new System.NotImplementedException ();
	}
	public void playGapShotBetweenAngles(Vector3 ballPosition, ref Vector3 target, int angleZone1, int angleZone2, float rangeDeg, float rangeMag) {
		throw new System.NotImplementedException ();
	}
	public CommonInfo.ShotType calcShotType(Vector3 batPos, Vector3 target) {
		throw new System.NotImplementedException ();
	}
	public float calcShotAngle(Vector3 batPos, Vector3 target) {
		throw new System.NotImplementedException ();
	}
	public float decideBattingPlacement(int autoSimScore, Vector3 cameraPosition) {
		throw new System.NotImplementedException ();
	}
}
