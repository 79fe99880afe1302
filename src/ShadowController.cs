/*
 * Pins the shadow plane to the fixed height shadowY every frame, while its x and z follow wherever
 * it moves.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour {

	public  Transform shadowPlane;
	private Vector3 pos;
	public  float   shadowY = -0.016f;

	void Start () {
		pos = shadowPlane.transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		pos       = shadowPlane.transform.position;
		pos.y     = shadowY;
		shadowPlane.transform.position = pos;

	}
}
