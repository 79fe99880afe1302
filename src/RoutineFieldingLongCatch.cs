/*
 * Runs one catching attempt: it picks a fielder, launches the ball along a computed arc to land
 * near them, freezes time for a "Catch it!" prompt while the camera moves behind the fielder, then
 * reads the catch meter to decide out or not out and plays the matching illustration. Flow drives
 * everything as a coroutine, handing sub-steps to the Routine through runTask, which receives a
 * coroutine together with the RoutineEvent that the coroutine triggers when it finishes. The
 * freeze and resume of Time.timeScale is split across displayCatchIt, animateToFielderPos,
 * resetToOriginalTime and gradualTimeScaling, which share prevTimeScale and CatchItButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The routine of Catch minigame
/// </summary>
public class RoutineFieldingLongCatch : MonoBehaviour
{
    public bool switchCamera;
    public RoutineSingleBall routineSingleBall;
    public UIFieldingLongCatch uiFieldingLongCatch;
    public FielderAI fielderAI;
    public BowlArea bowlArea;
    public Transform AIHitZone;
    public Camera cameraTopView;
    public Camera cameraView;
    public GameObject cameraContainer;
    public CameraAnimationManual CameraRotate;
    public Animator animCamera;
    public Transform boundary;
    public Transform fieldCenter;
    public Transform innerCircle;
    public Transform zeroCircle;
    /// <summary>
    /// Cached in Start; only the height of positionCameraStart is read, when animateToFielderPos
    /// places the camera.
    /// </summary>
    Quaternion rotationCameraStart;
    Vector3 positionCameraStart;
    Quaternion rotationLocalCameraStart;
    public Text textRun;
    public Fielder testFielder;
    [Tooltip("in seconds")]
    public float trailCatchTime = 5;

    public float bowlSpeed=200;
    public float AIBatsmanMaxPower=200;
    public float zoomOutTime=2;
    bool isStartNewInnings;
    bool isBestScorer;
    bool missed;
    int totalRun;
    public int totalWicket;
    int totalBall;
    int bestScore;
    Vector3 ballHitPosition;

    /// <summary>
    /// Shared completion signal for delay, resetBall and waitForTap; each triggers it when done.
    /// </summary>
    RoutineEvent eventCommon = new RoutineEvent();

    System.Random random = new System.Random();
    /// <summary>
    /// Bounds, in percent, of the chance that an AVERAGE catch still counts as out.
    /// </summary>
    int yellowProbMin = 33;
    int yellowProbMax = 50;
    /// <summary>
    /// Makes the first tutorial pass show the tutorial directly; later passes ask for confirmation
    /// first.
    /// </summary>
    bool tutorialFirstTime = true;

    /// <summary>
    /// Triggered only by waitForBallEnd.
    /// </summary>
    RoutineEvent eventBallEnd = new RoutineEvent();

    public bool caughtOut;
    public GameObject catchTutorialPanel;
    public GameObject catchTutorialComplete;
    public float timeIncreaseFactor = .1f;
    public CatchingGameMode gameMode;
    public float timeAfterMG = 1;
    bool isTapped = false;
    public Text textTapToStart;
    public enum CatchingGameMode
    {
        BOWLER,
        FIELDER,
    }

    /// <summary>
    /// To track if force finish flow is allowed
    /// </summary>
    public static bool forceFinishFlow = false;
    private void Start()
    {
        rotationCameraStart = cameraContainer.transform.rotation;
        positionCameraStart = cameraContainer.transform.position;
        rotationLocalCameraStart = cameraView.transform.rotation;
        catchTutorialPanel.SetActive(false);
    }



    public void declareRun()
    {
        textRun.text = string.Empty;
        textRun.enabled = true;
    }

    /// <summary>
    /// Flashes the text yellow count times, each flash 0.62 s on and 0.62 s off, then restores the
    /// original color.
    /// </summary>
    IEnumerator hightlightText(Text text, int count)
    {
        float stepTime = 0.62f;
        while (count-- > 0)
        {
            Color c = text.color;
            text.color = Color.yellow;
            yield return new WaitForSeconds(stepTime);
            text.color = c;
            yield return new WaitForSeconds(stepTime);
        }
    }

    protected IEnumerator delay(float sec)
    {
        yield return new WaitForSeconds(sec);
        eventCommon.trigger();
    }

    public float maxLoftNessDeviation = .15f;
    public float maxAccuracyDeviation = .15f;




    public void startNewInnings()
    {
        isStartNewInnings = true;
    }

    IEnumerator resetInnings()
    {
        textRun.enabled = false;
        totalRun = 0;
        totalBall = 0;
        totalWicket = 0;
        isBestScorer = false;
        yield return 0;
    }

    protected IEnumerator resetBall()
    {
        yield return StartCoroutine(Ball.Instance.reset());
        eventCommon.trigger();
    }



    /// <summary>
    /// Waits frame by frame until a fielder reports a collision or forceFinishFlow is raised, then
    /// hides the ball, clears the run text and triggers eventBallEnd.
    /// </summary>
    protected IEnumerator waitForBallEnd()
    {
        yield return new WaitForEndOfFrame();
        Vector3 v = fieldCenter.transform.position;
        v.y = Ball.Instance.transform.position.y;
        while (!Fielder.FielderCollided)
        {
            if (forceFinishFlow)
            {
                forceFinishFlow = false;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        Ball.Instance.gameObject.SetActive(false);
        declareRun();
        eventBallEnd.trigger();
    }

    public float greenOutP = 80;//out    
    public float redSixP = 40;//six
    /// <summary>
    /// Records any mouse-up; waitForTap clears the flag first, so a tap from before the wait does
    /// not count.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
            isTapped = true;
    }
    IEnumerator waitForTap()
    {
        textTapToStart.gameObject.SetActive(true);
        isTapped = false;
        while (!isTapped)
        {
            yield return new WaitForEndOfFrame();
        }
        textTapToStart.gameObject.SetActive(false);
        eventCommon.trigger();
    }
    /// <summary>
    /// Order matters: state is reset, the fielder chosen and the ball placed before the impulse is
    /// applied, and the catch meter is read only after the UI flow returns.
    /// </summary>
    public IEnumerator Flow(Routine routine, CatchingGameMode gameMode, GameObject canvasMinigame)
    {
        CCAnalytics.Instance.logTimedEventStart(CC_EVENTS_CATCH.CATCH.ToString());
        forceFinishFlow = false;// reset the check flag
        StartCoroutine(resetInnings());
        Batsman.resetAllBatsman();
        Stump.resetALL();
        fielderAI.resetDirectly();


        routineSingleBall.bowlerBallDelivery.GetComponent<Bowler>().bowlerBall.SetActive(false);

        this.gameMode = gameMode;
        if (gameMode == CatchingGameMode.BOWLER)
        {
            // Physics.gravity is global, so this affects every rigidbody in the scene and remains
            // until set again; the weak value in BOWLER mode gives a slow, floaty ball.
            Physics.gravity = new Vector3(0, -0.3f, 0);
        }
        else if (gameMode == CatchingGameMode.FIELDER)
        {
            Physics.gravity = new Vector3(0, -3.0f, 0);
        }

        textRun.enabled = false;

        cameraContainer.transform.position = CommonInfo.Instance.fieldCenter.position + new Vector3(0.0f, 0.5f, 0.0f);
        cameraContainer.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

        CommonInfo.Instance.batsman.GetComponent<Animator>().SetTrigger("switchBatPose");
        // Picks a random fielder, redrawing until it is neither the bowler nor the wicket keeper.
        Fielder[] fielders = FindObjectsOfType<Fielder>();
        int randomIndex = UnityEngine.Random.Range(0, fielders.Length);
        testFielder = fielders[randomIndex];
        while (
                (testFielder.transform == CommonInfo.Instance.bowler) ||
        (testFielder.transform == CommonInfo.Instance.wicketKeeper)
                )
        {
            randomIndex = UnityEngine.Random.Range(0, fielders.Length);
            testFielder = fielders[randomIndex];
        }

        // BOWLER mode discards the random pick and uses the bowler, stopped and moved to the
        // bowling position.
        if (gameMode == CatchingGameMode.BOWLER)
        {
            testFielder = CommonInfo.Instance.bowler.gameObject.GetComponent<Fielder>();
            testFielder.gameObject.GetComponent<UnityEngine.NavMeshAgent>().Stop();
            testFielder.gameObject.transform.position = CommonInfo.Instance.bowlPos.position;
        }

        missed = false;
        GameObject ball = Ball.Instance.gameObject;
        textRun.enabled = false;

        if (switchCamera)
        {
            cameraContainer.SetActive(true);
            cameraTopView.gameObject.SetActive(false);
        }

        CommonInfo.Instance.batsman.GetComponent<Animator>().SetTrigger("switchStraight");
        // Half-second pause, then the ball trail is reset at a point just in front of the batsman,
        // where the launch starts.
        yield return routine.runTask(CCUtility.Instance.delay(.5f), CCUtility.Instance.eventCommon);
        yield return routine.runTask(CCUtility.Instance.BallTrailReset(CommonInfo.Instance.batsman.transform.position + new Vector3(0.0f, 0.1f, 0.1f), trailCatchTime), CCUtility.Instance.eventBallTrailReset);

        ballHitPosition = ball.transform.position;

        // Tutorial runs only while no catch tutorial has been marked done or complete; on repeat
        // visits the player must answer the confirmation popup before the tutorial is shown again.
        if (MatchSim.Instance.isTutorialOn && !TutorialV1.getInstance().checkCatchTutorialComplete() && !TutorialV1.getInstance().catchTutorialDone)
        {
            MinigameUIManager.Instance.gameObject.SetActive(false);
            TutorialV1.getInstance().enableSuccessPanelVisibility(true);
            TutorialV1.getInstance().updateCatchSuccessTexts();

            if (!tutorialFirstTime)
            {
                TutorialV1.getInstance().enableSuccessPanelVisibility(false);
                TutorialConfirmationPopup.getInstance().tutorialConfirmPopup.SetActive(true);
                TutorialConfirmationPopup.getInstance().confirmationDone = false;
                // Polls one frame at a time until the popup reports a decision.
                while (!TutorialConfirmationPopup.getInstance().confirmationDone)
                {
                    yield return routine.runTask(CCUtility.Instance.skipFrame());
                }
                TutorialV1.getInstance().enableSuccessPanelVisibility(true);
                {
                    if (TutorialConfirmationPopup.getInstance().tutorialContinueDecision)// try again
                    {
                        yield return routine.runTask(Tutorials.Instance.showTutorial(TutorialResources.TutResType.CATCH));
                    }
                }
            }
            else
            {
                tutorialFirstTime = false;
                yield return routine.runTask(Tutorials.Instance.showTutorial(TutorialResources.TutResType.CATCH));
            }
        }

        Vector3 force;
        force = new Vector3();

        float boundaryDist = Vector3.Distance(CommonInfo.Instance.fieldCenter.position, CommonInfo.Instance.boundaryPos.position);

        targetPoint = testFielder.transform.position + new Vector3(0.0f, 0.15f, 0.0f);
        float fielderDistance = Vector3.Distance(testFielder.transform.position, CommonInfo.Instance.fieldCenter.position);

        // Fielders between 1.5 and 4 units from the centre get a random aim offset of at most
        // 0.25, or 0.15 when closer than 2; since cos² + sin² = 1, the offset length equals
        // randomDeviation whatever the angle.
        if (gameMode != CatchingGameMode.BOWLER && fielderDistance > 1.5f)
        {
            if (fielderDistance < 4)
            {
                int randomAngle = UnityEngine.Random.Range(0, 360);
                float randomDeviation = .25f;
                if (fielderDistance < 2)
                {
                    randomDeviation = 0.15f;
                }
                randomDeviation *= (float)random.NextDouble();

                Vector3 offset = new Vector3();
                offset.x = randomDeviation * Mathf.Cos(randomAngle);
                offset.z = randomDeviation * Mathf.Sin(randomAngle);
                targetPoint = targetPoint + offset;
            }

        }



        Vector3 displacement = targetPoint - Ball.Instance.transform.position;
        // Flight time scales with distance relative to the boundary, floored at 1.2 s; for example
        // a 2-unit throw with a 4-unit boundary gives max(1.2, 1.5) = 1.5 s.
        float totalTime = Mathf.Max(1.2f, ((3.0f * displacement.magnitude) / boundaryDist));

        if (gameMode == CatchingGameMode.BOWLER)
            totalTime = 1.1f;

        // The first 10% of the flight passes before the "Catch it!" prompt; the UI timer gets the
        // remaining 90%.
        initialDisplayStartTime = totalTime * 0.1f;

        float mass = Ball.Instance.rigidbody.mass;

        // Solves d = v0·T + ½·g·T² for v0 and multiplies by mass to get an impulse, so under
        // gravity alone the ball reaches targetPoint after totalTime; e.g. d = (0,0,3), g =
        // (0,-3,0), T = 1.2 gives v0 = (0,1.8,2.5).
        force = (mass / totalTime) * (displacement - 0.5f * (Physics.gravity) * totalTime * totalTime);

        Ball.Instance.rigidbody.AddForce(force, ForceMode.Impulse);
        if(gameMode != CatchingGameMode.BOWLER)
        {
            
            StartCoroutine(CommonInfo.Instance.batsman.GetComponent<Batsman>().taskRBW());
        }
               

        StartCoroutine(AudioManagerTest.getInstance().focusStart());
        // Blocks until the prompt button is hidden, which happens when animateToFielderPos calls
        // resetToOriginalTime.
        yield return routine.runTask(displayCatchIt());

        Ball.Instance.startHit();

        float sideOffset = UnityEngine.Random.Range(0.3f, 0.5f);
        // In BOWLER mode the camera focus gets a sideways offset of 0.3 to 0.5 to a random side.
        sideOffset = (UnityEngine.Random.Range(0, 100) < 50) ? -sideOffset : sideOffset;
        CameraRotate.focusBallWhileCatching(cameraContainer, testFielder.gameObject, gameMode, (gameMode == CatchingGameMode.BOWLER) ? new Vector3(sideOffset, 0, 0) : new Vector3(0, 0, 0));

        testFielder.goChase(targetPoint);

        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CATCH.TRAVEL_TIME.ToString(), new Dictionary<string, string>() { { "travelTime", "" + (totalTime - initialDisplayStartTime) } });

        // Returns once the catch UI has measured the player, leaving the outcome in
        // uiFieldingLongCatch.performance.
        yield return routine.runFlow(uiFieldingLongCatch.FlowStartUI(routine.SubRoutine, totalTime - initialDisplayStartTime));

        if (uiFieldingLongCatch.performance == CircularOneTimeMeter.CatchPerformance.GOOD)
        {
            caughtOut = true;
        }
        else if (uiFieldingLongCatch.performance == CircularOneTimeMeter.CatchPerformance.PERFECT || uiFieldingLongCatch.performance == CircularOneTimeMeter.CatchPerformance.BAD_DELAYED)
        {
            caughtOut = false;
        }
        else if (uiFieldingLongCatch.performance == CircularOneTimeMeter.CatchPerformance.AVERAGE)
        {
            // The chance falls by one point per career match and stops at the minimum: 10 matches
            // give 40%, 17 or more give 33%.
            int currentYellowProb = Mathf.Max(yellowProbMin, yellowProbMax - DataManager.instance.playerCareer.playerBatStats.matches);
            if (UnityEngine.Random.Range(0, 100) < currentYellowProb)
                caughtOut = true;
            else
                caughtOut = false;
        }
        if (caughtOut)
        {
            CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CATCH.RESULT.ToString(), new Dictionary<string, string>() { { "result", "OUT" } });
        }
        else
        {
            CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CATCH.RESULT.ToString(), new Dictionary<string, string>() { { "result", "NOT OUT" } });
        }

        StartCoroutine(AudioManagerTest.getInstance().focusRelease());

        float dz = 0.75f;


        // Waits for the ball to reach a fielder, then resets the ball before the result is shown.
        yield return routine.runTask(waitForBallEnd(), eventBallEnd);
        yield return routine.runTask(resetBall(), eventCommon);

        Ball.Instance.stopHit();
        uiFieldingLongCatch.circularMeter.reset();

        if (!caughtOut)
        {
            AudioManagerTest.getInstance().playCrowdBoo();
        }
        // Every tutorial attempt counts toward catchSuccessCount, whether or not the catch was
        // out.
        if (MatchSim.Instance.isTutorialOn)
        {
            TutorialV1.getInstance().catchSuccessCount++;
            TutorialV1.getInstance().updateCatchSuccessTexts();
        }
        if (caughtOut)
        {
            // A caught-out result waits timeAfterMG before the catch-out illustration; a miss
            // waits only 0.1 s.
            yield return routine.runTask(delay(timeAfterMG), eventCommon);
            canvasMinigame.gameObject.SetActive(false);
            TutorialV1.getInstance().enableSuccessPanelVisibility(false);
            uiFieldingLongCatch.circularMeter.scatterEffect.SetActive(false);
            yield return routine.runFlow(IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine, IllustrationScript.IllustrationType.CATCHOUT));
          
        }
        else
        {
            yield return routine.runTask(delay(.1f), eventCommon);
            canvasMinigame.gameObject.SetActive(false);
            TutorialV1.getInstance().enableSuccessPanelVisibility(false);
            uiFieldingLongCatch.circularMeter.scatterEffect.SetActive(false);
            yield return routine.runFlow(IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine,
                                        IllustrationScript.IllustrationType.CATCH_MISS));
        }
        // Shows the completion screen once, the first time the tutorial reports the catch lesson
        // complete.
        if (!TutorialV1.getInstance().catchTutorialDone && MatchSim.Instance.isTutorialOn && TutorialV1.getInstance().checkCatchTutorialComplete())
        {
            TutorialV1.getInstance().catchTutorialDone = true;
            yield return routine.runTask(Tutorials.Instance.showTutorialComplete(TutorialResources.TutResType.CATCH));
        }
        // Leaves batsmen, fielders and UI ready for the next ball.
        Batsman.resetAllBatsman();
        fielderAI.reset();
        fielderAI.resetDirectly();
        textRun.enabled = false;
        TutorialV1.getInstance().enableSuccessPanelVisibility(false);
        CCAnalytics.Instance.logTimedEventEnd(CC_EVENTS_CATCH.CATCH.ToString());
    }

    public void catchTutorialCompletePressed()
    {
        catchTutorialComplete.SetActive(false);
    }

    float initialDisplayStartTime;
    float prevTimeScale;
    /// <summary>
    /// Waits in scaled time, then sets timeScale to 0; the loop uses WaitForEndOfFrame, which still
    /// advances while time is frozen, so the camera move runs during the pause.
    /// </summary>
    IEnumerator displayCatchIt()
    {
        yield return new WaitForSeconds(initialDisplayStartTime);
        textRun.gameObject.SetActive(true);
        textRun.enabled = true;
        textRun.text = "Catch it!";
        prevTimeScale = Time.timeScale;
        CatchItButton.SetActive(true);
        Time.timeScale = 0;
        StartCoroutine(animateToFielderPos());
        while (CatchItButton.activeInHierarchy)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Rotates t about center in the XZ plane by angle degrees, keeping t's height; the angle is
    /// recovered with Acos from the x offset, and r is the full 3D distance.
    /// </summary>
    Vector3 angularDeviation(Vector3 t, Vector3 center, float angle)
    {
        float r = (t - center).magnitude;
        float oldAng = Mathf.Acos((t.x - center.x) / r);
        oldAng = (oldAng * Mathf.Rad2Deg) + angle;
        float deg2rad = Mathf.PI / 180;
        return new Vector3(center.x + r * Mathf.Cos(oldAng * deg2rad), t.y, center.z + r * Mathf.Sin(oldAng * deg2rad));
    }

    /// <summary>
    /// Skips one frame, then captures the rotation that faces the ball by calling LookAt and
    /// restoring the old rotation, so only the camera uses it.
    /// </summary>
    IEnumerator animateToFielderPos()
    {
        yield return 0;
        Quaternion tempRotation = testFielder.transform.rotation;
        testFielder.transform.LookAt(Ball.Instance.gameObject.transform.position);
        Quaternion targetRotation = testFielder.transform.rotation;
        testFielder.transform.rotation = tempRotation;

        // The camera target is the fielder's position turned 3 degrees around the middle stump and
        // pushed 0.4 units further from it.
        Vector3 fielderPos = testFielder.transform.position + new Vector3(0, 0, 0);
        //deviating the camera towards right 3 degree
        fielderPos = CCUtility.RotatePointAroundPivot(fielderPos, CommonInfo.Instance.midStump.position, Quaternion.Euler(0, 3, 0));
        //extending the camera towards outer side of pitch by 0.4
        Vector3 direction = fielderPos - CommonInfo.Instance.midStump.position;
        direction.Normalize();
        Vector3 camPos = direction * 0.4f + fielderPos;
        //restoring camera height
        camPos.y = positionCameraStart.y;
        //final target position 

        Vector3 targetCamPos = camPos;
        Vector3 deffPos = targetCamPos - cameraContainer.transform.position;

        while (Vector3.Distance(cameraContainer.transform.position, targetCamPos) > 0.02f)
        {
            // Moves 1/12 of the remaining gap each frame, so the gap shrinks by 11/12 per frame
            // until under 0.02, making the duration frame-count based.
            cameraContainer.transform.position = Vector3.Lerp(cameraContainer.transform.position, targetCamPos, 1.0f / 12.0f);
            cameraContainer.transform.rotation = Quaternion.Lerp(cameraContainer.transform.rotation, targetRotation, 1.0f / 12.0f);
            yield return new WaitForEndOfFrame();
        }

        cameraContainer.transform.position = targetCamPos;
        cameraContainer.transform.LookAt(Ball.Instance.gameObject.transform.position);
        textRun.gameObject.SetActive(false);
        // Hiding CatchItButton here is what releases displayCatchIt's wait.
        resetToOriginalTime();
        resetToOriginalTime();
    }


    public void catchTutorialButtonPress()
    {
        catchTutorialPanel.SetActive(false);
        resetToOriginalTime();
    }

    public void resetToOriginalTime()
    {
        textRun.enabled = false;
        StartCoroutine(gradualTimeScaling());
        CatchItButton.SetActive(false);
    }

    /// <summary>
    /// Adds timeIncreaseFactor of prevTimeScale each frame; at 0.1 the scale returns from 0 in
    /// about ten frames, and the final line removes any overshoot.
    /// </summary>
    IEnumerator gradualTimeScaling()
    {
        while (Time.timeScale < prevTimeScale)
        {
            Time.timeScale += prevTimeScale * timeIncreaseFactor;
            yield return new WaitForEndOfFrame();
        }
        Time.timeScale = prevTimeScale;
    }
    Vector3 targetPoint;
    public GameObject CatchItButton;

    void applyLoftness(ref Vector3 p, float loft)
    {
        // maxLoftNessDeviation is recomputed from the fixed 80 each call, so its inspector value
        // is replaced before use.
        float maxLoft = 80.0f;
        maxLoftNessDeviation = Utility.range(100.0f, 0.0f, 0.07f, 0.2f, maxLoft);
        // Maps loft from 0–1 onto a height bonus from maxLoftNessDeviation down to 0.
        float newLoft = Utility.range(0.0f, 1.0f, maxLoftNessDeviation, 0.0f, loft);
        p.y += newLoft;
    }

    void applyAccurary(ref Vector3 p, float accuracy)
    {
        float maxLoft = 80.0f;
        maxAccuracyDeviation = Utility.range(100.0f, 0.0f, 0.07f, 0.2f, maxLoft);
        // The same offset is added to both x and z.
        float newAcc = Utility.range(0.0f, 1.0f, maxAccuracyDeviation, 0.0f, accuracy);
        p.x += newAcc;
        p.z += newAcc;
    }

    void switchCameraAnim(string animName)
    {
        // The flag stays set until onCameraAnimFinished is called.
        cameraAnimRunning = true;
        animCamera.SetTrigger(animName);
    }

    bool cameraAnimRunning;
    public void onCameraAnimFinished()
    {
        cameraAnimRunning = false;
    }

    void animateCameraAfterHit()
    {
        // Zooms the camera container backward, tilted slightly upward, over zoomOutTime, then
        // switches to the top-down camera when switchCamera is set.
        Vector3 dir = -1.0f * cameraView.transform.forward;
        dir.y += 0.12f;
        dir.z += 0.1f;
        CameraRotate.zoomOut(cameraContainer, dir, zoomOutTime, 7.2f);
        if (switchCamera)
        {
            cameraContainer.SetActive(false);
            cameraTopView.gameObject.SetActive(true);
        }

    }
}
