/*
 * Plays out one delivery's result as a wagon-wheel display. flowWagon swaps the ball over to its
 * wagon trail and canvas, then runs the batting routine that matches the run value. It then closes
 * the ball, refreshes the run rates, and parks and hides the ball. Routine objects drive each
 * step, and every runTask or runFlow suspends until its paired event or sub-flow ends. waitBallEnd
 * fires eventBallEnd once the ball has travelled far enough toward its target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RoutineWagon : MonoBehaviour {

	/// <summary>
	/// Holds whichever RoutineWagon ran its constructor last, and Instance returns it.
	/// </summary>
	private static RoutineWagon instance;

	public RoutineWagon(){
		instance = this;
	}

	public static RoutineWagon Instance {
		get {
			return instance;
		}
	}

	public TrailRenderer trailBall;
	public GameObject ball2DCanvas;
	public Text textBallScore2D;

	float initTrailTime;

	public bool debug;

	// Use this for initialization
	void Start () {
		// With debug set, flowWagonTest runs in an endless loop instead of waiting for a caller.
		if (debug) {
			Routine r = new Routine(this);
			r.Flow = flowWagonTest(r);
			r.startRoutine ();
		}
	}

	int ballCount;

	public IEnumerator flowWagonTest(Routine r){
		while (true) {
			// Unity's integer Random.Range excludes its upper bound, so run falls between -1 and
			// 6, and -1 plays as a wicket.
			int run = Random.Range (-1, 7);
			yield return r.runFlow(flowWagon(r.SubRoutine,run,false,false));
		}
	}

	void OnEnable () {

	}

	public IEnumerator flowWagon(Routine r, int run, bool noBall,bool wideBall){
        initTrailTime = Ball.Instance.trailRender.time;
        trailBall = Ball.Instance.trailRenderWagon;
        Ball.Instance.canvasWagon.gameObject.SetActive(true);
        Ball.Instance.trailRenderWagon.gameObject.SetActive (true);
        Ball.Instance.trailRender.gameObject.SetActive(false);

		// Runs 1 and 2 play the running routine with that count, and -1 plays the wicket. Every
		// other value, such as 0, 4 or 6, only idles the batsman.
		if (run == 1) {
			yield return r.runFlow(MiniMatchSystem.instance.runBetweenWicketRoutine(r.SubRoutine,1));
		} else if (run == 2) {
			yield return r.runFlow(MiniMatchSystem.instance.runBetweenWicketRoutine(r.SubRoutine,2));
		}else if (run == -1) {
			yield return r.runFlow(MiniMatchSystem.instance.wicketRoutine(r.SubRoutine));
		} else {
		    MiniMatchSystem.instance.batsmanIdle();
		}

        // ballEnd is skipped for no-balls and wides.
        if (!noBall && !wideBall) {
			MiniMatchSystem.instance.ballEnd();
		}

		RunRatesDisplay.Instance.updateRunRates ();
		if (run >= 6 || run == -1) {
			if (run > 100) {
				Time.timeScale = timeScale;
				trailBall.time = 0f;
				Ball.Instance.transform.position = CommonInfo.Instance.batPos.position;
				yield return r.runTask (CCUtility.Instance.skipFrame (), CCUtility.Instance.eventCommon);
				yield return r.runTask (CCUtility.Instance.resetBall (), CCUtility.Instance.eventBallReset);
				Ball.Instance.gameObject.SetActive (true);

				trailBall.time = wagonTrailTime;
				Vector3 savedGravity = Physics.gravity;
				Vector3 gravity = Physics.gravity;
				float hitTimeScale = 1f;
				if (run == -1 || run == -6 || run == 4) {
					hitTimeScale = 0.6f;
				}
				else {
					hitTimeScale = 0.4f;
				}
				Physics.gravity = gravity;
				yield return r.runTask (CCUtility.Instance.AIHitBallForRun (run,hitTimeScale), CCUtility.Instance.eventAIHitBallForRun);
				Ball.Instance.startHit ();
				if (run == -1) {
					textBallScore2D.text = "W";
				} else if (run >= 0) {
					textBallScore2D.text = "" + run;
				}

				yield return r.runTask (waitBallEnd(run), eventBallEnd);

				yield return r.runTask (CCUtility.Instance.resetBall (), CCUtility.Instance.eventBallReset);
				Physics.gravity = savedGravity;
			}
		}

		// Zeroing the trail time first stops the jump back to the bat from drawing a streak. The
		// skipped frame lets that move land before the ball is hidden.
		trailBall.time = 0f;
		Ball.Instance.transform.position = CommonInfo.Instance.batPos.position;
		yield return r.runTask (CCUtility.Instance.skipFrame (),CCUtility.Instance.eventCommon);
		Ball.Instance.gameObject.SetActive (false);
        yield return r.runTask(CCUtility.Instance.delay(0.05f), CCUtility.Instance.eventCommon);
    }

	RoutineEvent eventBallEnd = new RoutineEvent();

	public float rotation = 15f;
	public Transform camera;
	public float timeScale = 2f;

	[HideInInspector]
	public float wagonTrailTime = 5f;

	// Update is called once per frame
	void Update () {
		// Turns the 2D score canvas toward the camera every frame.
		ball2DCanvas.transform.LookAt (camera);
	}

	/// <summary>
	/// Heights are flattened, then this waits until the ball's ground distance from the bat reaches
	/// 38% of the bat-to-target distance. For example, a target 60 units away fires the event once
	/// the ball is 22.8 units out. Fours and sixes aim at the boundary, and other runs aim at the
	/// inner circle.
	/// </summary>
	public IEnumerator waitBallEnd(int run){
		yield return 0;
		Vector3 target;
		if (run == 6 || run == 4) {
			target = CommonInfo.Instance.boundaryPos.position;

		} else {
			target = CommonInfo.Instance.innerCircle.position;

		}
		Vector3 batPosition = CommonInfo.Instance.batPos.position;
		batPosition.y = target.y;
		float distanceLeft = 0;
		do {
			yield return new WaitForEndOfFrame ();
			Vector3 ballPosition = Ball.Instance.transform.position;
			ballPosition.y = batPosition.y;

			distanceLeft = Vector3.Distance (batPosition, target)*0.38f - Vector3.Distance (batPosition, ballPosition);

		} while(distanceLeft>0);
		eventBallEnd.trigger ();
	}

	IEnumerator rotateCamera(){
		yield return 0;
		Vector3 pivot = CommonInfo.Instance.fieldCenter.position;
		while (true) {
			// Dividing by timeScale turns scaled frame time back into real time, so the orbit
			// turns at rotation degrees per real second whatever the game speed.
			float time = Time.deltaTime / Time.timeScale;
			camera.position = CCUtility.RotatePointAroundPivot (camera.position, pivot, Quaternion.Euler (0f, rotation * time, 0));
			camera.LookAt (pivot);
			yield return new WaitForEndOfFrame ();
		}
	}
}
