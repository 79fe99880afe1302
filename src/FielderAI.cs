using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the fielders after a hit ball. Once the ball is in flight its path is worked out from the
/// launch: it flies, lands, and then rolls along the ground, slowed by the field's friction, until
/// it stops. Every fielder who can reach a point of it before the ball, while the ball is low
/// enough to take, runs there; if nobody can and the ball stops on the field, the nearest fielder
/// fetches it. lowestTime is the earliest such time, which Batsman.startRBW reads once
/// fielderDirectionDone is set. overBoundary tells whether the ball comes down beyond the rope.
/// While the ball is live its first touch of the ground ends Ball.isOnAir, and each time it is on
/// the ground the fielders are sent again along the rest of its run.
/// </summary>
public class FielderAI : MonoBehaviour {

	private static FielderAI instance;

	public bool fielderDirectionDone;
	public float lowestTime;
	public bool overBoundary;

	// The highest a fielder can take the ball.
	float reachHeight = 2.2f;
	// The field's friction, which slows the ball as it runs along the ground.
	float groundFriction = 0.05f;
	// How close to the ground the ball's underside counts as touching it.
	float groundContact = 0.01f;
	// A ball slower than this has not been hit yet.
	float launchSpeed = 2.0f;
	float maxChaseTime = 10.0f;
	float timeStep = 0.02f;

	Fielder[] fielders;
	// Raised by every call, reset and cancel, so an older chase stops following the ball.
	int chaseNumber;

	public FielderAI() {
		instance = this;
	}

	public static FielderAI Instance {
		get {
			return instance;
		}
	}

	void Start () {
		findFielders();
	}

	void findFielders() {
		if (fielders == null) {
			fielders = FindObjectsOfType<Fielder>();
		}
	}

	public void reset() {
		chaseNumber++;
		fielderDirectionDone = false;
		lowestTime = 0;
		overBoundary = false;
	}

	/// <summary>
	/// Every fielder back at his place at once.
	/// </summary>
	public void resetDirectly() {
		chaseNumber++;
		findFielders();
		foreach (Fielder f in fielders) {
			f.reset();
		}
	}

	/// <summary>
	/// Called right after the hit. fielderDirectionDone stays false until the fielders are sent.
	/// </summary>
	public void callUponFielders() {
		chaseNumber++;
		fielderDirectionDone = false;
		overBoundary = false;
		findFielders();
		StartCoroutine(chaseBall(chaseNumber));
	}

	/// <summary>
	/// The ball has ended: the fielders stop where they are.
	/// </summary>
	public void cancelFielders() {
		chaseNumber++;
		findFielders();
		foreach (Fielder f in fielders) {
			f.goChase(f.transform.position);
		}
	}

	IEnumerator chaseBall(int number) {
		Transform ball = Ball.Instance.transform;
		Vector3 position = ball.position;
		Vector3 velocity = Vector3.zero;
		// The hit force acts on the next physics step, and a delayed hit later still, so the
		// launch is read from the ball's own movement.
		while (number == chaseNumber && velocity.magnitude < launchSpeed) {
			yield return new WaitForFixedUpdate();
			velocity = (ball.position - position) / Time.fixedDeltaTime;
			position = ball.position;
		}
		if (number == chaseNumber) {
			lowestTime = sendFielders(position, velocity, boundaryTime(position, velocity));
			fielderDirectionDone = true;
		}
		float ground = groundLevel();
		while (number == chaseNumber && Ball.Instance.isBallHitStarted) {
			if (ball.position.y <= ground + groundContact) {
				Ball.Instance.isOnAir = false;
				velocity.y = 0;
				sendFielders(ball.position, velocity, boundaryTime(ball.position, velocity));
			}
			position = ball.position;
			yield return new WaitForFixedUpdate();
			velocity = (ball.position - position) / Time.fixedDeltaTime;
		}
	}

	/// <summary>
	/// The time the ball crosses the rope, or maxChaseTime if it stops short of it. Sets
	/// overBoundary when the ball leaves the field before it reaches the ground.
	/// </summary>
	float boundaryTime(Vector3 start, Vector3 velocity) {
		Vector3 center = CommonInfo.Instance.fieldCenter.position;
		float boundaryDistance = flatDistance(center, CommonInfo.Instance.boundaryPos.position);
		float landing = landingTime(start, velocity);
		for (float t = 0; t < maxChaseTime; t += timeStep) {
			if (flatDistance(center, ballAt(start, velocity, t)) > boundaryDistance) {
				overBoundary = t < landing;
				return t;
			}
		}
		overBoundary = false;
		return maxChaseTime;
	}

	/// <summary>
	/// Sends every fielder who can get to a point of the ball's run before the ball, up to endTime,
	/// and returns the earliest time one of them gets there. If nobody can and the ball stops on
	/// the field, the nearest fielder runs to where it stops, and the time is his.
	/// </summary>
	float sendFielders(Vector3 start, Vector3 velocity, float endTime) {
		float ground = groundLevel();
		float stopTime = landingTime(start, velocity) + flatSpeed(velocity) / rollDeceleration();
		float lowest = endTime;
		bool sent = false;
		Fielder nearest = null;
		float nearestTime = 0;
		Vector3 rest = ballAt(start, velocity, stopTime);
		foreach (Fielder f in fielders) {
			if (!f.gameObject.activeInHierarchy) {
				continue;
			}
			NavMeshAgent agent = f.GetComponent<NavMeshAgent>();
			for (float t = 0; t < endTime && t < stopTime; t += timeStep) {
				Vector3 p = ballAt(start, velocity, t);
				if (p.y > ground + reachHeight) {
					continue;
				}
				p.y = f.transform.position.y;
				if (runTime(agent, Vector3.Distance(f.transform.position, p)) <= t) {
					f.goChase(p);
					lowest = Mathf.Min(lowest, t);
					sent = true;
					break;
				}
			}
			rest.y = f.transform.position.y;
			float fetchTime = runTime(agent, Vector3.Distance(f.transform.position, rest));
			if (nearest == null || fetchTime < nearestTime) {
				nearest = f;
				nearestTime = fetchTime;
			}
		}
		if (!sent && stopTime < endTime && nearest != null) {
			nearest.goChase(rest);
			lowest = Mathf.Max(stopTime, nearestTime);
		}
		return lowest;
	}

	/// <summary>
	/// Where the ball is t seconds after start: in flight under gravity until it comes down to the
	/// ground, then running straight on along it, slowing until it stops.
	/// </summary>
	Vector3 ballAt(Vector3 start, Vector3 velocity, float t) {
		float landing = landingTime(start, velocity);
		if (t <= landing) {
			return start + velocity * t + 0.5f * Physics.gravity * t * t;
		}
		Vector3 p = start + velocity * landing + 0.5f * Physics.gravity * landing * landing;
		p.y = groundLevel();
		float speed = flatSpeed(velocity);
		if (speed == 0) {
			return p;
		}
		float roll = Mathf.Min(t - landing, speed / rollDeceleration());
		Vector3 direction = new Vector3(velocity.x, 0, velocity.z) / speed;
		return p + direction * (speed * roll - 0.5f * rollDeceleration() * roll * roll);
	}

	/// <summary>
	/// Seconds until the ball's centre comes down to the ground, or 0 if it is there already.
	/// </summary>
	float landingTime(Vector3 start, Vector3 velocity) {
		float height = start.y - groundLevel();
		float g = -Physics.gravity.y;
		if (height <= 0) {
			return 0;
		}
		return (velocity.y + Mathf.Sqrt(velocity.y * velocity.y + 2 * g * height)) / g;
	}

	float rollDeceleration() {
		return groundFriction * -Physics.gravity.y;
	}

	// The height of the ball's centre when it lies on the ground.
	float groundLevel() {
		return CommonInfo.Instance.fieldCenter.position.y + Ball.Instance.GetComponent<SphereCollider>().radius;
	}

	float flatSpeed(Vector3 velocity) {
		velocity.y = 0;
		return velocity.magnitude;
	}

	/// <summary>
	/// Seconds to run a distance from standing, speeding up at the agent's acceleration to its speed.
	/// </summary>
	float runTime(NavMeshAgent agent, float distance) {
		float speedUpDistance = agent.speed * agent.speed / (2 * agent.acceleration);
		if (distance <= speedUpDistance) {
			return Mathf.Sqrt(2 * distance / agent.acceleration);
		}
		return agent.speed / agent.acceleration + (distance - speedUpDistance) / agent.speed;
	}

	float flatDistance(Vector3 a, Vector3 b) {
		a.y = b.y;
		return Vector3.Distance(a, b);
	}
}
