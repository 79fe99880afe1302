/*
 * Handles the bowling side of a ball: it swaps the idle bowler for a delivery object, runs that
 * object's delivery, then waits until the ball passes a z limit before swapping back and
 * signalling eventBallEnd. reset installs the AI delivery as the Flow of its own Routine, which
 * RoutinePlacement runs; the user-bowling methods split run-up, delivery and throw into separate
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class RoutineSingleBall : MonoBehaviour {

    private static RoutineSingleBall instance;

    public Bowler bowler;
    public GameObject bowlerBallDelivery;

    public Routine routine;
    public bool isDeliveryFinished=false;

    RoutineEvent eventBallEnd=new RoutineEvent();

    public float waitTime=3.0f;

    /// <summary>
    /// Stores this object as the static instance, so Instance returns the last one constructed, and
    /// builds its routine.
    /// </summary>
    public RoutineSingleBall() {
      instance=this;
      routine=new Routine(this);
      reset();
    }

    public static RoutineSingleBall Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Exceptions while re-enabling the delivery bowler's ball are ignored, and FlowBowlAI is
    /// reinstalled every time so the routine can run again.
    /// </summary>
    public void reset()
    {
        try
        {
            bowlerBallDelivery.GetComponent<Bowler>().bowlerBall.SetActive(true);
        }catch(System.Exception)
        {

        }
        routine.Flow=FlowBowlAI(routine);
    }

    /// <summary>
    /// Waits while the ball's z is above endZ (the bat z in the AI flow), then restores the
    /// fielding bowler and fires eventBallEnd.
    /// </summary>
    protected IEnumerator waitBallEnd(float endZ) {
      while( Ball.Instance.gameObject.transform.position.z > endZ ) {
        yield return new WaitForEndOfFrame();
      }
      switchToField();
      eventBallEnd.trigger();
    }


    public void switchToBowl() {

      bowlerBallDelivery.transform.position=bowler.transform.position;
      bowlerBallDelivery.transform.rotation=bowler.transform.rotation;

      bowler.gameObject.SetActive(false);
      bowlerBallDelivery.SetActive(true);
    }

    public void switchToField() {
      bowler.transform.position=bowlerBallDelivery.transform.position;
      bowler.transform.rotation=bowlerBallDelivery.transform.rotation;

      bowler.gameObject.SetActive(true);
      bowlerBallDelivery.SetActive(false);
    }

    public IEnumerator FlowBowlAI(Routine routine) {
      switchToBowl();
      yield return routine.runTask(
          bowlerBallDelivery.GetComponent<Bowler>().taskBall(),
          bowlerBallDelivery.GetComponent<Bowler>().eventTaskBall);

      yield return routine.runTask(waitBallEnd(CommonInfo.Instance.batPos.position.z), eventBallEnd);
    }
    public IEnumerator BowlUserRunToBall() {
      switchToBowl();
      yield return StartCoroutine(bowlerBallDelivery.GetComponent<Bowler>().runToBall());
    }

    public IEnumerator BowlUserActDelivery() {
      // isDeliveryFinished is false while actDelivery runs and true once it completes.
      isDeliveryFinished=false;
      yield return StartCoroutine(bowlerBallDelivery.GetComponent<Bowler>().actDelivery());
      isDeliveryFinished=true;
    }

    public IEnumerator FlowBowlUserDelivery(Routine routine, float endZ) {

      bowlerBallDelivery.GetComponent<Bowler>().throwBall(false);
      yield return routine.runTask(waitBallEnd(endZ), eventBallEnd);
    }

    public float getBowlingProgress() {
      return bowlerBallDelivery.GetComponent<Bowler>().getBowlingProgress();
    }

    internal void updateJersey(string jerseyPath)
    {
        bowler.GetComponent<Bowler>().setJersey(jerseyPath);
        bowlerBallDelivery.GetComponent<Bowler>().setJersey(jerseyPath);

    }
}
