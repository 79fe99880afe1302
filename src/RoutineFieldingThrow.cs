/*
 * Runs one run-out minigame as a coroutine: it picks a random fielder near the inner circle,
 * launches the ball toward them, and slows both batsmen by a skill-based factor while they run. It
 * then waits for the player's accuracy and loft input from uiFieldingThrow and throws the ball at
 * the middle stump, offset by that input. Flow drives everything in order and hands control
 * between steps through Routine tasks. Helper coroutines signal completion by triggering the
 * shared eventCommon. The result is a wicket count that decides which illustration plays and which
 * analytics events are logged.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoutineFieldingThrow : MonoBehaviour
{
	public bool switchCamera;
	/// <summary>
	/// Shared completion signal: delay, resetBall, waitForBallEnd, waitForTap and TutorialRoutine
	/// each end by calling trigger on it, and Flow passes it to routine.runTask alongside them.
	/// </summary>
	private RoutineEvent eventCommon = new RoutineEvent();
	public RoutineSingleBall routineSingleBall;
	public UIFieldingThrow uiFieldingThrow;
	public FielderAI fielderAI;
	public BowlArea bowlArea;
	public Transform AIHitZone;

	public Camera cameraTopView;
	public Camera cameraView;
	public GameObject cameraContainer;
	public CameraAnimationManual CameraRotate;
	public Animator animCamera;//For Animating Camera Only
	/// <summary>
	/// Camera container pose captured in Start; Flow and followFielderCam restore it before each
	/// follow call, so every frame's camera placement starts from the same pose.
	/// </summary>
	private Quaternion rotationCameraStart;
	private Vector3 positionCameraStart;

	public float trailThrowTime = 0.35f;
	public float bowlSpeed = 200f;
	public float AIBatsmanMaxPower = 200f;
	public float zoomOutTime = 2f;
	private bool isStartNewInnings = false;
	private bool isBestScorer = false;
	private bool tutorialFirstTime = true;
	public float timeAfterMG = 1f;
	public float maxLoftNessDeviation = 0.15f;
	public float maxAccuracyDeviation = 0.15f;
	public float greenOutP = 80f;
	public float redSixP = 40f;
	private bool missed;

	public Transform boundary;
	public Transform fieldCenter;
	public Transform innerCircle;
	public Transform zeroCircle;
	public Text textRun;

	public Fielder testFielder;
	private int totalRun;
	public int totalWicket;
	private int totalBall;
	private int bestScore = 0;
	private bool batsmanDone = false;
	/// <summary>
	/// Set by applyAccurary when the aim is good enough and cleared by resetInnings; declareRun
	/// counts it as a wicket even if no stump collision was recorded.
	/// </summary>
	private bool performedBest = false;

	private bool isTapped = false;
	public Text textTapToStart;

	/// <summary>
	/// Holds the fielder approach point during the first launch, then the offset stump aim that
	/// waitForBallEnd measures against.
	/// </summary>
	private Vector3 targetPoint;

	public float angleDevX = 0f;
	public float angleDevY = 0f;

	private bool camFinished = false;
	/// <summary>
	/// Original batsman and runner move and animator speeds, saved by callRBW before scaling and
	/// written back near the end of Flow.
	/// </summary>
	private float speedB;
	private float speedR;
	private float speedAnimB;
	private float speedAnimR;

	private bool cameraAnimRunning = false;

	/// <summary>
	/// Scores the throw after waitForBallEnd has set batsmanDone. If the runner had not finished, a
	/// wicket is counted when the stumps were hit or performedBest is set; otherwise nothing is
	/// added.
	/// </summary>
	public void declareRun()
	{	
		string text;

		if (!batsmanDone) {
			if (CollisionStump.collidedStumps) {
				text = string.Empty;
				totalWicket++;


				CollisionStump.Instance.breakStumps ();

			} else {
				if (performedBest) {
					text = string.Empty;
					totalWicket++;
					CollisionStump.Instance.breakStumps ();
				} else {
					text = string.Empty;
				}
			}
		} else {
			
			text = string.Empty;
		}

		// totalBall advances whatever the outcome, and the fielder's success trigger fires once
		// any wicket exists in this innings.
		totalBall++;

		textRun.text = text;
		textRun.enabled = true;

		if (totalWicket > 0)
			testFielder.gameObject.GetComponent<Animator> ().SetTrigger("switchThrowSuccess");

	}
		
	/// <summary>
	/// Flashes the text yellow count times, restoring the previous colour after each flash; with
	/// count 3 and 0.62 s halves, this takes about 3.72 s.
	/// </summary>
	private IEnumerator hightlightText(Text text, int count)
	{
		float stepTime = 0.62f;
		while (count-- > 0) {
			Color c = text.color;
			text.color = Color.yellow;
			yield return new WaitForSeconds (stepTime);
			text.color = c;
			yield return new WaitForSeconds (stepTime);
		}
	}

	protected IEnumerator delay(float sec)
	{
		// Waits the given seconds, then signals eventCommon so the waiting runTask in Flow
		// resumes.
		yield	return	new	WaitForSeconds(sec);
		eventCommon.trigger();
	}

	void Start()
	{	
		// Cached once at scene start; later camera moves are always computed from this baseline.
		rotationCameraStart = cameraContainer.transform.rotation;
		positionCameraStart = cameraContainer.transform.position;
	}

	public void startNewInnings()
	{
		isStartNewInnings = true;
	}

	private void resetInnings()
	{
		textRun.enabled = false;
		totalRun = 0;
		totalBall = 0;
		totalWicket = 0;
		isBestScorer = false;
		performedBest = false;
	}

	protected IEnumerator resetBall()
	{
		// Finishes the ball's own reset coroutine before signalling eventCommon.
		yield return StartCoroutine(Ball.Instance.reset());
		eventCommon.trigger();
	}

	protected IEnumerator waitForBallEnd()
	{
		Vector3 v = fieldCenter.transform.position;
		v.y = Ball.Instance.transform.position.y;
		// Keeps waiting until the stumps are hit or the ball is farther from the thrower than the
		// aim point is, plus 0.5. A ball landing beyond the aim point therefore ends the wait as a
		// miss.
		while (!CollisionStump.collidedStumps && Vector3.Distance(Ball.Instance.transform.position, testFielder.transform.position) < 0.5f + Vector3.Distance(testFielder.transform.position, targetPoint))
		{
			yield return new WaitForEndOfFrame();
		}

		// batsmanDone must be read before declareRun, which branches on it.
		batsmanDone = CommonInfo.Instance.runner.GetComponent<Batsman>().AgentDone();
		CommonInfo.Instance.wicketKeeper.gameObject.GetComponent<Fielder>().reset();
		declareRun();
		eventCommon.trigger();
	}

	/// <summary>
	/// Only records the release of the primary button; waitForTap consumes the flag.
	/// </summary>
	void Update () {
		if(Input.GetMouseButtonUp(0))
		{
			isTapped = true;
		}
	}

	IEnumerator waitForTap()
	{
		textTapToStart.gameObject.SetActive(true);
		// Clears any tap made before the prompt appeared, so only a tap made while it is shown
		// counts.
		isTapped = false;

		while (!isTapped) {
			yield return new WaitForEndOfFrame ();
		}

		textTapToStart.gameObject.SetActive(false);
		eventCommon.trigger();
	}

	public IEnumerator Flow(Routine routine, GameObject canvasMinigame)
	{
		CCAnalytics.Instance.logTimedEventStart(CC_EVENTS_RUNOUT.RUNOUT.ToString());
		if (MatchSim.Instance.isTutorialOn && !TutorialV1.getInstance ().checkTutorialCompleteRunout ()
			&& !TutorialV1.getInstance ().runoutTutorialDone && TutorialV1.getInstance ().runoutSuccessMode) {
			TutorialV1.getInstance ().enableSuccessPanelVisibility (true);
		}

		textRun.enabled = false;
		resetInnings();

		// Lowered gravity also enters both launch-impulse formulas below, so the ball flight times
		// assume this value.
		Physics.gravity = new Vector3(0f, -3f, 0f);

		Stump.resetALL();
		fielderAI.resetDirectly();
		Fielder[] fielders = FindObjectsOfType(typeof(Fielder)) as Fielder[];

		// Random.Range with int arguments excludes the upper bound, so every index is valid for a
		// non-empty array.
		int randomIndex = UnityEngine.Random.Range(0, fielders.Length);
		testFielder = fielders[randomIndex];
		Vector3 fc = CommonInfo.Instance.fieldCenter.position;
		fc.y = testFielder.transform.position.y;
		// Radius allowed for the chosen fielder is 4/3 of the inner-circle distance, for example
		// 40 when the inner circle is 30 from the centre.
		float allowedDistance = Vector3.Distance(CommonInfo.Instance.fieldCenter.position, CommonInfo.Instance.innerCircle.transform.position) * 40f / 30f;
		// Rerolls until the fielder is neither bowler nor keeper and is within allowedDistance.
		// This never ends if no fielder qualifies, and an empty fielders array throws at the index
		// above.
		while (testFielder.transform == CommonInfo.Instance.bowler 
			|| testFielder.transform == CommonInfo.Instance.wicketKeeper
			|| Vector3.Distance(testFielder.transform.position, fc) > allowedDistance) {
			randomIndex = UnityEngine.Random.Range (0, fielders.Length);
			testFielder = fielders[randomIndex];
			// The centre's height follows each candidate so the distance test ignores any vertical
			// gap between fielder and centre.
			fc.y = testFielder.transform.position.y;
		}
		missed = false;

		if(switchCamera)
		{
			cameraContainer.gameObject.SetActive(true);
			cameraTopView.gameObject.SetActive(false);
		}

		yield return routine.runTask(CCUtility.Instance.BallTrailReset(
			CommonInfo.Instance.batsman.transform.position + new Vector3(0f, 0.1f, 0.1f), 0.5f), CCUtility.Instance.eventBallTrailReset);

		if (MatchSim.Instance.isTutorialOn && 
			!TutorialV1.getInstance ().checkTutorialCompleteRunout ()
			&& !TutorialV1.getInstance ().runoutTutorialDone) {
			// The first run shows the tutorial directly. Later runs first ask through a popup,
			// wait frame by frame until it is answered, and replay the tutorial only if the player
			// chooses to continue.
			if(!tutorialFirstTime){
				TutorialV1.getInstance ().enableSuccessPanelVisibility (false);
				TutorialConfirmationPopup.getInstance ().tutorialConfirmPopup.SetActive (true);
				TutorialConfirmationPopup.getInstance ().confirmationDone = false;
				while (!TutorialConfirmationPopup.getInstance ().confirmationDone) {
					yield return routine.runTask(CCUtility.Instance.skipFrame ());
				}
				TutorialV1.getInstance ().enableSuccessPanelVisibility (true);
				if (TutorialConfirmationPopup.getInstance ().tutorialContinueDecision) {
					yield return routine.runTask (TutorialRoutine ());	
				}	
			}else{
				tutorialFirstTime = false;
				yield return routine.runTask (TutorialRoutine (), eventCommon);	
			}
		}
		Vector3 force = new Vector3();
		float boundaryDist = Vector3.Distance(CommonInfo.Instance.fieldCenter.position, CommonInfo.Instance.boundaryPos.position);
		targetPoint = testFielder.transform.position;

		Vector3 stumpToFielder = testFielder.transform.position - CommonInfo.Instance.batPos.position;
		float fielderDistance = stumpToFielder.magnitude;

		// Aims the first launch 70% of the way from the bat position toward the fielder, for
		// example 14 units out for a fielder 20 away.
		targetPoint = CommonInfo.Instance.batPos.position + stumpToFielder.normalized * fielderDistance * 0.7f;
		Vector3 d = targetPoint - Ball.Instance.transform.position;
		// Flight time grows with distance relative to the boundary but is at least 0.6 s; with the
		// boundary 60 away, a 30-unit hop takes 0.75 s and a 20-unit hop would give 0.5 and is
		// raised to 0.6.
		float t = Mathf.Max(0.6f, 1.5f * d.magnitude / boundaryDist);
		float m = Ball.Instance.rigidbody.mass;
	
		// Impulse that makes a ball starting at rest reach d after t seconds under gravity:
		// velocity is d/t minus g·t/2. With d=(0,0,6), t=1 and g=(0,-3,0), the velocity is
		// (0,1.5,6), rising and returning to its start height after one second.
		force = (m / t) * (d - 0.5f * Physics.gravity * t * t);
		Ball.Instance.rigidbody.AddForce(force, ForceMode.Impulse);

		Fielder.isThrowing = true;
		Fielder.focusedFielder = testFielder;
		Ball.Instance.startHit();

		cameraContainer.transform.rotation = rotationCameraStart;
		cameraContainer.transform.position = positionCameraStart;
		cameraAnimRunning = true;
		
		float bd = Vector3.Distance(CommonInfo.Instance.boundaryPos.position, CommonInfo.Instance.midStump.position);
		// Starts both batsmen running before the camera sweep, so they are moving while the
		// fielder collects the ball.
		callRBW();

		// Integer overload yields -3 to 2. Zero becomes 1, so the angle is never zero, and the
		// sign used below is always +1 or -1.
		float targetAngle = UnityEngine.Random.Range(-3,3);
		if (targetAngle == 0)
			targetAngle = 1f;

		float p = 0;

		// About one second of camera sweep behind the fielder, advancing p by frame time each
		// step.
		while (p <= 1f) {

			float angleDeviation = Utility.range(0f, 1f, 10*targetAngle/Mathf.Abs(targetAngle), targetAngle, p);
			p += Time.deltaTime;


			cameraContainer.transform.rotation = rotationCameraStart;
			cameraContainer.transform.position = positionCameraStart;
			CameraRotate.followFielderFromBehind(cameraContainer, testFielder, 0.75f, angleDeviation, new Vector3(0f, 0.6f, 0f));
			yield return routine.runTask(CCUtility.Instance.skipFrame(), CCUtility.Instance.eventCommon);
		}


		// Waits until the fielder collides with the ball before showing the throw marker and input
		// UI.
		while (!Fielder.FielderCollided) {
			yield return routine.runTask(CCUtility.Instance.skipFrame(), CCUtility.Instance.eventCommon);
		}


		StartCoroutine (AudioManagerTest.getInstance ().focusStart ());

		uiFieldingThrow.showThrowMarker(testFielder.transform);
		yield return routine.runFlow(uiFieldingThrow.FlowStartUI(routine.SubRoutine));

		// UI values are scaled by 1/100, so 75 becomes 0.75.
		float accuracy = uiFieldingThrow.accuracy / 100f;
		float loft = uiFieldingThrow.loft / 100f;

		CCAnalytics.Instance.logEventWithParams (CC_EVENTS_RUNOUT.RUN_OUT_ACCURACY.ToString(),
			new Dictionary<string, string>() { { "runOutLoft", ""+loft},
				{ "runOutAccuracy", ""+accuracy}
			});
		targetPoint = CommonInfo.Instance.midStump.position;
		if (accuracy == 0f || loft == 0f) {
			targetPoint = CommonInfo.Instance.midStump.position;
		}

		// Accuracy is applied before loft; it also sets performedBest, which declareRun reads
		// later.
		applyAccurary (ref targetPoint, accuracy);
		applyLoftness (ref targetPoint, loft);

		// Cleared just before the throw so waitForBallEnd and declareRun react only to a hit from
		// this throw.
		CollisionStump.collidedStumps = false;


		yield return routine.runTask(testFielder.animThrow(), testFielder.eventThrow);

		yield return routine.runTask(CCUtility.Instance.BallTrailReset(
			testFielder.transform.position + (CommonInfo.Instance.midStump.position - testFielder.transform.position).normalized * 0.1f + new Vector3(0f, 0.01f, 0f), trailThrowTime), CCUtility.Instance.eventBallTrailReset);

		force = new Vector3();
		d = targetPoint - Ball.Instance.transform.position;
		boundaryDist = Vector3.Distance(CommonInfo.Instance.fieldCenter.position, CommonInfo.Instance.boundaryPos.position);
		// Same ballistic impulse as the first launch, with factor 1.3 and a 0.5 s minimum flight
		// time.
		t = Mathf.Max(0.5f, 1.3f * d.magnitude/ boundaryDist);
		m = Ball.Instance.rigidbody.mass;
		force = (m / t) * (d - 0.5f * Physics.gravity * t * t);


		Ball.Instance.rigidbody.AddForce(force, ForceMode.Impulse);
		StartCoroutine (AudioManagerTest.getInstance ().focusRelease ());
		yield return routine.runTask(waitForBallEnd(), eventCommon);

		Ball.Instance.stopHit();
		Ball.Instance.gameObject.SetActive (false);
		cameraAnimRunning = false;

		if (totalWicket == 0)
		{
			AudioManagerTest.getInstance ().playCrowdBoo ();
		}

		if (MatchSim.Instance.isTutorialOn &&
			!TutorialV1.getInstance ().checkTutorialCompleteRunout ()
			&& !TutorialV1.getInstance ().runoutTutorialDone) {
			if (TutorialV1.getInstance ().runoutSuccessMode) {
				TutorialV1.getInstance ().runoutSuccessCount++;
				TutorialV1.getInstance ().updateRunoutSuccessTexts ();
			}
			if (TutorialV1.getInstance ().checkTutorialCompleteRunout ()) {
				TutorialV1.getInstance ().runoutTutorialDone = true;
			}
		}

		// Any wicket plays the run-out illustration. Otherwise SAFE plays when the runner had
		// finished, and RUN_OUT_MISS plays when the runner was still short.
		if (totalWicket >= 1)
		{
			CCAnalytics.Instance.logEventWithParams (CC_EVENTS_RUNOUT.RUN_OUT_RESULT.ToString (),
				new Dictionary<string, string> () {
					{ "runOutResult", "OUT"}
				});
			CCAnalytics.Instance.logEventWithParams (CC_EVENTS_RUNOUT.BATSMAN_SAFE.ToString (),
				new Dictionary<string, string> () {
					{ "batsmanSafe", "NO"}
				});
			yield return routine.runTask(delay(timeAfterMG), eventCommon);
			canvasMinigame.gameObject.SetActive (false);
			TutorialV1.getInstance ().enableSuccessPanelVisibility (false);

			yield return routine.runFlow(IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine, IllustrationScript.IllustrationType.RUNOUT));

		}
		else
		{
			CCAnalytics.Instance.logEventWithParams (CC_EVENTS_RUNOUT.RUN_OUT_RESULT.ToString (),
				new Dictionary<string, string> () {
					{ "runOutResult", "NOT_OUT"}
				});
			yield return routine.runTask(delay(timeAfterMG), eventCommon);
			canvasMinigame.gameObject.SetActive (false);
			TutorialV1.getInstance ().enableSuccessPanelVisibility (false);

            if (batsmanDone)
            {
				CCAnalytics.Instance.logEventWithParams (CC_EVENTS_RUNOUT.BATSMAN_SAFE.ToString (),
					new Dictionary<string, string> () {
						{ "batsmanSafe", "YES"}
					});
                yield return routine.runFlow(IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine, IllustrationScript.IllustrationType.SAFE));
            }
            else
            {
				CCAnalytics.Instance.logEventWithParams (CC_EVENTS_RUNOUT.BATSMAN_SAFE.ToString (),
					new Dictionary<string, string> () {
						{ "batsmanSafe", "NO"}
					});
                yield return routine.runFlow(IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine, IllustrationScript.IllustrationType.RUN_OUT_MISS));
            }

		}

		if (MatchSim.Instance.isTutorialOn) {
			TutorialV1.getInstance ().enableSuccessPanelVisibility (false);
			if (TutorialV1.getInstance ().checkTutorialCompleteRunout ()
				&& !TutorialV1.getInstance ().runoutCompleteDisplayed) {
				yield return routine.runTask (TutorialV1.getInstance ().runoutCompleteRoutine ());	
			}
		}

		// Restores the speeds saved by callRBW, undoing the slowdown for the next delivery.
		CommonInfo.Instance.batsman.gameObject.GetComponent<Batsman>().speed = speedB;
		CommonInfo.Instance.runner.gameObject.GetComponent<Batsman>().speed = speedR;
		CommonInfo.Instance.batsman.gameObject.GetComponent<Animator>().speed = speedAnimB;
		CommonInfo.Instance.runner.gameObject.GetComponent<Animator>().speed = speedAnimR;

		Batsman.resetAllBatsman ();
		textRun.enabled = false;

		CCAnalytics.Instance.logTimedEventEnd (CC_EVENTS_RUNOUT.RUNOUT.ToString ());
	}

	private IEnumerator TutorialRoutine ()
	{
		yield return new WaitForSeconds (1.0f);
		TutorialV1.getInstance ().activateRunoutSuccessMode ();
		yield return StartCoroutine (Tutorials.Instance.showTutorial (TutorialResources.TutResType.RUNOUT));
		eventCommon.trigger();
	}


	/// <summary>
	/// Turns the camera from 0 up to angleDeviation in about one second of frame time, restoring
	/// the start pose each frame before calling the follow helper.
	/// </summary>
	private IEnumerator followFielderCam(GameObject TargetCamera, Fielder fielder,
		float distanceFromFielder, float angleDeviation, Vector3 offset)
	{
		camFinished = false;
		float i = 0;

		while (i <= angleDeviation) {
			cameraContainer.transform.rotation = rotationCameraStart;
			cameraContainer.transform.position = positionCameraStart;
			CameraRotate.followFielderFromBehind(TargetCamera, fielder, distanceFromFielder, i, offset);
			yield return new WaitForEndOfFrame();
			i += (angleDeviation / 1f) * Time.deltaTime;
		}

		camFinished = true;
		cameraAnimRunning = false;
	}

	/// <summary>
	/// Sends the batsman to the non-striker end and the runner to the striker end. Both move and
	/// animator speeds are then multiplied by rbw, chosen from one of two ranges depending on
	/// whether fewer than 10 matches have been played. The originals are stored first so Flow can
	/// restore them.
	/// </summary>
	private void callRBW()
	{
		Vector3 strikeEnd = CommonInfo.Instance.strikeEndTarget.position;
		GameObject batsman = CommonInfo.Instance.batsman.gameObject;
		batsman.GetComponent<Batsman>().setDestination(CommonInfo.Instance.nonStrikeEndTarget.position);
		GameObject runner = CommonInfo.Instance.runner.gameObject;
		runner.GetComponent<Batsman>().setDestination(strikeEnd);

		float throwSkill = DataManager.instance.playerCareer.getThrowSkill();
		float rbw = Utility.range(100f, 0f, 0.35f, 0.5f, throwSkill);

		int matches = DataManager.instance.playerCareer.playerBowlStats.matches;

		if (matches < 10)
		{
			rbw = Utility.range(0f, 10f, 0.25f, 0.35f, matches * Utility.range(0f, 100f, 1f, 0.4f, throwSkill));
		}
		else
		{
			rbw = Utility.range(10f, 50f, 0.35f, 0.5f, matches * Utility.range(0f, 100f, 1f, 0.4f, throwSkill));
		}

		speedB = CommonInfo.Instance.batsman.gameObject.GetComponent<Batsman>().speed;
		speedR = CommonInfo.Instance.runner.gameObject.GetComponent<Batsman>().speed;
		CommonInfo.Instance.batsman.gameObject.GetComponent<Batsman>().speed = speedB * rbw;
		CommonInfo.Instance.runner.gameObject.GetComponent<Batsman>().speed = speedR * rbw;

		speedAnimB = CommonInfo.Instance.batsman.gameObject.GetComponent<Animator>().speed;
		speedAnimR = CommonInfo.Instance.runner.gameObject.GetComponent<Animator>().speed;
		CommonInfo.Instance.batsman.gameObject.GetComponent<Animator>().speed = speedAnimB * rbw;
		CommonInfo.Instance.runner.gameObject.GetComponent<Animator>().speed = speedAnimR * rbw;


	}

	private void applyLoftness(ref Vector3 p, float loft)
	{
		float throwSkill = DataManager.instance.playerCareer.getThrowSkill();
		// Both the maximum vertical offset and the cutoff m depend on throw skill; the offset is
		// added to the aim point's height.
		maxLoftNessDeviation = Utility.range(100f, 0f, 0.1f, 0.5f, throwSkill);
		float m = Utility.range(100f, 0f, 0.3f, 0.1f, throwSkill);
		float loftDeviation = Utility.range(0f, 1f - m, maxLoftNessDeviation, 0f, loft);

		p.y += loftDeviation;
	}

	private void applyAccurary(ref Vector3 p, float accuracy)
	{
		float throwSkill = DataManager.instance.playerCareer.getThrowSkill();
		maxAccuracyDeviation = Utility.range(100f, 0f, 0.07f, 0.3f, throwSkill);
		float m = Utility.range(100f, 0f, 0.3f, 0.1f, throwSkill);

		// Accuracy at or above 85% of (1 - m) marks a best throw; for example m = 0.2 needs at
		// least 0.68.
		if (accuracy >= (1f - (m)) * 0.85f) {
			performedBest = true;
		}
			
			
		float accuracyDeviation = Utility.range(0f, 1f - m, maxAccuracyDeviation, 0f, accuracy);

		// The same offset is added to both x and z, shifting the aim diagonally in the ground
		// plane.
		p.x += accuracyDeviation;
		p.z += accuracyDeviation;
	}

	/// <summary>
	/// Marks the animation as running until onCameraAnimFinished clears the flag.
	/// </summary>
	private void switchCameraAnim(string animName)
	{
		cameraAnimRunning = true;
		animCamera.SetTrigger(animName);
	}

	public void onCameraAnimFinished()
	{
		cameraAnimRunning = false;
	}

	private void animateCameraAfterHit()
	{
		// Pulls the camera back opposite its view direction, tilted slightly up and along z, then
		// swaps to the top view when switchCamera is set.
		Vector3 dir = -1f * cameraView.transform.forward;
		dir.y += 0.12f;
		dir.z += 0.1f;

		CameraRotate.zoomOut(cameraContainer, dir, zoomOutTime, 7.2f);

		if (switchCamera)
		{
			cameraContainer.gameObject.SetActive(false);
			cameraTopView.gameObject.SetActive(true);
		}
	}

}
