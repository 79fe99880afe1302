/*
 * Tracks the state of a single bowled ball. startHit records where the hit began, marks the ball
 * live and airborne, and clears the Fielder catch and collision flags. stopHit marks the ball dead
 * again. setSwing steers the pitch physics material's second friction direction by the sign of the
 * swing. The reset coroutine drops the rigidbody's motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour {
	/// <summary>
	/// Set by the first Ball whose Start runs; later instances leave it unchanged.
	/// </summary>
	private static Ball instance;
	public bool isDead = true;
	public PhysicMaterial pitchPhysicsMaterial;
	Vector3 startFriction;
	public bool isOnAir = false;
	public bool isBallHitStarted;
	public float swing;
	public float maxDeviationSwing = 2.0f;
	public float minDeviationSwing;
	public TrailRenderer trailRender;
	public TrailRenderer trailRenderWagon;
	public GameObject canvasWagon;
	[HideInInspector]
	public Vector3 initPosition;

	public static Ball Instance {
		get {
			return instance;
		}
	}
	void Start () {
		if(instance == null) {
			instance = this;
		}
		// Captured once, so each setSwing call starts from the original y and z components and
		// only overrides x.
		startFriction = pitchPhysicsMaterial.frictionDirection2;
	
	}

	public void startHit(){
		initPosition = transform.position;
		isOnAir = true;
		isBallHitStarted = true;
		Fielder.caughtBall = false;
		Fielder.FielderCollided = false;
		isDead = false;
	}

	public void stopHit(){
		isBallHitStarted = false;
		isDead = true;
	}
	void Update () {
	
	}

	public void setSwing(float swing) {
		this.swing = swing;
		Vector3 friction = startFriction;
		float swingX = Mathf.Abs(swing);
		float deviation = Utility.range(0,15,minDeviationSwing,maxDeviationSwing, swingX);

        // Only the sign matters for direction: swing -3 gives friction.x 1, swing 4 gives -1, and
        // swing 0 gives 0.
        if (swing < 0) {
			friction.x = 1;	
		}else if(swing > 0){
			friction.x = -1;
		}else {
			friction.x = 0;
		}
		pitchPhysicsMaterial.frictionDirection2 = friction;
	
	}

	public IEnumerator reset() {
		// Holding the body kinematic for one physics step discards pending motion before both
		// velocities are zeroed.
		rigidbody.isKinematic = true;
		yield return new WaitForFixedUpdate();
		
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}	
}
