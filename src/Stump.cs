/*
 * Lets a stump fall when the ball hits it and puts it back on request. Start records the stump's
 * starting pose. A ball hit switches gravity on and sets the shared CollisionStump.collidedStumps
 * flag, and resetALL clears that flag and restores every stump in the scene.
 */
using UnityEngine;
using System.Collections;

public class Stump : MonoBehaviour {

	Quaternion rotationStart;
	Vector3 positionStart;

	public bool enableOnGround;
	public float minY = -0.1f;

	void Start () {
		rotationStart = transform.rotation;
		positionStart = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (enableOnGround) {
			// With enableOnGround set, a stump sinking below minY is clamped to that height and
			// frozen as kinematic.
			if (transform.position.y < minY) {
				Vector3 pos = transform.position;
				pos.y = minY;
				transform.position = pos;
				GetComponent<Rigidbody> ().isKinematic = true;
			}
		}
	}

	public void reset(){
		StartCoroutine (routineReset());
	}

	/// <summary>
	/// Gravity stays off after a reset until the next ball hit. The body is held kinematic for one
	/// physics step before its velocities are zeroed and its start pose is restored.
	/// </summary>
	public IEnumerator routineReset(){
		GetComponent<Rigidbody> ().useGravity = false;
		GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForFixedUpdate ();
		GetComponent<Rigidbody> ().isKinematic = false;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
		transform.rotation = rotationStart;
		transform.position = positionStart;

	}

	public static void resetALL(){
		CollisionStump.collidedStumps = false;
		Stump[] stumps = GameObject.FindObjectsOfType<Stump> ();
		foreach (Stump st in stumps) {
			st.reset ();
		}
	}

	void OnCollisionEnter(Collision other){
		if (other.collider.gameObject.GetComponent<Ball> ()) {
			GetComponent<Rigidbody> ().useGravity = true;
			CollisionStump.collidedStumps = true;
			Debug.LogError ("Ball Hit the stump: " + name);		
			AudioManagerTest.getInstance ().playMinigameSound (AudioManagerTest.MinigameSounds.STUMP_BREAK);
		}
	}

}
