using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tasks and helpers shared by the minigames. Each task triggers its own event as its last step,
/// so it can be waited on with routine.runTask(task, event).
/// </summary>
public class CCUtility : MonoBehaviour {

	private static CCUtility instance;

	public RoutineEvent eventCommon = new RoutineEvent();
	public RoutineEvent eventBallReset = new RoutineEvent();
	public RoutineEvent eventBallTrailReset = new RoutineEvent();
	public RoutineEvent eventAIHitBallForRun = new RoutineEvent();

	public CCUtility() {
		instance = this;
	}

	public static CCUtility Instance {
		get {
			return instance;
		}
	}

	public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion angle) {
		return angle * (point - pivot) + pivot;
	}

	/// <summary>
	/// Waits one frame. Polling loops also run it without an event.
	/// </summary>
	public IEnumerator skipFrame() {
		yield return new WaitForEndOfFrame();
		eventCommon.trigger();
	}

	public IEnumerator delay(float seconds) {
		yield return new WaitForSeconds(seconds);
		eventCommon.trigger();
	}
	/// <summary>
	/// Stops the ball and triggers eventBallReset once it is still.
	/// </summary>
	public IEnumerator resetBall() {
		yield return StartCoroutine(Ball.Instance.reset());
		eventBallReset.trigger();
	}
	/// <summary>
	/// Puts the ball, live and at rest, at position without drawing a trail across the jump. The trail
	/// comes back a frame later with trailTime as its length, and then eventBallTrailReset fires.
	/// </summary>
	public IEnumerator BallTrailReset(Vector3 position, float trailTime) {
		Ball ball = Ball.Instance;
		ball.gameObject.SetActive(true);
		ball.trailRender.time = 0;
		yield return StartCoroutine(ball.reset());
		ball.transform.position = position;
		yield return 0;
		ball.trailRender.time = trailTime;
		eventBallTrailReset.trigger();
	}
	/// <summary>
	/// The batsman's hit of a replayed ball, from the bat in a random direction and at the time scale
	/// given: a six lands beyond the boundary, a four reaches it, anything else lands inside the
	/// inner circle. The impulse lands the ball there under Physics.gravity after the flight time.
	/// </summary>
	public IEnumerator AIHitBallForRun(int run, float timeScale) {
		Time.timeScale = timeScale;
		Vector3 centre = CommonInfo.Instance.fieldCenter.position;
		Vector3 bat = Ball.Instance.transform.position;
		float reach;
		float flight;
		if (run == 6) {
			reach = Vector3.Distance(centre, CommonInfo.Instance.boundaryPos.position) * 1.15f;
			flight = 3f;
		} else if (run == 4) {
			reach = Vector3.Distance(centre, CommonInfo.Instance.boundaryPos.position);
			flight = 1.5f;
		} else {
			reach = Vector3.Distance(centre, CommonInfo.Instance.innerCircle.position) * Random.Range(0.3f, 1f);
			flight = 1.5f;
		}
		Vector3 target = centre + Quaternion.Euler(0f, Random.Range(0f, 360f), 0f) * new Vector3(0f, 0f, reach);
		target.y = centre.y;
		Rigidbody body = Ball.Instance.rigidbody;
		body.AddForce(body.mass * ((target - bat) - 0.5f * Physics.gravity * flight * flight) / flight, ForceMode.Impulse);
		yield return new WaitForFixedUpdate();
		eventAIHitBallForRun.trigger();
	}
	/// <summary>
	/// A point on the ground for the AI batsman's shot. Angles are seen from the bat: 0 is straight
	/// down the ground, 90 square on the off side, 180 behind the stumps and 270 square on the leg
	/// side. The shot goes into the middle of the zone from startAngle to endAngle, off it by up to
	/// rangeDeg of half the zone, and lands between half and all of rangeMag of the boundary's
	/// distance from the bat.
	/// </summary>
	public Vector3 getRandomPoint(int startAngle, int endAngle, float rangeDeg, float rangeMag) {
		if (endAngle < startAngle) {
			endAngle += 360;
		}
		float half = (endAngle - startAngle) * 0.5f;
		float angle = startAngle + half + Random.Range(-1f, 1f) * rangeDeg * half;
		return pointOnGround(CommonInfo.Instance.batPos.position, angle, boundaryDistance() * Random.Range(rangeMag * 0.5f, rangeMag));
	}

	/// <summary>
	/// Writes into target where a fielder in the zone stands, one of them at random. With nobody in
	/// the zone it is the fielder nearest to the zone's middle.
	/// </summary>
	public void selectFielder(ref Vector3 target, int angleZone1, int angleZone2) {
		if (angleZone2 < angleZone1) {
			angleZone2 += 360;
		}
		float middle = (angleZone1 + angleZone2) * 0.5f;
		List<Fielder> inZone = new List<Fielder>();
		Fielder nearest = null;
		float nearestOff = 0;
		foreach (Fielder f in FindObjectsOfType<Fielder>()) {
			float angle = angleInZone(calcShotAngle(CommonInfo.Instance.batPos.position, f.transform.position), angleZone1);
			if (angle <= angleZone2) {
				inZone.Add(f);
			}
			float off = Mathf.Min(Mathf.Abs(angle - middle), Mathf.Abs(angle - 360 - middle));
			if (nearest == null || off < nearestOff) {
				nearest = f;
				nearestOff = off;
			}
		}
		if (inZone.Count > 0) {
			target = inZone[Random.Range(0, inZone.Count)].transform.position;
		}
		else if (nearest != null) {
			target = nearest.transform.position;
		}
	}

	/// <summary>
	/// Moves v on the ground by amount of max in a random direction. Without flag it may move up
	/// or down as well.
	/// </summary>
	public void addGlitchToVector(float amount, float max, bool flag, ref Vector3 v) {
		Vector3 glitch = new Vector3(Random.Range(-1f, 1f), flag ? 0 : Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		if (glitch.magnitude > 0) {
			v += glitch.normalized * amount * max;
		}
	}

	/// <summary>
	/// Writes into target a shot through the widest gap between the fielders inside the zone, seen
	/// from the ball; the zone's edges close the first and the last gap. The shot goes into the
	/// gap's middle, off it by up to rangeDeg of half the gap, and lands between half and all of
	/// rangeMag of the boundary's distance from the ball.
	/// </summary>
	public void playGapShotBetweenAngles(Vector3 ballPosition, ref Vector3 target, int angleZone1, int angleZone2, float rangeDeg, float rangeMag) {
		if (angleZone2 < angleZone1) {
			angleZone2 += 360;
		}
		List<float> angles = new List<float>();
		angles.Add(angleZone1);
		angles.Add(angleZone2);
		foreach (Fielder f in FindObjectsOfType<Fielder>()) {
			float angle = angleInZone(calcShotAngle(ballPosition, f.transform.position), angleZone1);
			if (angle < angleZone2) {
				angles.Add(angle);
			}
		}
		angles.Sort();
		int widest = 0;
		for (int i = 1; i < angles.Count - 1; i++) {
			if (angles[i + 1] - angles[i] > angles[widest + 1] - angles[widest]) {
				widest = i;
			}
		}
		float half = (angles[widest + 1] - angles[widest]) * 0.5f;
		float gapAngle = angles[widest] + half + Random.Range(-1f, 1f) * rangeDeg * half;
		target = pointOnGround(ballPosition, gapAngle, boundaryDistance() * Random.Range(rangeMag * 0.5f, rangeMag));
	}

	/// <summary>
	/// STRAIGHT within 30 degrees of straight down the ground, OFF from 30 to 180 and LEG from 180
	/// to 330.
	/// </summary>
	public CommonInfo.ShotType calcShotType(Vector3 batPos, Vector3 target) {
		float angle = calcShotAngle(batPos, target);
		if (angle <= 30 || angle >= 330) {
			return CommonInfo.ShotType.STRAIGHT;
		}
		if (angle <= 180) {
			return CommonInfo.ShotType.OFF;
		}
		return CommonInfo.ShotType.LEG;
	}

	/// <summary>
	/// The direction from the bat to the target on the ground, in degrees from 0 up to 360: 0 is
	/// straight down the ground and 90 square on the off side.
	/// </summary>
	public float calcShotAngle(Vector3 batPos, Vector3 target) {
		float angle = Mathf.Atan2(target.x - batPos.x, target.z - batPos.z) * Mathf.Rad2Deg;
		if (angle < 0) {
			angle += 360;
		}
		return angle;
	}

	float boundaryDistance() {
		Vector3 boundary = CommonInfo.Instance.boundaryPos.position;
		boundary.y = CommonInfo.Instance.fieldCenter.position.y;
		return Vector3.Distance(boundary, CommonInfo.Instance.fieldCenter.position);
	}

	Vector3 pointOnGround(Vector3 from, float angle, float distance) {
		float radians = angle * Mathf.PI / 180f;
		Vector3 point = from + new Vector3(Mathf.Sin(radians), 0, Mathf.Cos(radians)) * distance;
		point.y = CommonInfo.Instance.fieldCenter.position.y;
		return point;
	}

	// The angle turned by whole turns into the zone that starts at zoneStart.
	float angleInZone(float angle, float zoneStart) {
		while (angle < zoneStart) {
			angle += 360;
		}
		while (angle >= zoneStart + 360) {
			angle -= 360;
		}
		return angle;
	}

	/// <summary>
	/// The angle the batting camera turns to, so that a shot to the screen centre goes where the
	/// simulated result of the ball would. Angles are seen from the camera's start position: 0 is
	/// straight down the ground, positive towards the off side, negative towards the leg side.
	/// Fours, sixes and the gap finder's 7 go into the middle of the widest gap between fielders
	/// (a boundary anywhere in the middle half of it). A wicket goes straight at a fielder, and
	/// 0 to 3 runs go at a fielder, moved towards his neighbour by an eighth of the gap per run.
	/// The wicketkeeper is left out.
	/// </summary>
	public float decideBattingPlacement(int autoSimScore, Vector3 cameraPosition) {
		List<float> angles = new List<float>();
		foreach (Fielder f in FindObjectsOfType<Fielder>()) {
			if (f.transform == CommonInfo.Instance.wicketKeeper) {
				continue;
			}
			Vector3 d = f.transform.position - cameraPosition;
			angles.Add(Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg);
		}
		if (angles.Count == 0) {
			return 0;
		}
		angles.Sort();

		// gaps[i] runs from angles[i] to the next fielder round the circle.
		float[] gaps = new float[angles.Count];
		for (int i = 0; i < angles.Count; i++) {
			gaps[i] = i + 1 < angles.Count ? angles[i + 1] - angles[i] : angles[0] + 360 - angles[i];
		}

		float angle;
		if (autoSimScore == 4 || autoSimScore == 6 || autoSimScore == 7) {
			int widest = 0;
			for (int i = 1; i < gaps.Length; i++) {
				if (gaps[i] > gaps[widest]) {
					widest = i;
				}
			}
			float share = autoSimScore == 7 ? 0.5f : Random.Range(0.25f, 0.75f);
			angle = angles[widest] + gaps[widest] * share;
		}
		else {
			int target = Random.Range(0, angles.Count);
			angle = angles[target];
			if (autoSimScore > 0) {
				float runs = Mathf.Min(3, autoSimScore);
				if (Random.Range(0, 100) < 50) {
					angle += gaps[target] * runs / 8f;
				}
				else {
					angle -= gaps[(target + angles.Count - 1) % angles.Count] * runs / 8f;
				}
			}
		}

		if (angle > 180) {
			angle -= 360;
		}
		else if (angle <= -180) {
			angle += 360;
		}
		return angle;
	}
}
