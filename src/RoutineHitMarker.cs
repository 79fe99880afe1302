/*
 * Plays one bowling delivery of the minigame against an AI batsman and scores it. Flow drives the
 * whole sequence: it resets ball, batsmen, stumps and fielders, may run the bowling tutorial,
 * walks the bowler in, takes the aim point from uiHitMarker and launches the delivery. It then
 * picks an outcome from the marker the ball hit and a skill value cv: bowled, wide, or an AI shot
 * built by hitBallAI. Most helper coroutines end by calling eventCommon.trigger(); that is the
 * shared event passed with them to routine.runTask. waitForBallEnd polls static flags on Fielder,
 * CollisionStump and Batsman until the ball has settled. declareRun then turns those flags into
 * runLastBall, the totals and the result text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class RoutineHitMarker : MonoBehaviour
{

    public Animator animBatsman1;
    /// <summary>
    /// When set, Flow shows the camera container and hides the top view camera, and
    /// animateCameraAfterHit swaps them back.
    /// </summary>
    public bool switchCamera;
    public RoutineSingleBall routineSingleBall;
    public UIHitMarker uiHitMarker;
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
    public Text textRun;
    public Text textDebugMarker;
    /// <summary>
    /// Pose of the camera container captured in Start. Flow restores it before each delivery so
    /// every ball starts from the same view.
    /// </summary>
    Quaternion rotationCameraStart;
    Vector3 positionCameraStart;
    /// <summary>
    /// Trail lengths for the ball: trailBowlTime is set before the delivery, trailHitTime when the
    /// AI shot's impulse is applied.
    /// </summary>
    float trailHitTime = 0.35f;
    float trailBowlTime = 0.35f;
    bool isStartNewInnings;
    bool isBestScorer;
    public float bowlSpeed = 200f;
    public float AIBatsmanMaxPower = 200f;
    public float zoomOutTime = 2f;
    /// <summary>
    /// Set by Flow when the batsman does not play the ball, which covers the bowled path and wides.
    /// It makes waitForBallEnd watch the stumps instead of the boundary, and makes declareRun
    /// report Wide or Bold Out.
    /// </summary>
    bool missed;
    int totalRun = 0;
    int totalWicket = 0;
    int totalBall = 0;
    int bestScore = 0;
    bool isBoldOut = false;
    /// <summary>
    /// -1 marks a wicket. Any other value is the runs from the last ball, including the extra run
    /// added for a no-ball.
    /// </summary>
    public int runLastBall;
    /// <summary>
    /// Raised by Update on any mouse button release. waitForTap clears it first, so only taps made
    /// after the prompt appears count.
    /// </summary>
    bool isTapped = false;
    bool lookAtBall;
    /// <summary>
    /// Cleared by waitForAnim and raised by eventAnimDelivery.
    /// </summary>
    bool animFinished;
    public Text textTapToStart;
    /// <summary>
    /// Set by Flow when uiHitMarker returns Vector3.zero as its hit point. A no-ball cannot produce
    /// a catch, adds one run and is not counted in totalBall.
    /// </summary>
    public bool noBall;
    public bool wideBall;

    /// <summary>
    /// True while a camera animation started by switchCameraAnim plays. onCameraAnimFinished clears
    /// it, which also ends the loop in camLookAtBall.
    /// </summary>
    public bool cameraAnimRunning;

    /// <summary>
    /// Counts wickets that fell while currentMarkerType was YELLOW.
    /// </summary>
    int yellowWicket;
    /// <summary>
    /// Shared completion event: the coroutines handed to routine.runTask together with it call
    /// trigger() as their last step.
    /// </summary>
    RoutineEvent eventCommon = new RoutineEvent();
    /// <summary>
    /// Marker type of the last AI shot. Only hitBallAI sets it, so on a bowled or wide ball it
    /// still holds the earlier shot's value.
    /// </summary>
    HitMarkerCollision.MarkerType currentMarkerType;

    [HideInInspector]
    public CommonInfo.ShotType shotType;

    /// <summary>
    /// When set, setCameraResultAnim plays testCameraAnimTrigger instead of choosing by shot angle,
    /// and it also forces noBall to true.
    /// </summary>
    public bool isTestCameraAnim;
    public string testCameraAnimTrigger="switchToBTF";

    /// <summary>
    /// Makes the first tutorial run start without the confirmation popup; every later run in this
    /// instance asks first.
    /// </summary>
    private bool tutorialFirstTime = true;

    /// <summary>
    /// Pauses after waitForBallEnd, before the minigame canvas is hidden: timeAfterWicket after a
    /// wicket, timeAfterDotSingle after any other result.
    /// </summary>
    public float timeAfterWicket = 1f;
    public float timeAfterDotSingle = 1.5f;
	public float greenOutP = 80f;
	public float redSixP = 40f;

	/// <summary>
	/// Animator speed used for every result camera animation chosen in setCameraResultAnim.
	/// </summary>
	float camSpeed = 0.6f;

    /// <summary>
    /// The result text is hidden at start, and the camera container pose is stored for Flow to
    /// restore.
    /// </summary>
    void Start()
    {
        textRun.enabled = false;
        rotationCameraStart = cameraContainer.transform.rotation;
        positionCameraStart = cameraContainer.transform.position;
    }

    /// <summary>
    /// Reads state left by the delivery and the flags set by the physics scripts, and stores the
    /// result. Checks run in this order: a miss (wide or bowled), then stumps hit, then fielder
    /// contact (catch or run count), then a boundary. The order matters, because a miss is judged
    /// before any stump or fielder flag.
    /// </summary>
    public void declareRun()
    {
        isBoldOut = false;
        //show message for sixes, fours, runs and outs
        string message;
        // A missed ball is bowled unless it was wide; a wide scores one run.
        if (missed)
        {
            if (wideBall)
            {
                runLastBall = 1;
                message = "Wide";
            }
            else
            {
                isBoldOut = true;
                runLastBall = -1;
                message = "Bold Out!";
            }
        }
        else if (CollisionStump.collidedStumps)
        {
            // Stumps broken by a played ball count as bowled as well.
            isBoldOut = true;
            runLastBall = -1;
            message = "Bold Out!";
        }
        else if (Fielder.FielderCollided)
        {
            // A catch counts only on a legal ball. On a no-ball the fielder contact falls through
            // to the run score.
            if (Fielder.caughtBall && !noBall)
            {
                runLastBall = -1;
                message = "Catch Out!";
            }
            else
            {
                // Runs come from Batsman.rbwScore. Only 1 and 2 get their own message; any other
                // value is shown as "No Runs".
                runLastBall = Batsman.rbwScore;
                if (runLastBall == 1)
                    message = "Single";
                else if (runLastBall == 2)
                    message = "Two Runs";
                else
                    message = "No Runs";
            }
        }
        else
        {
            // Reaching this branch means no miss, no stump contact and no fielder contact. Whether
            // the ball is still in the air decides six or four.
            if (Ball.Instance.isOnAir)
            {
                runLastBall = 6;
                message = "SIX";
            }
            else
            {
                runLastBall = 4;
                message = "FOUR";
            }
        }
        // Logged before the no-ball adjustment, so the State value never carries the "NoBall - "
        // prefix.
        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_BOWLING.BOWLING_BALL_SCORE.ToString(), new Dictionary<string, string>
        {
            {"State", "" + message}
        });
        // A no-ball adds one run to whatever happened. For example, a bowled -1 becomes 0, so that
        // ball is not counted as a wicket below.
        if (noBall)
        {
            runLastBall += 1;
            message = "NoBall - " + message;
        }
        else
        {
            // Only legal deliveries increase the ball count.
            totalBall++;
        }
        // Only a final runLastBall of -1 counts as a wicket; every other value is added to
        // totalRun.
        if (runLastBall == -1)
        {
            totalWicket++;
            // bestScore follows the highest wicket count reached since the instance started;
            // resetInnings does not clear it.
            if (bestScore < totalWicket)
            {
                bestScore = totalWicket;
                textRun.text = message;
            }
        }
        else
            totalRun += runLastBall;
        AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.RUN_DISPLAY);
        textRun.text = message;
        // The run text is shown for scoring balls only. For wickets, Flow plays an illustration
        // instead.
        if (runLastBall != -1)
            textRun.enabled = true;
        else
            textRun.enabled = false;
        textRun.text = message;
        // Uses the marker type stored by the last hitBallAI call.
        if (runLastBall == -1 && currentMarkerType == HitMarkerCollision.MarkerType.YELLOW)
            yellowWicket++;
    }

    /// <summary>
    /// Flashes the text yellow count times. Each flash lasts 0.62 s on and 0.62 s off, so 3 flashes
    /// take about 3.7 s. A count of zero or less does nothing, and the colour saved at the start of
    /// each flash is restored after it.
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

    /// <summary>
    /// Waits sec seconds and then signals eventCommon, which lets Flow run a timed pause through
    /// routine.runTask.
    /// </summary>
    protected IEnumerator delay(float sec)
    {
        yield return new WaitForSeconds(sec);
        eventCommon.trigger();
    }

    /// <summary>
    /// Turns the animated camera toward the ball at the end of every frame until cameraAnimRunning
    /// is cleared.
    /// </summary>
    protected IEnumerator camLookAtBall()
    {
        while (cameraAnimRunning)
        {
            yield return new WaitForEndOfFrame();
            animCamera.transform.LookAt(Ball.Instance.transform.position);
        }
    }

    /// <summary>
    /// Only sets isStartNewInnings.
    /// </summary>
    public void startNewInnings()
    {
        isStartNewInnings = true;
    }

    /// <summary>
    /// Clears the innings totals and hides the run text. The work happens before the first yield,
    /// so when Flow starts this with StartCoroutine the reset is already done as the call returns.
    /// </summary>
    IEnumerator resetInnings()
    {
        textRun.enabled = false;
        totalRun = 0;
        totalBall = 0;
        totalWicket = 0;
        isBestScorer = false;
        yield return 0;
    }

    /// <summary>
    /// Waits for Ball.reset to finish and then signals eventCommon.
    /// </summary>
    protected IEnumerator resetBall()
    {

        yield return StartCoroutine(Ball.Instance.reset());
        eventCommon.trigger();
    }

    /// <summary>
    /// Waits until the delivery has ended, cleans up the ball and fielders, scores it through
    /// declareRun, then signals eventCommon. Heights are set to the pitch's y so that every
    /// distance is measured on the ground plane.
    /// </summary>
    protected IEnumerator waitForBallEnd()
    {
        Vector3 ballPosition = Ball.Instance.transform.position;
        Vector3 pitchvector = fieldCenter.transform.position;
        ballPosition.y = pitchvector.y;
        Vector3 boundaryPosition = boundary.transform.position;
        boundaryPosition.y = pitchvector.y;
        bool crossedBoundary = false;

        if (!missed)
        {
            // The ball has crossed the boundary once its flat distance from the field centre
            // exceeds the boundary's. For example, a boundary 40 units from the centre is crossed
            // at 40.1 units.
            crossedBoundary = Vector3.Distance(ballPosition, pitchvector) > Vector3.Distance(pitchvector, boundaryPosition);
            // For a played ball, waits frame by frame until a fielder collides, the boundary is
            // crossed or the stumps are hit.
            while (!Fielder.FielderCollided && !crossedBoundary && !CollisionStump.collidedStumps)
            {
                yield return new WaitForEndOfFrame();
                ballPosition = Ball.Instance.transform.position;
                ballPosition.y = pitchvector.y;
                crossedBoundary = Vector3.Distance(ballPosition, pitchvector) > Vector3.Distance(pitchvector, boundaryPosition);
            }
        }
        else
        {
            // For a missed ball, waits until the stumps are hit or the ball passes 1 unit short of
            // the field centre's z.
            while (!CollisionStump.collidedStumps && Ball.Instance.gameObject.transform.position.z > (fieldCenter.position.z - 1f))
                yield return new WaitForEndOfFrame();
            // A non-wide ball that got past the batsman without touching the stumps still breaks
            // them, so every non-wide miss ends as bowled.
            if (!CollisionStump.collidedStumps && !wideBall)
                CollisionStump.Instance.breakStumps();
        }

        if(crossedBoundary)
        {
            AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.BOUNDARY);
        }
        // Fielders are stopped and the ball is reset and hidden before scoring, so declareRun
        // reads the collision flags after the ball has gone.
        fielderAI.cancelFielders();
        Ball.Instance.stopHit();
        yield return StartCoroutine(Ball.Instance.reset());
        Ball.Instance.gameObject.SetActive(false);
        // Lets a running batsman finish the run before the runs are counted, unless the result is
        // already a boundary or the stumps were hit.
        while (Batsman.isRunning && !Ball.Instance.isOnAir && !crossedBoundary && !CollisionStump.collidedStumps)
            yield return new WaitForEndOfFrame();
        declareRun();
        eventCommon.trigger();
    }

    /// <summary>
    /// Registers taps for waitForTap. While lookAtBall is set, it also points the camera at the
    /// ball every frame.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            isTapped = true;
        }
        if (lookAtBall)
            animCamera.transform.LookAt(Ball.Instance.transform.position);
    }

    /// <summary>
    /// Waits until eventAnimDelivery is called. Because the flag is cleared first, a call made
    /// before this coroutine starts is ignored.
    /// </summary>
    public IEnumerator waitForAnim()
    {
        animFinished = false;
        while (!animFinished)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    public void eventAnimDelivery()
    {
        animFinished = true;
    }

    /// <summary>
    /// Shows the tap prompt, waits for a fresh mouse release, hides the prompt again and signals
    /// eventCommon.
    /// </summary>
    IEnumerator waitForTap()
    {
        textTapToStart.gameObject.SetActive(true);
        isTapped = false;
        while (!isTapped)
            yield return new WaitForEndOfFrame();
        textTapToStart.gameObject.SetActive(false);
        eventCommon.trigger();
    }

    /// <summary>
    /// Runs one full delivery from reset to result. routine.runTask steps wait on eventCommon;
    /// routine.runFlow steps run sub-flows on routine.SubRoutine. autoSimScore is passed straight
    /// to uiHitMarker.FlowStartUI, and canvasMinigame is hidden once the result has been shown.
    /// </summary>
    public IEnumerator Flow(Routine routine, int autoSimScore, GameObject canvasMinigame)
    {

        CCAnalytics.Instance.logTimedEventStart(CC_EVENTS_BOWLING.BOWLING.ToString());
        // The tutorial success panel is shown only while the bowling tutorial is on, unfinished
        // and in success mode.
        if(MatchSim.Instance.isTutorialOn && !TutorialV1.getInstance().checkTutorialCompleteBowling() && !TutorialV1.getInstance().bowlingTutorialDone
            && TutorialV1.getInstance().bowlingSuccessMode)
        {
            TutorialV1.getInstance().enableSuccessPanelVisibility(true);
        }
        //state vars
        StartCoroutine(resetInnings());
        Batsman.resetAllBatsman();
        Stump.resetALL();
        fielderAI.resetDirectly();
        routineSingleBall.reset();
        // Changes gravity for the whole physics scene. Both impulse calculations read
        // Physics.gravity, so their flight times stay consistent with this value.
        Physics.gravity = new Vector3(0f, -3f, 0f);
        bowlArea.gameObject.SetActive(false);
        float ba = CommonInfo.Instance.bowler.gameObject.GetComponent<NavMeshAgent>().acceleration;
        float bs = CommonInfo.Instance.bowler.gameObject.GetComponent<NavMeshAgent>().speed;
        Ball.Instance.gameObject.SetActive(false);
        missed = false;
        GameObject ball = Ball.Instance.gameObject;
        textRun.enabled = false;
        // The aiming view uses the camera container; the top view returns only through
        // animateCameraAfterHit.
        if (switchCamera)
        {
            cameraContainer.gameObject.SetActive(true);
            cameraTopView.gameObject.SetActive(false);
        }

        // The ball is reset and kept hidden until the delivery flow uses it.
        yield return routine.runTask(resetBall(), eventCommon);
        ball.SetActive(false);
        cameraContainer.transform.rotation = rotationCameraStart;
        cameraContainer.transform.position = positionCameraStart;
        // During an unfinished bowling tutorial, the first delivery plays the tutorial straight
        // away. Later deliveries show a confirmation popup, check it once per frame until it is
        // answered, and replay the tutorial only if the player chose to continue.
        if (MatchSim.Instance.isTutorialOn && !TutorialV1.getInstance().checkTutorialCompleteBowling() && !TutorialV1.getInstance().bowlingTutorialDone)
        {
            if (!tutorialFirstTime)
            {
                TutorialV1.getInstance().enableSuccessPanelVisibility(false);
                TutorialConfirmationPopup.getInstance().tutorialConfirmPopup.SetActive(true);
                TutorialConfirmationPopup.getInstance().confirmationDone = false;
                while(!TutorialConfirmationPopup.getInstance().confirmationDone)
                    yield return routine.runTask(CCUtility.Instance.skipFrame());
                TutorialV1.getInstance().enableSuccessPanelVisibility(true);
                if (TutorialConfirmationPopup.getInstance().tutorialContinueDecision)
                {
                    yield return routine.runTask(TutorialRoutine(), eventCommon);
                }
            }
            else
            {
                tutorialFirstTime = false;
                yield return routine.runTask(TutorialRoutine(), eventCommon);
            }
        }
        // Starts the bowling camera animation at normal speed. The batsman's pose trigger is set
        // at the end of this frame.
        switchCameraAnim("switchBowl", 1f);
        StartCoroutine(switchBatPose());


        // Waits for the bowler's run-up to finish.
        yield return routine.runTask(bowlerGoToPitch(), eventCommon);

        // The bowling area is active only while the player aims with the hit marker UI.
        bowlArea.gameObject.SetActive(true);
        StartCoroutine(AudioManagerTest.getInstance().focusStart());
        // The hit marker UI provides hitPoint, totalRotation, accuracy and loft for the rest of
        // this method.
        yield return routine.runFlow(uiHitMarker.FlowStartUI(routine.SubRoutine, autoSimScore, routineSingleBall));
        StartCoroutine(AudioManagerTest.getInstance().focusRelease());


        bowlArea.gameObject.SetActive(false);
        Vector3 hitPoint = uiHitMarker.hitPoint;
        // A zero hit point means no aim point was set. The ball is then sent to CommonInfo.noBall
        // as a no-ball and cannot also be wide.
        if (uiHitMarker.hitPoint == Vector3.zero)
        {
            hitPoint = CommonInfo.Instance.noBall.position;
            noBall = true;
            wideBall = false;
        }
        else
        {
            noBall = false;
        }

        MatchSim.Instance.noBall = noBall;

        //following is the code which adds force of velocity to bowler
        Vector3 impulse = new Vector3();
        Vector3 direction = hitPoint - routineSingleBall.bowlerBallDelivery.GetComponent<Bowler>().bowlerBall.transform.position;
        float forceInSec = 0.25f;
        float distance = direction.magnitude;
        // Flight time grows with distance: 18 units gives 18 / 4.5 = 4 s.
        forceInSec = distance / 4.5f;

        float mass = Ball.Instance.rigidbody.mass;
        // Gives the velocity times mass that carries the ball along direction in forceInSec
        // seconds under gravity: v = (d - ½·g·t²) / t. With gravity (0,-3,0) and t = 4 s, the term
        // -½·g·t² adds (0,24,0), which is 6 units/s of upward speed per unit of mass.
        impulse = mass * (direction - 0.5f * Physics.gravity * forceInSec * forceInSec) / forceInSec;
        routineSingleBall.bowlerBallDelivery.GetComponent<Bowler>().force = impulse;
        Ball.Instance.setSwing(uiHitMarker.totalRotation);
        Ball.Instance.trailRender.time = trailBowlTime;
        // The bat's z position is passed to the delivery flow, which moves the ball along the
        // stored force.
        yield return routine.runFlow(routineSingleBall.FlowBowlUserDelivery(routine.SubRoutine, CommonInfo.Instance.batPos.position.z));
        uiHitMarker.HitMarker.SetActive(false);
        // A legal ball is wide if it ends at or beyond either x limit of the hit marker area;
        // touching a limit counts as wide.
        if (!noBall)
        {
            if (Ball.Instance.transform.position.x >= uiHitMarker.maxHitPos.position.x ||
                Ball.Instance.transform.position.x <= uiHitMarker.minHitPos.position.x)
            {
                wideBall = true;
            }
            else
            {
                wideBall = false;
            }
        }
        // The PERFECT_ACCURACY_METER_BOWLING card overrides the meter and sets accuracy to 1.
        float accuracy = uiHitMarker.accuracy;
        //ps factors in accuracy upgrades
        if (CardEffect.Instance.getActiveCardEffect(Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING))
            accuracy = 1f;
        float loft = uiHitMarker.loft;
        // Player skill mixes the accuracy skill at 70% and the swing skill at 30%.
        float ps = DataManager.instance.playerCareer.getAccuracySkill() * 0.7f + DataManager.instance.playerCareer.getSwingSkill() * 0.3f;
        float bf = DataManager.instance.playerCareer.bowlingForm;
        float lbf = DataManager.instance.matchManger.playerMatch.userPlayInfo.bowlingForm;
        float gameSwing = uiHitMarker.getSwingPercentile();
        int battingOrder = MatchSim.Instance.strikeEndID;
        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_BOWLING.SWING.ToString(), new Dictionary<string, string>
        {
            {"amount", ""+uiHitMarker.totalRotation}
        });
        // The striker's position in the batting order, as a 0 to 1 factor; it adds 10% to the
        // skill side of cv.
        float cBattingOrder = Utility.range(0, 9, 0f, 1, battingOrder);
        float cGameSwing = gameSwing;
        // Skill as a 0 to 1 value: 80% of ps always counts, and the other 20% is scaled by the
        // mean of career form and match form. For example, ps 50 with both forms at 100 gives (40
        // + 1·10) / 100 = 0.5, while both forms at 0 give 0.4.
        float cSkills = (ps * 0.8f + (bf / 100 * 0.5f + lbf / 100 * 0.5f) * (ps * 0.2f)) / 100f;
        // w is the weight of skill against meter accuracy, taken from cSkills over 0.30 to 0.49,
        // so accuracy always carries more than half of cv.
        float w = Utility.range(0f, 1f, 0.30f, 0.49f, cSkills);
        // Blends skill with the batting order factor, then weighs that against meter accuracy.
        // With w = 0.4, cSkills 0.5, batting factor 0 and accuracy 0.8: 0.45·0.4 + 0.8·0.6 = 0.66.
        float cv = (cSkills * 0.9f + cBattingOrder * 0.10f) * w + accuracy * (1 - w);
        // More swing raises cv by up to a third, and the result is capped at 1.
        cv = Mathf.Min(1, cv * Utility.range(0f, 1f, 1f, 1.33f, cGameSwing));


        // cv becomes a 0 to 100 score, then a match card multiplier is applied after the cap, so
        // any multiplier above 1 can push cv past 100.
        cv = cv * 100;
        float cardEffect = CardEffect.Instance.getMatchCardEffect(Cards.MatchCards.CV_BOOST_BOWLING);
        cv = cv * cardEffect;

        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_BOWLING.BALL_HITS_MARKER.ToString(), new Dictionary<string, string>
        {
            {"MarkerType", "" + HitMarkerCollision.hitWithMarker}
        });
        // Bowled path: the ball hit a GREEN marker in a cluster that allows bowled, and cv is at
        // least 70. The batsman plays a straight animation and misses.
        if (HitMarkerCollision.hitWithCluster != null && HitMarkerCollision.hitWithCluster.isBoldOutPossible && HitMarkerCollision.hitWithMarker == HitMarkerCollision.MarkerType.GREEN && cv >=70)
        {
            missed = true;

            animBatsman1.SetTrigger("switchStraight");
        }
        else if (wideBall)
        {
            // A wide is also a miss. The batsman turns to the leg side when the ball is left of
            // the field centre in x, and to the off side otherwise.
            missed = true;
            if (Ball.Instance.transform.position.x < CommonInfo.Instance.fieldCenter.position.x)
            {
                animBatsman1.SetTrigger("switchLeg");
            }
            else
            {
                animBatsman1.SetTrigger("switchOff");
            }
            Stump.resetALL();
        }
        else
        {
            // AI shot path. With a zero trail time the ball leaves no trail when it is reset, and
            // hitBallAI then reads the reset ball position as the shot's start point.
            Ball.Instance.trailRender.time = 0f;
            yield return routine.runTask(resetBall(), eventCommon);
            Fielder.FielderCollided = false;
            Stump.resetALL();
            hitBallAI(HitMarkerCollision.hitWithMarker, HitMarkerCollision.hitWithCluster, loft, accuracy, cv);
            Ball.Instance.startHit();
            fielderAI.callUponFielders();
            cameraAnimRunning = true;
            // The batsman's running routine starts together with the fielders chasing the ball.
            StartCoroutine(CommonInfo.Instance.batsman.GetComponent<Batsman>().startRBW());
        }

        // Waits for the result. This also calls declareRun, so runLastBall and isBoldOut are final
        // after this line.
        yield return routine.runTask(waitForBallEnd(), eventCommon);
        MatchSim.Instance.CanvasActiveCardMinigame.gameObject.SetActive(false);

        // In tutorial success mode, every legal delivery counts as a success, whatever the result.
        if (MatchSim.Instance.isTutorialOn)
        {
            if (TutorialV1.getInstance().bowlingSuccessMode && !noBall)
            {
                TutorialV1.getInstance().bowlingSuccessCount++;
                TutorialV1.getInstance().updateBowlingSuccessTexts();
            }
            if (TutorialV1.getInstance().checkTutorialCompleteBowling())
            {
                TutorialV1.getInstance().bowlingTutorialDone = true;
            }
        }

        // After a wicket the minigame canvas is hidden and an illustration plays: BOWLED if
        // declareRun set isBoldOut, CATCHOUT otherwise.
        if (runLastBall == -1)
        {
            yield return routine.runTask(delay(timeAfterWicket), eventCommon);
            canvasMinigame.SetActive(false);
            TutorialV1.getInstance().enableSuccessPanelVisibility(false);
            if (isBoldOut)
            {
                yield return routine.runFlow(IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine,
                    IllustrationScript.IllustrationType.BOWLED));
            }
            else
            {
                yield return routine.runFlow(IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine,
                    IllustrationScript.IllustrationType.CATCHOUT));
            }
        }
        else
        {
            // Non-wicket results only pause before the canvas is hidden.
            yield return routine.runTask(delay(timeAfterDotSingle), eventCommon);
            canvasMinigame.gameObject.SetActive(false);
        }
        if (MatchSim.Instance.isTutorialOn)
        {
            TutorialV1.getInstance().enableSuccessPanelVisibility(false);
            if (TutorialV1.getInstance().checkTutorialCompleteBowling() && !TutorialV1.getInstance().bowlingCompleteDisplayed)
            {
                yield return routine.runTask(TutorialV1.getInstance().bowlingCompleteRoutine());
            }
        }
        // Resets fielders, batsmen and swing, stops the camera from following the ball, and sends
        // the camera back to its start animation for the next delivery.
        fielderAI.reset();
        fielderAI.resetDirectly();
        Batsman.resetAllBatsman();
        Ball.Instance.setSwing(0);

        lookAtBall = false;
        animCamera.SetTrigger("switchToStart");
        textRun.enabled=false;
    }

    /// <summary>
    /// Waits one second, turns on bowling success mode, shows the bowling tutorial, then signals
    /// eventCommon.
    /// </summary>
    IEnumerator TutorialRoutine()
    {
        yield return new WaitForSeconds(1f);
        TutorialV1.getInstance().activateBowlingSuccessMode();
        yield return StartCoroutine(Tutorials.Instance.showTutorial(TutorialResources.TutResType.BOWLING));
        eventCommon.trigger();
    }

    /// <summary>
    /// The batsman's pose trigger is set at the end of the frame in which Flow starts this.
    /// </summary>
    IEnumerator switchBatPose()
    {
        yield return new WaitForEndOfFrame();
        animBatsman1.SetTrigger("switchBatPose");
    }

    /// <summary>
    /// Only accuracy decides the result: above 0.3 returns true. loft has no effect.
    /// </summary>
    bool checkGoodPerformance(float loft, float accuracy)
    {
        if (accuracy > 0.3f)
            return true;
        return false;
    }
    /// <summary>
    /// Every camera animation starts through here, so cameraAnimRunning is set until
    /// onCameraAnimFinished clears it.
    /// </summary>
    void switchCameraAnim(string animName, float speed)
    {
        cameraAnimRunning = true;
        animCamera.speed = speed;
        animCamera.SetTrigger(animName);

    }

    /// <summary>
    /// Runs the bowler's run-up and then signals eventCommon, so Flow can wait for it through
    /// routine.runTask.
    /// </summary>
    IEnumerator bowlerGoToPitch()
    {
        yield return StartCoroutine(routineSingleBall.BowlUserRunToBall());
        eventCommon.trigger();
    }

    /// <summary>
    /// Same pattern as bowlerGoToPitch, for the delivery action.
    /// </summary>
    IEnumerator bowlerActDelivery()
    {
        yield return StartCoroutine(routineSingleBall.BowlUserActDelivery());
        eventCommon.trigger();
    }

    public void onCameraAnimFinished()
    {
        cameraAnimRunning = false;
    }

    /// <summary>
    /// Pulls the camera container back, opposite to where the view camera faces, tilted slightly up
    /// (+0.12 y) and forward (+0.10 z). It then switches to the top view when switchCamera is set.
    /// </summary>
    void animateCameraAfterHit()
    {
        Vector3 zoomOutDirection = -1 * cameraView.transform.forward;
        zoomOutDirection.y += 0.12f;
        zoomOutDirection.z += 0.10f;
        CameraRotate.zoomOut(cameraContainer, zoomOutDirection, zoomOutTime, 7.2f);
        if (switchCamera)
        {
            cameraContainer.gameObject.SetActive(false);
            cameraTopView.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Chooses where the AI batsman sends the ball and how long it stays in the air, from the
    /// marker type and cv. It then sets the batsman and camera animations and applies the impulse
    /// after a short delay. timeMultiplier turns distance into flight time, so larger values give
    /// higher, slower shots.
    /// </summary>
    void hitBallAI(HitMarkerCollision.MarkerType markerType, BowlMarker.MarkerCluster markerCluster, float loft, float accuracy, float cv)
    {
        Vector3 position, ballPosition = Ball.Instance.transform.position;
        Vector3 batsmanPosition = CommonInfo.Instance.batPos.position;
        bool onPitch = ballPosition.x > batsmanPosition.x ? false : true;
        float timeMultiplier = -1;
        Vector3 target = Vector3.zero;
        timeMultiplier = 0.300f;
        currentMarkerType = markerType;
        bool forceBoundary = false;
        // With the NO_BOUNDARIES_BOWLING card, every shot goes through the GREEN branch, which
        // only blocks or hits to a catch.
        if (CardEffect.Instance.getActiveCardEffect(Cards.ActiveCards.NO_BOUNDARIES_BOWLING))
            forceBoundary = true;
        string shotName;
        if (markerType == HitMarkerCollision.MarkerType.GREEN || forceBoundary)
        {
            // Below cv 67 the batsman blocks into the half of the field on the ball's side of the
            // field centre in x: 180–360° when the ball is left of it, 0–180° otherwise. The first
            // two range values are overwritten right away.
            if (cv < 67f)
            {
                float rangeDeg = 0.07f;
                float rangeMag = 0.02f;
                rangeMag = 0.05f;
                rangeDeg = 0.025f;
                int startAngle;
                int endAngle;
                if (Ball.Instance.transform.position.x < CommonInfo.Instance.fieldCenter.position.x)
                {
                    startAngle = 180;
                    endAngle = 360;
                }
                else
                {
                    startAngle = 0;
                    endAngle = 180;
                }
                target = CCUtility.Instance.getRandomPoint(startAngle, endAngle, rangeDeg, rangeMag);
                timeMultiplier = UnityEngine.Random.Range(0.3f, 0.35f);
                shotName = "block forOut";
            }
            else
            {
                // At cv 67 or more the ball goes toward a fielder chosen between the stored angle
                // zones; both sides make the same call.
                shotName = "for_catch";

                if (Ball.Instance.transform.position.x < CommonInfo.Instance.fieldCenter.position.x)
                {
                    CCUtility.Instance.selectFielder(ref target, HitMarkerCollision.angleZone1Static, HitMarkerCollision.angleZone2Static);
                }
                else
                {
                    CCUtility.Instance.selectFielder(ref target, HitMarkerCollision.angleZone1Static, HitMarkerCollision.angleZone2Static);
                }
                position = Ball.Instance.transform.position;
                position.y = target.y;
                // The target is moved onto the line from the ball to the fielder, at 75–100% of
                // that distance, then jittered. Flight time of 0.4–0.5 per unit of distance gives
                // a high, catchable ball.
                float catchDistance = Vector3.Distance(position, target) * UnityEngine.Random.Range(0.75f, 1f);
                Vector3 dir = (target - position);
                target = dir.normalized * catchDistance + position;
                CCUtility.Instance.addGlitchToVector(UnityEngine.Random.Range(0.01f, 1f), 0.5f, true, ref target);
                timeMultiplier = UnityEngine.Random.Range(0.4f, 0.5f);
            }
        }
        else if (markerType == HitMarkerCollision.MarkerType.RED)
        {
            // The int overload gives a whole number from 0 to 99. Below cv 30, values under 70
            // give a six, a 70% chance; at cv 30 or more, a RED marker never gives a six.
            float hitOverBoundary = UnityEngine.Random.Range(0, 100);
            bool hitForSix = false;
            if (cv < 30)
            {
                if (hitOverBoundary < 70f)
                    hitForSix = true;
            }
            else
            {
                hitForSix = false;
            }
            if (!hitForSix)
            {
                float rangeDeg = 0.05f;
                float rangeMag = 0.015f;
                float random = UnityEngine.Random.Range(0, 100);
                // A four: lower cv gives a wider spread and a lofted shot, cv from 30 to under 50
                // a semi lofted one, and 50 or more a ground shot. playGapShotBetweenAngles then
                // sets the target from the ball position and the zone angles.
                if (cv < 30)
                {
                    rangeMag = 0.6f;
                    rangeDeg = 0.9f;
                    timeMultiplier = UnityEngine.Random.Range(0.22f, 0.3f);
                    shotName = "lofted";
                }
                else if (cv < 50)
                {
                    rangeMag = 0.7f;
                    rangeDeg = 0.3f;
                    timeMultiplier = UnityEngine.Random.Range(0.15f, 0.2f);
                    shotName = "semi lofted";
                }
                else
                {
                    rangeMag = 0.025f;
                    rangeDeg = 0.3f;
                    timeMultiplier = UnityEngine.Random.Range(0.15f, 0.13f);
                    shotName = "ground";
                }
                shotName += " for4";
                CCUtility.Instance.playGapShotBetweenAngles(ballPosition, ref target, HitMarkerCollision.angleZone1Static, HitMarkerCollision.angleZone2Static, rangeDeg, rangeMag);
            }
            else
            {
                // A six lands 0 to 1 unit beyond the boundary distance from the field centre, on
                // the ball's side in x. For example, a boundary 40 units away with a roll of 0.5
                // puts the target 40.5 units from the centre.
                float magnitude = Vector3.Distance(CommonInfo.Instance.boundaryPos.position, CommonInfo.Instance.fieldCenter.position) + UnityEngine.Random.Range(0f, 1f);
                if (Ball.Instance.transform.position.x < CommonInfo.Instance.fieldCenter.position.x)
                {
                    target.Set(-1, 0, UnityEngine.Random.Range(-1f, 1f));
                }
                else
                {
                    target.Set(1, 0, UnityEngine.Random.Range(-1f, 1f));
                }
                target.Normalize();
                target *= magnitude;
                timeMultiplier = UnityEngine.Random.Range(0.3f, 0.45f);
                target = CommonInfo.Instance.fieldCenter.position + target;
                shotName = "forSIX";

            }
        }
        else
        {
            // Any other marker type: cv picks a random shot band, each roll is a whole number from
            // 0 to 99, and each band's timeMultiplier is scaled from cv within that band.
            float rangeDeg = 0.07f;
            float rangeMag = 0.02f;

            float random = UnityEngine.Random.Range(0, 100);
            int startAngle = HitMarkerCollision.angleZone1Static;
            int endAngle = HitMarkerCollision.angleZone2Static;
            // This first point is replaced by the getRandomPoint call after the bands, which uses
            // the possibly updated angles and ranges.
            target = CCUtility.Instance.getRandomPoint(startAngle, endAngle, rangeDeg, rangeMag);
            // cv above 90 gives block 20%, semi lofted 20%, lofted 60%. A block narrows the angles
            // to the ball's half of the field.
            if (cv > 90)
            {
                float r = UnityEngine.Random.Range(0, 100);
                if (r < 20)
                {
                    shotName = "block";
                    rangeMag = 0.05f;
                    rangeDeg = 0.025f;
                    timeMultiplier = UnityEngine.Random.Range(0.3f, 0.35f);
                    textDebugMarker.text += " block";
                    if (Ball.Instance.transform.position.x < CommonInfo.Instance.fieldCenter.position.x)
                    {
                        startAngle = 180;
                        endAngle = 360;
                    }
                    else
                    {
                        startAngle = 0;
                        endAngle = 180;
                    }
                }
                else if (r < 40)
                {
                    shotName = "semi lofted";
                    rangeMag = 0.6f;
                    rangeDeg = 0.1f;
                    timeMultiplier = Utility.range(90, 100, 0.2f, 0.29f, cv);
                    textDebugMarker.text += " semi";

                }
                else
                {
                    shotName = "lofted";
                    rangeMag = 0.45f;
                    rangeDeg = 0.81f;
                    timeMultiplier = Utility.range(90, 100, 0.36f, 0.50f, cv);
                    textDebugMarker.text += " loft";
                }
            }
            else if (cv > 80)
            {
                // cv above 80 up to 90 gives block 20%, semi lofted 40%, lofted 40%.
                float r = UnityEngine.Random.Range(0, 100);
                if (r < 20)
                {
                    rangeMag = 0.05f;
                    rangeDeg = 0.025f;
                    timeMultiplier = UnityEngine.Random.Range(0.3f, 0.35f);
                    textDebugMarker.text += " block";
                    shotName = "block";
                    if (Ball.Instance.transform.position.x < CommonInfo.Instance.fieldCenter.position.x)
                    {
                        startAngle = 180;
                        endAngle = 360;
                    }
                    else
                    {
                        startAngle = 0;
                        endAngle = 180;
                    }
                }
                else if (r < 60)
                {
                    rangeMag = 0.6f;
                    rangeDeg = 0.1f;
                    timeMultiplier = Utility.range(80, 90, 0.18f, 0.26f, cv);
                    textDebugMarker.text += " semi";
                    shotName = "semi lofted";
                }
                else
                {
                    rangeMag = 0.53f;
                    rangeDeg = 0.85f;
                    timeMultiplier = Utility.range(80, 90, 0.34f, 0.45f, cv);
                    textDebugMarker.text += " loft";
                    shotName = "lofted";
                }
            }
            else if (cv > 60)
            {
                // cv above 60 up to 80 gives block 40%, ground 30%, semi lofted 20%, lofted 10%.
                float r = UnityEngine.Random.Range(0, 100);
                if (r < 40)
                {
                    rangeMag = 0.05f;
                    rangeDeg = 0.025f;
                    timeMultiplier = UnityEngine.Random.Range(0.3f, 0.35f);
                    textDebugMarker.text += " block";
                    if (Ball.Instance.transform.position.x < CommonInfo.Instance.fieldCenter.position.x)
                    {
                        startAngle = 180;
                        endAngle = 360;
                    }
                    else
                    {
                        startAngle = 0;
                        endAngle = 180;
                    }
                    shotName = "block";
                }
                else if (r < 70)
                {
                    rangeMag = 0.1f;
                    rangeDeg = 0.025f;
                    timeMultiplier = Utility.range(60f, 80f, 0.25f, 0.30f, cv);
                    textDebugMarker.text += " ground";
                    shotName = "ground shot";
                }
                else if (r < 90)
                {
                    rangeMag = 0.6f;
                    rangeDeg = 0.1f;
                    timeMultiplier = Utility.range(60, 80, 0.18f, 0.25f, cv);
                    textDebugMarker.text += " semi";
                    shotName = "semi lofted";
                }
                else
                {
                    rangeMag = 0.6f;
                    rangeDeg = 0.9f;
                    timeMultiplier = Utility.range(60, 80, 0.32f, 0.42f, cv);
                    textDebugMarker.text += " loft";
                    shotName = "lofted";
                }
            }
            else if (cv > 40)
            {
                // cv above 40 up to 60 gives ground 30%, semi lofted 30%, lofted 40%, with no
                // block.
                float r = UnityEngine.Random.Range(0, 100);
                if (r < 30)
                {
                    rangeMag = 0.1f;
                    rangeDeg = 0.025f;
                    timeMultiplier = Utility.range(40, 60, 0.2f, 0.30f, cv);
                    textDebugMarker.text += " ground";
                    shotName = "ground";
                }
                else if (r < 60)
                {
                    rangeMag = 0.6f;
                    rangeDeg = 0.1f;
                    timeMultiplier = Utility.range(40, 60, 0.15f, 0.21f, cv);
                    textDebugMarker.text += " semi";
                    shotName = "semi lofted";
                }
                else
                {
                    rangeMag = 0.6f;
                    rangeDeg = 0.9f;
                    timeMultiplier = Utility.range(40, 60, 0.25f, 0.35f, cv);
                    textDebugMarker.text += " loft";
                    shotName = "lofted";
                }
            }
            else
            {
                // cv of 40 or less gives ground 20%, semi lofted 30%, lofted 50%.
                float r = UnityEngine.Random.Range(0, 100);
                if (r < 20)
                {
                    rangeMag = 0.1f;
                    rangeDeg = 0.025f;
                    timeMultiplier = Utility.range(0f, 40f, 0.18f, 0.25f, cv);
                    textDebugMarker.text += " ground";
                    shotName = "ground";
                }
                else if (r < 50)
                {
                    rangeMag = 0.6f;
                    rangeDeg = 0.1f;
                    timeMultiplier = Utility.range(0f, 40f, 0.13f, 0.20f, cv);
                    textDebugMarker.text += " semi";
                    shotName = "semi lofted";
                }
                else
                {
                    rangeMag = 0.6f;
                    rangeDeg = 0.9f;
                    timeMultiplier = Utility.range(0f, 40f, 0.22f, 0.30f, cv);
                    textDebugMarker.text += " loft";
                    shotName = "lofted";
                }
            }

            target = CCUtility.Instance.getRandomPoint(startAngle, endAngle, rangeDeg, rangeMag);
        }

        //time to show what ai played as selection
        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_BOWLING.AI_HIT_TYPE.ToString(), new Dictionary<string, string>
        {
            {"aiShot", ""+shotName}
        });
        // The batsman's swing animation follows the side the target lies on, as judged from the
        // bat position.
        shotType = CCUtility.Instance.calcShotType(CommonInfo.Instance.batPos.position, target);
        if (shotType == CommonInfo.ShotType.OFF)
        {
            animBatsman1.SetTrigger("switchOff");
        }
        else if (shotType == CommonInfo.ShotType.LEG)
        {
            animBatsman1.SetTrigger("switchLeg");
        }
        else if (shotType == CommonInfo.ShotType.STRAIGHT)
        {
            animBatsman1.SetTrigger("switchStraight");
        }


        setCameraResultAnim(target);

        // The ball is struck 0.14 s after this call, using the ball position read at the start of
        // this method as the launch point.
        StartCoroutine(addForceAfterDelay(0.14f, target, ballPosition, timeMultiplier));
    }

    /// <summary>
    /// Makes Update follow the ball with the camera and picks a result camera animation from the
    /// shot angle measured at the bat. The straight, 30–180° and 180–330° sectors each use their
    /// own set of triggers.
    /// </summary>
    void setCameraResultAnim(Vector3 target)
    {
        lookAtBall = true;
        if (isTestCameraAnim)
        {
            switchCameraAnim(testCameraAnimTrigger, camSpeed);
            noBall = true;
            return;
        }
        float angle = CCUtility.Instance.calcShotAngle(CommonInfo.Instance.batPos.position, target);
        // Straight shots (30° or less, or 330° or more) use ST4 to ST6 when fielderAI.overBoundary
        // is set at this moment, and ST1 to ST3 otherwise; the int Range excludes its upper bound.
        if (angle <= 30 || angle >= 330)
        {
            if (fielderAI.overBoundary)
            {
                switchCameraAnim("switchToST" + UnityEngine.Random.Range(4, 7), camSpeed);
            }
            else
            {
                switchCameraAnim("switchToST" + UnityEngine.Random.Range(1, 4), camSpeed);
            }
        }
        else if (angle > 30 && angle <= 180)
        {
            if (angle <= 60)
            {
                // Each else-if rolls again, so the odds are about 33% for the first trigger, 0.67
                // × 0.66 ≈ 44% for the second and 23% for the third. The same holds for the LOF
                // set below.
                if (UnityEngine.Random.Range(0, 100) < 33)
                    switchCameraAnim("switchToBOF", camSpeed);
                else if (UnityEngine.Random.Range(0, 100) < 66)
                    switchCameraAnim("switchToBTL", camSpeed);
                else
                    switchCameraAnim("switchToBOF1", camSpeed);
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < 33)
                    switchCameraAnim("switchToLOF", camSpeed);
                else if (UnityEngine.Random.Range(0, 100) < 66)
                    switchCameraAnim("switchToLOF2", camSpeed);
                else
                    switchCameraAnim("switchToLOF1", camSpeed);
            }

        }
        else if (angle < 330 && angle > 180)
        {
            if (angle <= 270)
            {
                // Rolls of 0 to 49 out of 0 to 99 give an even split between the two triggers.
                if (UnityEngine.Random.Range(0, 100) < 50)
                    switchCameraAnim("switchToLOM", camSpeed);
                else
                    switchCameraAnim("switchToLOM1", camSpeed);

            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < 50)
                    switchCameraAnim("switchToBOM", camSpeed);
                else
                    switchCameraAnim("switchToBOM1", camSpeed);
            }
        }
    }

    /// <summary>
    /// Applies the AI shot as an impulse after the delay, using the same ballistic formula as the
    /// delivery, with flight time = distance × timeMultiplier. For example, 20 units at 0.3 gives 6
    /// s, and gravity (0,-3,0) then adds ½·3·36 / 6 = 9 units/s of upward speed.
    /// </summary>
    IEnumerator addForceAfterDelay(float delay, Vector3 target, Vector3 ballPos, float timeMultiplier)
    {
        Vector3 impulse = new Vector3();
        yield return new WaitForSeconds(delay);
        Vector3 direction = target - ballPos;
        float forceInSec = direction.magnitude * timeMultiplier;
        float mass = Ball.Instance.rigidbody.mass;
        impulse = mass * (direction - 0.5f * Physics.gravity * forceInSec * forceInSec) / forceInSec;
        Ball.Instance.trailRender.time = trailHitTime;
        Ball.Instance.rigidbody.AddForce(impulse, ForceMode.Impulse);
        AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.BAT_HIT);
    }

    /// <summary>
    /// Shifts uiHitMarker.hitPoint by an amount that grows with inaccuracy: accuracy becomes an
    /// error of 1 - accuracy, and the offset ran is random between 1.5 and 3 times that error,
    /// never under 0.1. For example, accuracy 0.3 gives an error of 0.7 and ran from 1.05 to 2.1.
    /// </summary>
    void addGlitchToHitPoint(float accuracy)
    {
        float maxGlitch = 3f;
        accuracy = 1 - accuracy;
        float ran = Mathf.Max(0.1f, UnityEngine.Random.Range(maxGlitch * accuracy / 2, maxGlitch * accuracy));
        // An error above 0.6 raises the point by 2·ran and moves it back 4·ran in x and z. An
        // error above 0.2 lowers it by ran, and a smaller error raises it by ran.
        if (accuracy > 0.6f)
        {
            uiHitMarker.hitPoint.y = uiHitMarker.hitPoint.y + 2 * ran;
            uiHitMarker.hitPoint.x = uiHitMarker.hitPoint.x - 4 * ran;
            uiHitMarker.hitPoint.z = uiHitMarker.hitPoint.z - 4 * ran;
        }
        else if (accuracy > 0.2f)
        {
            uiHitMarker.hitPoint.y = uiHitMarker.hitPoint.y - ran;
        }
        else
        {
            uiHitMarker.hitPoint.y = uiHitMarker.hitPoint.y + ran;
        }
    }

}
