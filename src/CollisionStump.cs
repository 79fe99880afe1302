using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sits on the striker's stumps. collidedStumps is set when the ball hits a stump (Stump) and
/// cleared by Stump.resetALL.
/// </summary>
public class CollisionStump : MonoBehaviour {

	public static bool collidedStumps;

	private static CollisionStump instance;

	public CollisionStump() {
		instance = this;
	}

	public static CollisionStump Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// Breaks the stumps without a ball hitting them, as a hit would: gravity pulls them down
	/// until Stump rests them on the ground.
	/// </summary>
	public void breakStumps() {
		collidedStumps = true;
		foreach (Stump st in GetComponentsInChildren<Stump>()) {
			st.GetComponent<Rigidbody>().useGravity = true;
		}
		AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.STUMP_BREAK);
	}
}
