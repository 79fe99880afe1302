using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A fielder, the bowler and the wicketkeeper included. It runs where it is sent with its
/// NavMeshAgent's speed, acceleration and stopping distance. The first fielder to touch a live ball
/// sets FielderCollided, and caughtBall as well when the ball had not yet come down to the ground.
/// </summary>
public class Fielder : MonoBehaviour {
	public static bool caughtBall;
	public static bool FielderCollided;
	public static bool isThrowing;
	public static Fielder focusedFielder;
	public RoutineEvent eventThrow = new RoutineEvent();

	/// <summary>
	/// Turns to the striker's stumps and starts the throw. eventThrow fires at the release, which the
	/// throw clip calls through its event.
	/// </summary>
	public IEnumerator animThrow() {
		Vector3 stumps = CommonInfo.Instance.midStump.position;
		stumps.y = transform.position.y;
		transform.LookAt(stumps);
		GetComponent<Animator>().SetTrigger("switchThrow");
		yield break;
	}

	void eventAnimThrow() {
		eventThrow.trigger();
	}

	Vector3 startPosition;
	Quaternion startRotation;
	Vector3 chaseTarget;
	bool chasing;
	float runSpeed;

	void Start () {
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	void Update () {
		if (!chasing) {
			return;
		}
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		Vector3 toTarget = chaseTarget - transform.position;
		float distance = toTarget.magnitude;
		if (distance <= agent.stoppingDistance) {
			chasing = false;
			runSpeed = 0;
			return;
		}
		// Speeds up by the agent's acceleration up to its speed, and never runs past the target.
		runSpeed = Mathf.Min(agent.speed, runSpeed + agent.acceleration * Time.deltaTime);
		transform.position += toTarget / distance * Mathf.Min(distance, runSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Runs to target on the fielder's own level. Sending him to where he stands stops him there.
	/// </summary>
	public void goChase(Vector3 target) {
		target.y = transform.position.y;
		chaseTarget = target;
		chasing = true;
		if (target != transform.position) {
			transform.LookAt(target);
		}
	}

	/// <summary>
	/// Stops any chase and puts the fielder back where he stood when the scene started.
	/// </summary>
	public void reset() {
		chasing = false;
		runSpeed = 0;
		transform.position = startPosition;
		transform.rotation = startRotation;
	}

	void OnCollisionEnter(Collision other) {
		if (!other.collider.gameObject.GetComponent<Ball>() || !Ball.Instance.isBallHitStarted || FielderCollided) {
			return;
		}
		FielderCollided = true;
		caughtBall = Ball.Instance.isOnAir;
	}
}
