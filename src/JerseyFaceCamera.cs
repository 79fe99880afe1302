using UnityEngine;

public class JerseyFaceCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Faces the RoutineWagon camera only while that object is active.
		if (RoutineWagon.Instance.gameObject.activeInHierarchy) {
			transform.LookAt (RoutineWagon.Instance.camera.transform.position);
		}
	}
}
