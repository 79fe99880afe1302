/*
 * Runs one ball of the batting placement minigame as a coroutine driven by a Routine. Flow resets
 * the ball, batsmen and fielders, picks a camera animation and a placement angle from the sim
 * score and player skills, plays the bowling routine, then hands off to the contact UI. The
 * contact result becomes a force on the ball in addForceBall. waitForBallEnd then waits until the
 * ball is missed, fielded, hits the stumps or crosses the boundary, and declareRun turns that
 * outcome into runs or a wicket. resetBall, waitForBallEnd and waitForTap signal the shared
 * eventCommon when done, and Flow ends by triggering eventMinigameFinished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RoutinePlacement : MonoBehaviour {
    /// <summary>
    /// Trail renderer lifetimes in seconds: trailBowlTime is set for the delivery and trailHitTime
    /// after a hit, with the trail set to 0 between them.
    /// </summary>
    private float trailHitTime=0.75f;
    private float trailBowlTime=0.35f;

    /// <summary>
    /// Overwritten on every hit by addForceBall, which picks it between minPow and maxPow from the
    /// skill score.
    /// </summary>
    public float maxPower=200.0f;
    public float zoomOutTime=2.0f;
    
    /// <summary>
    /// When set, Flow shows the batting camera and hides the top view at the start, and
    /// animateCameraAfterHit swaps them back after a hit.
    /// </summary>
    public bool switchCamera;
    public RoutineSingleBall routineSingleBall;
    public int maxWickets=5;

    public UIPlacement uiPlacement;
    public UIContact uiContact;
    public FielderAI fielderAI;
    public Camera cameraTopView;
    public Camera cameraBatsmanView;
    public GameObject cameraBattingContainer;
    public CameraAnimationManual CameraRotate;
    public Animator animCamera;
    public Transform boundary;
    public Transform fieldCenter;
    public Transform innerCircle;
    public Transform zeroCircle;
    public Text textRun;
    public Slider sliderTimer;
    
    /// <summary>
    /// Captured in Start and restored in Flow after the first ball reset, so each ball starts from
    /// the same camera pose; positionCameraStart also feeds decideBattingPlacement.
    /// </summary>
    private Quaternion rotationCameraStart;
    private Vector3 positionCameraStart;
    private bool isStartNewInnings=false;
    
    /// <summary>
    /// Passed to routine.runTask together with resetBall and waitForBallEnd, which trigger it as
    /// their last step.
    /// </summary>
    private RoutineEvent eventCommon=new RoutineEvent();

    private bool tutorialFirstTime=true;

    /// <summary>
    /// Delay before the illustration after a four, six or wicket; timeAfterDotSingle is the delay
    /// for any other result before the minigame canvas is hidden.
    /// </summary>
    public float timeAfterWicket_4_6=1.0f;
    public float timeAfterDotSingle=1.5f;
    private bool isBestScorer = false;
    public RoutineEvent eventMinigameFinished = new RoutineEvent();

    /// <summary>
    /// Set in Flow when contact accuracy or loft is 0; it also ends the waitForBallEnd loop and
    /// makes declareRun roll for a bowled dismissal.
    /// </summary>
    public bool missed;
    public int totalRun;
    public int totalWicket;
    private int totalBall;
    private int bestScore;
    private bool isBoldOut = false;

    /// <summary>
    /// Result of the last ball as set by declareRun: -1 for a wicket, 4 or 6 for boundaries, 0 for
    /// a miss, otherwise Batsman.rbwScore when fielded.
    /// </summary>
    public int runLastBall;

    /// <summary>
    /// While true, Update copies the camera rotation progress into sliderTimer; rotateCamera sets
    /// it and Flow clears it after the contact UI.
    /// </summary>
    private bool checkCameraRotationTimer = false;
    /// <summary>
    /// Output bounds for maxPower in addForceBall, chosen from a skill score passed with the 10 to
    /// 100 input range.
    /// </summary>
    public float minPow = 150;
    public float maxPow = 180;
    /// <summary>
    /// Records the batting camera container pose before any ball is played.
    /// </summary>
    private void Start() {
      rotationCameraStart =
        cameraBattingContainer.transform.rotation;
      positionCameraStart =
        cameraBattingContainer.transform.position;
    }

    /// <summary>
    /// Set by Update on any left mouse button release and cleared by waitForTap before it starts
    /// waiting.
    /// </summary>
    private bool isTapped=false;

    /// <summary>
    /// Set by animateCameraAfterHit so Update keeps the camera container aimed at the ball each
    /// frame; cleared at the end of Flow.
    /// </summary>
    private bool lookAtBall = false;

    public Text textTapToStart;

    public Animator animBatsman1;

    /// <summary>
    /// Checks the ball's end state in priority order: a miss, a stumps hit, fielder contact (catch
    /// or fielded runs), a ball still in the air (six), and otherwise a four. It then updates the
    /// innings totals, logs the result and shows its label.
    /// </summary>
    public void declareRun() {
      isBoldOut = false;
      string declare;
      if( missed ) {

        // On a miss outside the tutorial, the chance of being bowled is a percentage from
        // Utility.range, with a separate match range and output range for each band of career
        // matches.
        int curMatch = DataManager.instance.playerCareer.playerBatStats.matches;

        if (!MatchSim.Instance.isTutorialOn)
        {
            if (curMatch < 5)
            {
                // Random.Range(0, 100) gives 0 to 99; a roll below the value from Utility.range
                // makes the miss a bowled wicket (-1), otherwise it stays a play-and-miss (0).
                runLastBall = UnityEngine.Random.Range(0, 100) <Utility.range(0, 5, 0, 5, curMatch) ? -1 : 0;
            }
            else if (curMatch < 10)
            {
                runLastBall = UnityEngine.Random.Range(0, 100) < Utility.range(5, 10, 5, 8, curMatch) ? -1 : 0;
            }
            else if (curMatch < 30)
            {
                runLastBall = UnityEngine.Random.Range(0, 100) < Utility.range(10, 20, 8, 20, curMatch) ? -1 : 0;
            }
            else
            {
                runLastBall = UnityEngine.Random.Range(0, 100) < Utility.range(20, 45, 20, 35, curMatch) ? -1 : 0;
            }
        }
        else
        {
          // In the tutorial a miss is never a dismissal.
          runLastBall = 0;
        }

        if( runLastBall == 0 ) {
          declare = "Played & Missed";
        }
        else {
          isBoldOut = true;
          declare = "Bold Out!";
        }
      }
      else if( CollisionStump.collidedStumps ) {
        // A stumps hit is also a bowled dismissal; isBoldOut later selects the bowled illustration
        // in Flow.
        isBoldOut = true;
        runLastBall = -1;
        declare = "Bold Out!";
      }
      else if( Fielder.FielderCollided ) {
        // A fielder reaching the ball either catches it for a wicket or the runs come from
        // Batsman.rbwScore; values other than 1 or 2 get the No Runs label but are still added to
        // the total.
        if( Fielder.caughtBall ) {
          runLastBall = -1;
          declare = "Catch Out!";
        }
        else {
          runLastBall = Batsman.rbwScore;
          if( runLastBall==1 ) {
            declare = "Single";
          }
          else if( runLastBall ==2 ) {
            declare = "Two Runs";
          }
          else {
            declare = "No Runs";
          }
        }
      }
      else if( Ball.Instance.isOnAir ) {
        // With no miss, stumps hit or fielder contact, the ball ended by crossing the boundary:
        // still airborne counts as six, otherwise four.
        runLastBall = 6;
        declare = "SIX";
      }
      else {
        runLastBall = 4;
        declare = "FOUR";
      }
      // Every outcome, wickets included, counts as a ball faced.
      totalBall++;
        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_BATTING.BATTING_BALL_SCORE.ToString(), new
        System.Collections.Generic.Dictionary<string, string> { { "State", string.Empty + declare }});
        // A wicket adds no runs; otherwise runs accumulate and bestScore keeps the highest total
        // seen, which resetInnings does not clear.
        if ( runLastBall == -1 ) {
        totalWicket++;
      }
      else {
        totalRun+= runLastBall;
        if( bestScore < totalRun ) {
          bestScore = totalRun;
          textRun.text = declare;
          textRun.enabled = true;
        }
      }
      textRun.text = declare;
      textRun.enabled = true;

      AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.RUN_DISPLAY);

      // The label is set for every result, then hidden again for fours, sixes and wickets, which
      // get a full illustration in Flow instead.
      if (runLastBall >= 4 || runLastBall == -1)
          textRun.enabled = false;

    }

    /// <summary>
    /// Flashes the text yellow count times, each cycle 0.62 s yellow then 0.62 s in its previous
    /// colour; count 0 or less does nothing, and count 2 takes about 2.48 s.
    /// </summary>
    private IEnumerator hightlightText(Text text,int count) {
      float stepTime=0.62f;
      while( count-- > 0 ) {
        Color c=text.color;
        text.color=Color.yellow;
        yield return new WaitForSeconds(stepTime);
        text.color=c;
        yield return new WaitForSeconds(stepTime);
      }
    }

    /// <summary>
    /// Waits one second, then signals eventCommon.
    /// </summary>
    protected IEnumerator minigameStart() {
      yield return new WaitForSeconds(1);
      eventCommon.trigger();
    }

    public void startNewInnings() {
      isStartNewInnings=true;
    }

    /// <summary>
    /// Clears the per-innings counters and the run label; Flow starts it without waiting, and since
    /// the work comes before the first yield it is done when StartCoroutine returns.
    /// </summary>
    private IEnumerator resetInnings() {
      textRun.enabled=false;
      totalRun=0;
      totalBall=0;
      totalWicket=0;
      isBestScorer=false;
      yield return 0;
    }

    /// <summary>
    /// Waits for Ball.reset to finish, then signals eventCommon so a runTask waiting on it can
    /// continue.
    /// </summary>
    protected IEnumerator resetBall()
    {
        yield return StartCoroutine(Ball.Instance.reset());
        eventCommon.trigger();
    }


    /// <summary>
    /// Polls every frame until the ball reaches an end state, then stops the ball and fielders,
    /// waits for running to end and declares the result.
    /// </summary>
    protected IEnumerator waitForBallEnd() {
      // Ball and boundary are set to the field centre height so distances are horizontal; crossing
      // means the ball is farther from the centre than the boundary marker, e.g. 71 units against
      // a boundary at 70.
      Vector3 ballPos=Ball.Instance.transform.position,centerPos=fieldCenter.transform.position;
      ballPos.y=centerPos.y;
      Vector3 boundaryPos=boundary.transform.position;
      boundaryPos.y=centerPos.y;
      bool crossedBoundary=false;

      // Checked once before the loop so a ball already past the boundary ends the wait at once.
      crossedBoundary=Vector3.Distance(ballPos, centerPos) >
        Vector3.Distance(centerPos,boundaryPos);
      while( !missed && !Fielder.FielderCollided &&
          !crossedBoundary && ! CollisionStump.collidedStumps )
      {
        yield return new WaitForEndOfFrame();
        ballPos = Ball.Instance.transform.position;
        ballPos.y = centerPos.y;
        crossedBoundary = Vector3.Distance(ballPos, centerPos) >
          Vector3.Distance(centerPos, boundaryPos);
      }

      if( crossedBoundary ) {
        AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.BOUNDARY);
      }
      // Once an end state is reached, fielders are called off and the ball is stopped and reset
      // before it is hidden.
      fielderAI.cancelFielders();
      Ball.Instance.stopHit();
      yield return StartCoroutine(Ball.Instance.reset());

      Ball.Instance.gameObject.SetActive(false);

      // Waits only while the batsmen are running and no boundary, air or stumps outcome applies,
      // so a fielded ball is scored after running ends.
      while( Batsman.isRunning &&
          !Ball.Instance.isOnAir && !crossedBoundary &&
          !CollisionStump.collidedStumps ) {
        yield return new WaitForEndOfFrame();
      }

      // declareRun must run before eventCommon fires, because Flow reads runLastBall right after
      // this task.
      declareRun();
      eventCommon.trigger();
    }

    /// <summary>
    /// Records taps, mirrors the camera rotation progress into the timer slider while it is active,
    /// and keeps the camera aimed at the ball after a hit.
    /// </summary>
    private void Update() {
      if( Input.GetMouseButtonUp(0) ) {
        isTapped=true;
      }
      if( checkCameraRotationTimer ) {
        sliderTimer.value = CameraRotate.getRotationProgress();
      }

      if( lookAtBall )
        cameraBattingContainer.transform.LookAt(Ball.Instance.transform.position);
    }

    /// <summary>
    /// Turns on tutorial batting success mode, then waits for the placement tutorial to finish.
    /// </summary>
    private IEnumerator TutorialRoutine()
    {
        yield return new WaitForSeconds(0.1f);
        TutorialV1.getInstance().activateBattingSuccessMode();
        yield return StartCoroutine(Tutorials.Instance.showTutorial(TutorialResources.TutResType.PLACEMENT));
        yield return 0;
    }


    /// <summary>
    /// isTapped is cleared first so only a mouse release after the prompt appears ends the wait.
    /// </summary>
    private IEnumerator waitForTap()
    {
        textTapToStart.gameObject.SetActive(true);
        isTapped=false;
        while( !isTapped ) {
            yield return new WaitForEndOfFrame();
        }
        textTapToStart.gameObject.SetActive(false);
        eventCommon.trigger();
    }

    /// <summary>
    /// autoSimScore selects the camera animation group (4 or 6, -1, or anything else), feeds the
    /// placement angle and the contact UI, and sets the camera rotation speed.
    /// </summary>
    public IEnumerator Flow(Routine routine, int autoSimScore, GameObject canvasMinigame) {
        CCAnalytics.Instance.logTimedEventStart(CC_EVENTS_BATTING.BATTING.ToString());

        if(MatchSim.Instance.isTutorialOn && !TutorialV1.getInstance().checkTutorialComplete())
        {
            // On the first two tutorial placements the score is forced to 6, which selects the
            // boundary camera animations and the fastest base rotation.
            if (TutorialV1.getInstance().tutResource.getPlacementCount() == 1 || TutorialV1.getInstance().tutResource.getPlacementCount() == 2)
            {
                autoSimScore = 6;
            }
            if (TutorialV1.getInstance().battingSuccessMode)
                TutorialV1.getInstance().enableSuccessPanelVisibility(true);
        }

        // Innings totals, stumps, batsmen, the bowling routine and fielders are reset first;
        // routineSingleBall.reset reinstalls its bowling flow so it can be run below.
        StartCoroutine(resetInnings());
        Stump.resetALL();
        Batsman.resetAllBatsman();
        routineSingleBall.reset();
        fielderAI.resetDirectly();

        // Lowers gravity to 3 units per second squared downward for the ball flight.
        Physics.gravity=new Vector3(0,-3,0);
        FielderMarker.getInstance().populateMarker();

        // The bowler's NavMeshAgent speed and acceleration are saved here and written back after
        // the delivery.
        float bowlerAcceleration=CommonInfo.Instance.bowler.gameObject.GetComponent<NavMeshAgent>().acceleration;
        float bowlerSpeed=CommonInfo.Instance.bowler.gameObject.GetComponent<NavMeshAgent>().speed;

        textRun.enabled=false;
        Ball.Instance.gameObject.SetActive(false);

        if( switchCamera ) {
            cameraBattingContainer.gameObject.SetActive(true);
            cameraTopView.gameObject.SetActive(false);
        }

        // Ball is reset and the camera container returned to its Start pose before the delivery.
        yield return routine.runTask(resetBall(),eventCommon);
        cameraBattingContainer.transform.rotation=rotationCameraStart;
        cameraBattingContainer.transform.position=positionCameraStart;

        animBatsman1.SetTrigger("switchBatPose");

        cameraCycle = autoSimScore;

        // Placement and swing skill are blended equally into ps, which picks one of three camera
        // sets with two separate rolls: above 66, set 0 gets 50%, set 1 gets 80% of the rest
        // (40%), set 2 the last 10%.
        float ps = DataManager.instance.playerCareer.getPlacementSkill() * 0.5f +
            DataManager.instance.playerCareer.getSwingSkill() * 0.5f;

        int setNo = 0;

        if( ps > 66 ) {
          if( Random.Range( 0,100) < 50 )
            setNo =0;
          else if( Random.Range(0,100) < 80 )
            setNo =1;
          else
            setNo =2;
        }
        else if( ps > 33 ) {
          // Middle band: 40% set 0, 42% set 1 (0.6 × 0.7), 18% set 2.
          if( Random.Range( 0,100) < 40 )
            setNo =0;
          else if( Random.Range(0,100) < 70 )
            setNo =1;
          else
            setNo =2;
        }
        else {
          // Low band: 34% set 0, about 44% set 1 (0.66 × 0.67), about 22% set 2.
          if( Random.Range( 0,100) < 34 )
            setNo =0;
          else if( Random.Range(0,100) < 67 )
            setNo =1;
          else
            setNo =2;
        }

        // Within each set, 4 or 6 gets one fixed trigger, -1 picks one of two triggers and any
        // other score one of two more, each pair at 50%; set 0 uses triggers 1 to 5, set 1 uses 6
        // to 10, set 2 uses 11 to 15.
        if( setNo == 0 ) {
          if (cameraCycle == 6 || cameraCycle == 4)
          {
              animCamera.SetTrigger("switchCamBehindBatsman1");
          }else if(cameraCycle == -1)
          {
              if (UnityEngine.Random.Range(0, 100) < 50)
                  animCamera.SetTrigger("switchCamBehindBatsman4");
              else
                  animCamera.SetTrigger("switchCamBehindBatsman5");
          }
          else
          {

              if (UnityEngine.Random.Range(0, 100) < 50)
              {
                  animCamera.SetTrigger("switchCamBehindBatsman2");
              }
              else
              {
                  animCamera.SetTrigger("switchCamBehindBatsman3");
              }
          }
        }
        else if( setNo == 1 ) {
          if (cameraCycle == 6 || cameraCycle == 4)
          {
              animCamera.SetTrigger("switchCamBehindBatsman6");
          }
          else if (cameraCycle == -1)
          {

              if (UnityEngine.Random.Range(0, 100) < 50)
                  animCamera.SetTrigger("switchCamBehindBatsman9");
              else
                  animCamera.SetTrigger("switchCamBehindBatsman10");
          }
          else
          {

              if (UnityEngine.Random.Range(0, 100) < 50)
              {
                  animCamera.SetTrigger("switchCamBehindBatsman7");
              }
              else
              {
                  animCamera.SetTrigger("switchCamBehindBatsman8");
              }
          }
        }
        else if( setNo == 2 ) {
          if (cameraCycle == 6 || cameraCycle == 4)
          {
              animCamera.SetTrigger("switchCamBehindBatsman11");
          }else if (cameraCycle == -1)
          {

              if (UnityEngine.Random.Range(0, 100) < 50)
                  animCamera.SetTrigger("switchCamBehindBatsman14");
              else
                  animCamera.SetTrigger("switchCamBehindBatsman15");
          }
          else
          {

              if (UnityEngine.Random.Range(0, 100) < 50)
              {
                  animCamera.SetTrigger("switchCamBehindBatsman12");
              }
              else
              {
                  animCamera.SetTrigger("switchCamBehindBatsman13");
              }
          }
        }

        // The GAP_FINDER_BATTING card sets the placement score to 7; the camera choice above and
        // the rotation below still use autoSimScore.
        int placementScore = autoSimScore;
        if (CardEffect.Instance.getActiveCardEffect(Cards.ActiveCards.GAP_FINDER_BATTING))
        {
            placementScore = 7;
        }

        // This angle, in degrees, drives both the camera rotation and the shot type chosen after
        // contact.
        float angle = CCUtility.Instance.decideBattingPlacement(placementScore, positionCameraStart);

        // In an unfinished tutorial the first ball always plays the tutorial; later balls show a
        // confirmation popup, wait frame by frame until it is answered, and replay the tutorial
        // only if the player chooses to continue.
        if (MatchSim.Instance.isTutorialOn && !TutorialV1.getInstance().checkTutorialComplete())
        {
            if(!tutorialFirstTime)
            {
                TutorialV1.getInstance().enableSuccessPanelVisibility(false);
                TutorialConfirmationPopup.getInstance().tutorialConfirmPopup.SetActive(true);
                TutorialConfirmationPopup.getInstance().confirmationDone = false;
                while(!TutorialConfirmationPopup.getInstance().confirmationDone)
                {
                    yield return routine.runTask(CCUtility.Instance.skipFrame());
                }
                TutorialV1.getInstance().enableSuccessPanelVisibility(true);
                if (TutorialConfirmationPopup.getInstance().tutorialContinueDecision)
                {
                    yield return routine.runTask(TutorialRoutine());
                }

            }
            else
            {
                tutorialFirstTime=false;
                yield return routine.runTask(TutorialRoutine());
            }
        }
        
        // The trail shows during the delivery and is turned off from the ball reset until contact.
        Ball.Instance.trailRender.time=trailBowlTime;

        // Plays the bowling flow installed by routineSingleBall.reset.
        yield return routine.runTask(routineSingleBall.routine);

        StartCoroutine(AudioManagerTest.getInstance().focusStart());

        yield return routine.runTask(resetBall(),eventCommon);

        Ball.Instance.trailRender.time=0;

        // Starts the camera rotation toward the placement angle; its progress drives sliderTimer
        // through Update.
        rotateCamera(autoSimScore, angle);

        CommonInfo.Instance.bowler.gameObject.GetComponent<NavMeshAgent>().acceleration=bowlerAcceleration;
        CommonInfo.Instance.bowler.gameObject.GetComponent<NavMeshAgent>().speed=bowlerSpeed;

        MinigameUIManager.Instance.hideMinigameUI();

        sliderTimer.value=0;
        sliderTimer.gameObject.SetActive(true);

        // Runs the contact UI with the same camera rotation and slider; it leaves accuracy, loft
        // and powerMult on uiContact for the steps below.
        yield return routine.runFlow(uiContact.FlowStartUI(routine.SubRoutine, autoSimScore, CameraRotate,
                    sliderTimer));

        StartCoroutine(AudioManagerTest.getInstance().focusRelease());

        checkCameraRotationTimer = false;

        // The ball is placed at the bat position, which addForceBall uses as the start of the shot
        // direction.
        Ball.Instance.transform.position=CommonInfo.Instance.batPos.position;

        float accuracy = uiContact.accuracy;
        float loft = uiContact.loft;
        float powerMult = uiContact.powerMult;
        Vector3 hitPoint = uiContact.calcHitPoint(accuracy);

        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_BATTING.CONTACT_ACCURACY.ToString(), new
        System.Collections.Generic.Dictionary<string, string> { { "ContactAccuracy", string.Empty + accuracy } });

        // Negative angles are wrapped into 0 to 360, e.g. -45 becomes 315, which is LEG; up to 30
        // or 330 and above is STRAIGHT, above 30 up to 180 is OFF, and between 180 and 330 is LEG.
        CommonInfo.ShotType shotType = CommonInfo.ShotType.STRAIGHT;
        float shotAngle = angle;

        if (shotAngle < 0)
        {
            shotAngle = 360 + shotAngle;
        }

        if (shotAngle <= 30 || shotAngle >= 330)
        {
            shotType = CommonInfo.ShotType.STRAIGHT;
        }
        else if (shotAngle > 30 && shotAngle <= 180)
        {
            shotType = CommonInfo.ShotType.OFF;
        }
        else if (shotAngle < 330 && shotAngle > 180)
        {
            shotType = CommonInfo.ShotType.LEG;
        }

        if(shotType == CommonInfo.ShotType.OFF)
        {
            animBatsman1.SetTrigger("switchOff");
        }else if(shotType == CommonInfo.ShotType.LEG)
        {
            animBatsman1.SetTrigger("switchLeg");
        }else if(shotType == CommonInfo.ShotType.STRAIGHT)
        {
            animBatsman1.SetTrigger("switchStraight");
        }

        missed=false;
        // Zero accuracy or zero loft is a miss: the ball is put into its hit state but no force is
        // applied, and declareRun decides the result.
        if( accuracy == 0 || loft == 0 ) {
          Ball.Instance.startHit();
          missed= true;
          AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.BAT_MISS);
        }

        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_BATTING.CONTACT_MISS.ToString(), new
        System.Collections.Generic.Dictionary<string, string> { { "Missed", string.Empty + missed } });
        if(!missed) {

          // The previous ball's FielderCollided is cleared before the force, otherwise
          // waitForBallEnd would end at once.
          yield return routine.runTask(resetBall(),eventCommon);

          Ball.Instance.trailRender.time=trailHitTime;

          Fielder.FielderCollided=false;

          addForceBall(accuracy, loft, powerMult,hitPoint);

          fielderAI.callUponFielders();
          animateCameraAfterHit();
          StartCoroutine(CommonInfo.Instance.batsman.GetComponent<Batsman>().startRBW());

        }

        // runLastBall holds this ball's result once this task returns.
        yield return routine.runTask(waitForBallEnd(),eventCommon);

        MatchSim.Instance.CanvasActiveCardMinigame.gameObject.SetActive(false);

        if (MatchSim.Instance.isTutorialOn && !TutorialV1.getInstance().checkTutorialComplete() && TutorialV1.getInstance().battingSuccessMode)
        {
            // In tutorial success mode any non-wicket ball counts as a success.
            if (runLastBall >= 0)
            {
                TutorialV1.getInstance().battingSuccessCount += 1;
                TutorialV1.getInstance().updateBattingSuccessTexts();
            }
        }

        // Fours, sixes and wickets wait timeAfterWicket_4_6, hide the minigame canvas and tutorial
        // panel, then play an illustration; other results only wait timeAfterDotSingle and hide
        // the canvas.
        if (runLastBall == 4)
        {
            yield return routine.runTask(CCUtility.Instance.delay(timeAfterWicket_4_6), CCUtility.Instance.eventCommon);
            canvasMinigame.gameObject.SetActive(false);
            TutorialV1.getInstance().enableSuccessPanelVisibility(false);
            yield return routine.runFlow(
                IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine, IllustrationScript.IllustrationType.FOUR));
        }
        else if (runLastBall == 6)
        {
            yield return routine.runTask(CCUtility.Instance.delay(timeAfterWicket_4_6), CCUtility.Instance.eventCommon);
            canvasMinigame.gameObject.SetActive(false);
            TutorialV1.getInstance().enableSuccessPanelVisibility(false);
            yield return routine.runFlow(
                IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine, IllustrationScript.IllustrationType.SIX));
        }else if(runLastBall == -1)
        {
                yield return routine.runTask(CCUtility.Instance.delay(timeAfterWicket_4_6), CCUtility.Instance.eventCommon);
                canvasMinigame.gameObject.SetActive(false);
                TutorialV1.getInstance().enableSuccessPanelVisibility(false);
                // A wicket on a no ball shows the no-ball illustration; otherwise an illustration
                // plays only when isBattingGod is false, bowled or other out depending on
                // isBoldOut.
                if (MatchSim.Instance.noBall == true)
                {
                    yield return routine.runFlow(
                             IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine, IllustrationScript.IllustrationType.NO_BALL));
                }
                else
                {
                    if (MatchSim.Instance.isBattingGod == false)
                    {
                        if (isBoldOut)
                        {
                            yield return routine.runFlow(
                                IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine, IllustrationScript.IllustrationType.BOWLED_PLAYER));
                        }
                        else
                        {
                            yield return routine.runFlow(
                                IllustrationScript.Instance.playIllustrationRoutine(routine.SubRoutine, IllustrationScript.IllustrationType.PLAYER_OUT));
                        }
                    }
                }

        }
        else
        {
            yield return routine.runTask(CCUtility.Instance.delay(timeAfterDotSingle), CCUtility.Instance.eventCommon);
            canvasMinigame.gameObject.SetActive(false);
        }
        // Batsmen, fielders, camera animation and zoom, run label and fielder markers are reset
        // for the next ball.
        Batsman.resetAllBatsman();
        fielderAI.reset();
        fielderAI.resetDirectly();

        animCamera.SetTrigger("switchToStart");
        CameraRotate.cancelZoom();
        textRun.enabled=false;
        FielderMarker.getInstance().removeMarkers();

        if (MatchSim.Instance.isTutorialOn)
        {
            TutorialV1.getInstance().enableSuccessPanelVisibility(false);
            if (TutorialV1.getInstance().checkTutorialComplete() && !TutorialV1.getInstance().battingCompleteDisplayed)
            {
                yield return routine.runTask(TutorialV1.getInstance().battingCompleteRoutine());
            }
        }

        // lookAtBall is cleared so Update stops aiming the camera before the finish event fires.
        lookAtBall = false;
        eventMinigameFinished.trigger();
    }

    /// <summary>
    /// Latches true once the user's batting runs reach 50 and stays true even if playerBatRun later
    /// drops; checkCentury does the same at 100.
    /// </summary>
    private bool checkHalfCentury()
    {
        if (MatchSim.Instance.userPlayInfo.playerBatRun >= 50 && !halfCenturyAchieved)
            halfCenturyAchieved = true;
        return halfCenturyAchieved;
    }

    private bool checkCentury()
    {
        if (MatchSim.Instance.userPlayInfo.playerBatRun >= 100 && !centuryAchieved)
            centuryAchieved = true;
        return centuryAchieved;
    }


    private bool centuryAchieved = false;
    private bool halfCenturyAchieved = false;
    /// <summary>
    /// Set from autoSimScore in Flow and read there for the camera trigger choice.
    /// </summary>
    int cameraCycle;
    /// <summary>
    /// Base speed factor is 2 for a score of 4 or 6, 1 for -1, otherwise random between 1.3 and
    /// 1.8, and is then scaled by the player's skill.
    /// </summary>
    private void rotateCamera(int autoSimScore, float angle) {
      float base_rotation = 1.0f;
      if( autoSimScore == 4 || autoSimScore == 6 ) {
        base_rotation=2.0f;
      }
      else if( autoSimScore==-1 ) {
        base_rotation=1.0f;
      }
      else {
        base_rotation = Random.Range( 1.3f,1.8f);
      }

      // skillScore is 65% of ps plus the other 35% scaled by the mean of career and match form as
      // fractions of 100; ps 60 with forms 80 and 40 gives 39 + 0.6 × 21 = 51.6 before the
      // CV_BOOST_BATTING multiplier.
      float ps = DataManager.instance.playerCareer.getPlacementSkill() * 0.5f +
        DataManager.instance.playerCareer.getContactSkill() * 0.5f;
      float bf = DataManager.instance.playerCareer.battingForm;
      float playerBattingForm = DataManager.instance.matchManger.playerMatch.userPlayInfo.battingForm;
        float skillScore = (ps * 0.65f) + ((bf / 100.0f * 0.5f) + (playerBattingForm / 100.0f * 0.5f)) * (ps * 0.35f);
        float multiplier = CardEffect.Instance.getMatchCardEffect(Cards.MatchCards.CV_BOOST_BATTING);
        skillScore *= multiplier;
        // Utility.range is given a skill input range of 0 to 100 and an output range of 1.5 to
        // 2.5.
        base_rotation *= Utility.range(0, 100, 1.5f, 2.5f, skillScore);

        CameraRotate.rotateTo(cameraBattingContainer,angle, base_rotation, 0);
      checkCameraRotationTimer = true;
    }

    /// <summary>
    /// Aims the camera at the ball, zooms the container out over zoomOutTime along the reverse of
    /// the batsman view direction raised by 0.3, then swaps to the top view if switchCamera is set.
    /// </summary>
    private void animateCameraAfterHit() {
        lookAtBall = true;

      Vector3 viewPosition=-1*cameraBatsmanView.transform.forward;
      viewPosition.y+=0.3f;
      CameraRotate.zoomOut(cameraBattingContainer, viewPosition,
          zoomOutTime);

      if( switchCamera ) {
        cameraBattingContainer.gameObject.SetActive(false);
        cameraTopView.gameObject.SetActive(true);
      }
    }

    /// <summary>
    /// Turns contact accuracy and loft, given on a 0 to 100 scale, into a force pushing the ball
    /// toward hitPoint.
    /// </summary>
    private void addForceBall(float accuracy,float loft, float powerMult,Vector3 hitPoint) {

      // Same skill score as rotateCamera but with placement skill alone as ps; it sets maxPower
      // for this hit.
      float ps = DataManager.instance.playerCareer.getPlacementSkill();
      float bf = DataManager.instance.playerCareer.battingForm;
        float playerBattingForm = DataManager.instance.matchManger.playerMatch.userPlayInfo.battingForm;
        float skillScore = (ps * 0.65f) + ((bf / 100.0f * 0.5f) + (playerBattingForm / 100.0f * 0.5f)) * (ps * 0.35f);
        float multiplier = CardEffect.Instance.getMatchCardEffect(Cards.MatchCards.CV_BOOST_BATTING);
        skillScore *= multiplier;


        maxPower = Utility.range(10, 100, minPow, maxPow, skillScore);

        accuracy/=100.0f;
      loft/=100.0f;

      // Floors of 0.1 keep some lift and power even on weak contact.
      if( loft< 0.1f ) {
        loft=0.1f;
      }

      if( accuracy<0.1f ) {
        accuracy=0.1f;
      }

      // Unit direction from the ball, already at the bat position, to the hit point.
      Vector3 dir=hitPoint-Ball.Instance.transform.position;
      dir.Normalize();

      // Accuracy counts twice as much as loft. For example, loft 0.5 and accuracy 0.8 give (0.5 + 1.6) / 3 =
      // 0.7. Because both are floored at 0.1, power is at least 0.1.
      float power=(loft+2.0f*accuracy)/3.0f;
      
      // Each band of power is passed to Utility.range with its own output band, e.g. 0.7 falls in
      // the 0.6 to 0.8 band with outputs 0.7 to 0.8; values above 1.0 pass through unchanged.
      if (power <= 0.3f)
      {
          power = Utility.range(0.1f, 0.3f, 0.3f, 0.6f, power);
      }
      else if(power <= 0.6f)
      {
          power = Utility.range(0.3f, 0.6f, 0.6f, 0.7f, power);
      }else if(power <= 0.8f)
      {
          power = Utility.range(0.6f, 0.8f, 0.7f, 0.8f, power);
      }else if(power <= 1.0f)
      {
          power = Utility.range(0.8f, 1.0f, 0.8f, 1.0f, power);
      }

      if (power > 80)
          power = Random.Range(80, power);

      // Loft scales only the vertical part before the whole vector is scaled, so loft 0.1 keeps a
      // tenth of the upward component and the shot stays flat.
      dir.y*=loft;
      dir*=power*maxPower;

      // The POWER_BOOST_BATTING card multiplies the final force.
      multiplier = CardEffect.Instance.getMatchCardEffect(Cards.MatchCards.POWER_BOOST_BATTING);
      dir *= multiplier;

      Ball.Instance.startHit();
      Ball.Instance.rigidbody.AddForce(dir);

        AudioManagerTest.getInstance().playBatHitSound();
    }

    /// <summary>
    /// Moves hitP in x and z, each to a random side, by an amount that grows as accuracy falls:
    /// accuracy 0.2 gives 0.4 to 0.8; below accuracy 0.4 it also raises y via Utility.range with
    /// input 0.6 to 1 and output 1 to 3.
    /// </summary>
    private void addGlitchToHitPoint(float accuracy,ref Vector3 hitP) {
      float max=1.0f;
      accuracy=1.0f-accuracy;
      float amt=Mathf.Max(0,Random.Range( (max*accuracy)/2,(max*accuracy)));
      hitP.x-=Random.Range(0,100)<50? -amt : amt;
      hitP.z-=Random.Range(0,100)<50? -amt : amt;
      if( accuracy > 0.6f ) {
        hitP.y+=Utility.range(0.6f,1,1,3f,  accuracy);
      }
    }

}
