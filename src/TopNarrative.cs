using UnityEngine;

/// <summary>
/// Holds no state and runs no per-frame logic.
/// </summary>
public class TopNarrative : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
