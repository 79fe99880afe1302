using UnityEngine;

public class ContinuousSpin : MonoBehaviour {
	
	public float speed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates by speed degrees a second, whatever the frame rate.
		transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
	}
}
