using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Moves a camera container by hand. rotateTo turns it about the vertical axis to a heading over a
/// time that shrinks with speed, and rotateDone ends the turn, when it arrives or when a caller
/// sets it. zoomOut slides it along a direction over a time. followFielderFromBehind and
/// focusBallWhileCatching aim it for the fielding minigames.
/// </summary>
public class CameraAnimationManual : MonoBehaviour {
	public bool rotateDone;

	// Seconds a turn takes at speed 1.
	float rotationTime = 10.0f;

	GameObject rotating;
	float startHeading;
	float turn;
	float turnDuration;
	float turnTime;

	GameObject zooming;
	Vector3 zoomStart;
	Vector3 zoomOffset;
	float zoomDuration;
	float zoomTime;

	GameObject focusing;
	GameObject focusFielder;
	Vector3 focusFromFielder;

	void Update () {
		if (rotating != null && !rotateDone) {
			turnTime += Time.deltaTime;
			float progress = getRotationProgress();
			rotating.transform.rotation = Quaternion.Euler(0, startHeading + turn * progress, 0);
			if (progress >= 1) {
				rotateDone = true;
			}
		}
		if (zooming != null) {
			zoomTime += Time.deltaTime;
			float progress = Mathf.Min(1, zoomTime / zoomDuration);
			zooming.transform.position = zoomStart + zoomOffset * progress;
			if (progress >= 1) {
				zooming = null;
			}
		}
		if (focusing != null) {
			Ball ball = Ball.Instance;
			if (!ball.isBallHitStarted || !ball.gameObject.activeInHierarchy) {
				focusing = null;
			} else {
				if (focusFielder != null) {
					focusing.transform.position = focusFielder.transform.position + focusFromFielder;
				}
				focusing.transform.LookAt(ball.transform.position);
			}
		}
	}

	/// <summary>
	/// 0 when the turn starts, 1 when it is complete. It keeps its value once the turn is ended early.
	/// </summary>
	public float getRotationProgress() {
		if (turnDuration <= 0) {
			return 0;
		}
		return Mathf.Min(1, turnTime / turnDuration);
	}

	/// <summary>
	/// Turns cameraContainer by the shorter way to the heading angle, in degrees from the world's
	/// forward axis, taking rotationTime / speed seconds. x is always 0.
	/// </summary>
	public void rotateTo(GameObject cameraContainer, float angle, float speed, int x) {
		Vector3 forward = cameraContainer.transform.forward;
		startHeading = Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
		turn = angle - startHeading;
		while (turn > 180) {
			turn -= 360;
		}
		while (turn < -180) {
			turn += 360;
		}
		rotating = cameraContainer;
		turnDuration = rotationTime / speed;
		turnTime = 0;
		rotateDone = false;
	}

	public void zoomOut(GameObject target, Vector3 direction, float time) {
		zoomOut(target, direction, time, 1);
	}

	/// <summary>
	/// Moves target by direction * extra over time seconds.
	/// </summary>
	public void zoomOut(GameObject target, Vector3 direction, float time, float extra) {
		zooming = target;
		zoomStart = target.transform.position;
		zoomOffset = direction * extra;
		zoomDuration = time;
		zoomTime = 0;
	}

	/// <summary>
	/// Stops the zoom where it is.
	/// </summary>
	public void cancelZoom() {
		zooming = null;
	}

	/// <summary>
	/// Puts camera distanceFromFielder behind the fielder, on the line from the striker's stumps
	/// swung round him by angleDeviation degrees, raised by offset from its own height, and turns it
	/// to look over him at the stumps. The height is the camera's own, so callers reset its pose first.
	/// </summary>
	public void followFielderFromBehind(GameObject camera, Fielder fielder, float distanceFromFielder, float angleDeviation, Vector3 offset) {
		Vector3 stumps = CommonInfo.Instance.midStump.position;
		Vector3 back = fielder.transform.position - stumps;
		back.y = 0;
		back = Quaternion.Euler(0, angleDeviation, 0) * back.normalized;
		Vector3 p = fielder.transform.position + back * distanceFromFielder;
		p.y = camera.transform.position.y;
		camera.transform.position = p + offset;
		stumps.y = camera.transform.position.y;
		camera.transform.LookAt(stumps);
	}

	/// <summary>
	/// Shifts camera by offset along its own axes, then keeps it turned to the ball until the ball is
	/// dead. A fielder is followed as he runs in; the bowler is halted where he stands.
	/// </summary>
	public void focusBallWhileCatching(GameObject camera, GameObject fielder, RoutineFieldingLongCatch.CatchingGameMode mode, Vector3 offset) {
		camera.transform.position = camera.transform.position + camera.transform.rotation * offset;
		focusing = camera;
		focusFielder = mode == RoutineFieldingLongCatch.CatchingGameMode.FIELDER ? fielder : null;
		if (focusFielder != null) {
			focusFromFielder = camera.transform.position - fielder.transform.position;
		}
	}
}
