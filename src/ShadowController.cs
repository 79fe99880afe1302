using UnityEngine;

public class ShadowController : MonoBehaviour {

	public  Transform shadowPlane;
	private Vector3 t;
	public  float   shadowY = -0.016f;

	void Start () {
		t = shadowPlane.transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The shadow plane follows x and z but is pinned to shadowY.
		t         = shadowPlane.transform.position;
		t.y       = shadowY;
		shadowPlane.transform.position = t;

	}
}
