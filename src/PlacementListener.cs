/*
 * Lets the player pick a shot direction by touching a surface tagged CanvasPlacement. After
 * StartListener runs, Update shows targetObject where the pointer ray hits that surface and
 * follows drags. On release it records the screen position, flashes white and triggers
 * eventFinished. If the camera rotation is done and the tutorial is off, it finishes the same way
 * without a release, using the screen centre when nothing was touched.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlacementListener : MonoBehaviour {
	public GameObject targetObject;
	public RoutineEvent eventFinished = new RoutineEvent();
	bool started;
	bool touched;
	public Animator whiteFlash;
	public Vector3 mousePosition;
	public Camera cameraMain;
	public bool didUserSwipe;
	// Use this for initialization
	void Start () {
		
	}
	CameraAnimationManual CameraScript;
	// Update is called once per frame
	void Update () {
		if (!started)
			return;
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit[] hits;
			// RaycastAll collects every hit along the ray, so colliders in front of the placement
			// surface do not stop it being found.
			hits = Physics.RaycastAll (cameraMain.ScreenPointToRay (Input.mousePosition), Mathf.Infinity);
			foreach (RaycastHit hit in hits) {
				if (hit.collider.tag == "CanvasPlacement") {
					//The first raycast hit object with collider tagged canvas is our receiver
					targetObject.SetActive (true);
					targetObject.transform.position = hit.point;
					touched = true;
					mousePosition = Input.mousePosition;
					break;
				}
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			RaycastHit[] hits;
			hits = Physics.RaycastAll (cameraMain.ScreenPointToRay (Input.mousePosition), Mathf.Infinity);
			foreach (RaycastHit hit in hits) {
				if (hit.collider.tag == "CanvasPlacement") {
					mousePosition = Input.mousePosition;
					targetObject.SetActive (false);
					touched = false;
					TutorialV1.getInstance ().deactivateGlow ();
					GetComponent<Image> ().enabled = true;
					whiteFlash.SetTrigger ("Flash");
					eventFinished.trigger ();
					break;
				}
			}
		}
		else if (CameraScript.rotateDone && !MatchSim.Instance.isTutorialOn) {
			if (!touched)
				mousePosition = new Vector2 (Screen.width / 2f, Screen.height / 2f);
			didUserSwipe = false;
			targetObject.SetActive (false);
			touched = false;
			TutorialV1.getInstance ().deactivateGlow ();
			GetComponent<Image> ().enabled = true;
			whiteFlash.SetTrigger ("Flash");
			eventFinished.trigger ();
		}
		if (touched) {
			RaycastHit[] hits;
			hits = Physics.RaycastAll (cameraMain.ScreenPointToRay (Input.mousePosition), Mathf.Infinity);
			foreach (RaycastHit hit in hits) {
				if (hit.collider.tag == "CanvasPlacement") {
					mousePosition = Input.mousePosition;
					didUserSwipe = true;
					targetObject.transform.position = hit.point;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Stores the camera script before started is set, because Update reads rotateDone once it is
	/// running. The touch state is cleared one frame later.
	/// </summary>
	public IEnumerator StartListener(CameraAnimationManual CameraScript)
	{
		this.CameraScript = CameraScript;
		yield return 0;
		started = true;
		touched = false;
		didUserSwipe = false;
	}

	/// <summary>
	/// Hides the Image that both finish paths turn on.
	/// </summary>
	public void reset()
	{
		GetComponent<Image> ().enabled = false;
	}
}
