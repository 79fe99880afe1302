using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The bowling minigame's touch, on the bowling camera. The player taps where the ball should reach
/// the batsman and holds until the red ball is at the centre of the green circle; sliding the finger
/// sideways while holding swings the ball. HitMarker is the green circle and its first child the red
/// ball. minHitPos and maxHitPos mark the wide lines on either side.
/// </summary>
public class UIHitMarker : MonoBehaviour {
	public Vector3 hitPoint;
	public float accuracy;
	public float loft;
	public float totalRotation;
	public GameObject HitMarker;
	public Transform maxHitPos;
	public Transform minHitPos;

	// Seconds of hold that bring the red ball from the green circle's edge to its centre.
	float centreTime = 1f;
	// The red ball's distance from the centre when the finger goes down, in the circle's own units.
	float redBallStart = 0.5f;
	// Swing, in Ball.setSwing's units, for a slide across the whole screen width, and the most a
	// slide gives.
	float rotationPerScreen = 60f;
	float maxRotation = 15f;
	// The Swing Boost card makes the same slide swing the ball twice as much.
	float swingBoost = 2f;

	/// <summary>
	/// The markers are laid out with the last delivery's accuracy, as a percentage. The tap is cast
	/// onto them; hitPoint stays zero when it meets none. The bowler waits in his delivery stride until
	/// the finger is lifted, and the flow ends when he lets the ball go.
	/// </summary>
	public IEnumerator FlowStartUI(Routine r, int autoSimScore, RoutineSingleBall routineSingleBall) {
		Animator animBowler = routineSingleBall.bowlerBallDelivery.GetComponent<Bowler>().animBowler;
		animBowler.speed = 0;

		BowlMarker.Instance.prepareMarkers(autoSimScore, accuracy * 100);
		hitPoint = Vector3.zero;
		totalRotation = 0;

		while (!Input.GetMouseButtonDown(0)) {
			yield return r.runTask(skipFrame());
		}
		Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		foreach (RaycastHit hit in Physics.RaycastAll(ray, Mathf.Infinity)) {
			if (hit.collider.GetComponent<HitMarkerCollision>() != null) {
				hitPoint = hit.point;
				HitMarker.transform.position = hitPoint;
				HitMarker.SetActive(true);
				break;
			}
		}

		// The red ball crosses the circle: it reaches the centre after centreTime and goes on out
		// the other side.
		Transform redBall = HitMarker.transform.GetChild(0);
		float holdTime = 0;
		float lastX = Input.mousePosition.x;
		float perScreen = rotationPerScreen * (CardEffect.Instance.getActiveCardEffect(Cards.ActiveCards.SWING_BOOST_BOWLING) ? swingBoost : 1);
		while (Input.GetMouseButton(0)) {
			yield return r.runTask(skipFrame());
			holdTime += Time.deltaTime;
			totalRotation += (Input.mousePosition.x - lastX) / Screen.width * perScreen;
			lastX = Input.mousePosition.x;
			redBall.localPosition = new Vector3(redBallStart * (1 - holdTime / centreTime), 0, 0);
		}

		// Accuracy is 1 for a release with the red ball at the centre and falls to 0 at the circle's
		// edge. Loft grows with the hold, 0.5 at the centre.
		accuracy = Mathf.Max(0, 1 - Mathf.Abs(1 - holdTime / centreTime));
		loft = Mathf.Min(1, holdTime / (2 * centreTime));
		totalRotation = Mathf.Max(-maxRotation, Mathf.Min(maxRotation, totalRotation));

		Coroutine delivery = r.runTask(routineSingleBall.BowlUserActDelivery());
		animBowler.speed = 1;
		yield return delivery;
	}

	/// <summary>
	/// How much of the most swing the slide gave, 0 to 1, whichever way.
	/// </summary>
	public float getSwingPercentile() {
		return Mathf.Abs(totalRotation) / maxRotation;
	}

	IEnumerator skipFrame() {
		yield return new WaitForEndOfFrame();
	}
}
