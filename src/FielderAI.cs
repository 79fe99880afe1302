using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the fielders after a hit ball. Once the ball is in flight its path is worked out from the
/// launch, and every fielder who can reach a point of it before the ball, while the ball is low
/// enough to take, runs there. lowestTime is the earliest such time, which Batsman.startRBW reads
/// once fielderDirectionDone is set. overBoundary tells whether the ball comes down beyond the
/// rope. While the ball is live its first touch of the ground ends Ball.isOnAir.
/// </summary>
public class FielderAI : MonoBehaviour {

	private static FielderAI instance;

	public bool fielderDirectionDone;
	public float lowestTime;
	public bool overBoundary;

	// The highest a fielder can take the ball.
	float reachHeight = 2.2f;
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
			sendFielders(position, velocity);
			fielderDirectionDone = true;
		}
		float ground = CommonInfo.Instance.fieldCenter.position.y;
		while (number == chaseNumber && Ball.Instance.isBallHitStarted) {
			if (ball.position.y <= ground) {
				Ball.Instance.isOnAir = false;
			}
			yield return new WaitForFixedUpdate();
		}
	}

	void sendFielders(Vector3 start, Vector3 velocity) {
		Vector3 center = CommonInfo.Instance.fieldCenter.position;
		float boundaryDistance = flatDistance(center, CommonInfo.Instance.boundaryPos.position);
		float ground = center.y;

		// The ball comes down beyond the rope if it leaves the field before it reaches the ground.
		float boundaryTime = maxChaseTime;
		bool landed = false;
		for (float t = 0; t < maxChaseTime; t += timeStep) {
			Vector3 p = ballAt(start, velocity, t);
			if (!landed && p.y <= ground) {
				landed = true;
			}
			if (flatDistance(center, p) > boundaryDistance) {
				boundaryTime = t;
				overBoundary = !landed;
				break;
			}
		}

		lowestTime = boundaryTime;
		foreach (Fielder f in fielders) {
			if (!f.gameObject.activeInHierarchy) {
				continue;
			}
			NavMeshAgent agent = f.GetComponent<NavMeshAgent>();
			for (float t = 0; t < boundaryTime; t += timeStep) {
				Vector3 p = ballAt(start, velocity, t);
				if (p.y > ground + reachHeight) {
					continue;
				}
				p.y = f.transform.position.y;
				if (runTime(agent, Vector3.Distance(f.transform.position, p)) <= t) {
					f.goChase(p);
					lowestTime = Mathf.Min(lowestTime, t);
					break;
				}
			}
		}
	}

	Vector3 ballAt(Vector3 start, Vector3 velocity, float t) {
		return start + velocity * t + 0.5f * Physics.gravity * t * t;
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
