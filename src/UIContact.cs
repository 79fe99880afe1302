/*
 * Runs the batting input for one delivery and turns it into shot values. FlowStartUI first waits
 * for the placement listener and logs how far the camera rotation had got. It then waits for the
 * contact listener, copies the contact accuracy into both loft and accuracy, and derives powerMult
 * from the swipe period. calcHitPoint turns the placement touch into a world point with a raycast
 * and logs where on screen the touch was.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIContact : MonoBehaviour {

	public LayerMask HitLayer;

	public Meter meterLoft;
	public Meter meterAccuracy;
	public Meter meterTimer;
	public  SliderMeter slider;
    public MeterNew meterNew;

    [HideInInspector]
	public float loft;
	[HideInInspector]
	public float accuracy;
	[HideInInspector]
	public float powerMult;

    public Vector3 hitPoint;

    private Meter currentMeter;
	private int meterType = 2;

    [HideInInspector]
	public int power = 0;

	public PlacementListener placementListener;
    public ContactListener contactListener;

    private bool applyDeviation = false;
    private Vector3 touchPoint;

    public Camera cameraMain;

    public bool isTest;

	/// <summary>
	/// Screen ratios run from 0 to 1 measured from the bottom-left, and a touch above half the
	/// screen height is logged as a lofted shot. The raycast reaches 200 units on HitLayer, and on
	/// a miss hitPoint keeps its previous value.
	/// </summary>
	public Vector3 calcHitPoint (float accuracy){

        Vector3 mousePosition = placementListener.mousePosition;

        float ratioY = mousePosition.y / Screen.height;
        float ratioX = mousePosition.x / Screen.width;

        Dictionary<string, string> eventProps = new Dictionary<string, string>();
        eventProps.Add("RATIO_PLACEMENT_X", "" + ratioX);
        eventProps.Add("RATIO_PLACEMENT_Y", "" + ratioY);
        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_BATTING.PLACEMENT_RATIO.ToString(), eventProps);

        string placementStr = ratioY > 0.5 ? "Lofted Shot" : "Ground Shot";
        eventProps = new Dictionary<string, string>();
        eventProps.Add("Type", "" + placementStr);
        CCAnalytics.Instance.logEventWithParams(CC_EVENTS_BATTING.PLACEMENT_TYPE.ToString(), eventProps);

        Ray ray = cameraMain.ScreenPointToRay (mousePosition);
        RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 200f, HitLayer)) {
			hitPoint = hit.point;
		}

		return hitPoint;
	}

	public IEnumerator FlowStartUI (Routine r, int autoSimScore,CameraAnimationManual CameraScript, UnityEngine.UI.Slider sliderTimer){        
        placementListener.gameObject.SetActive (true);
        placementListener.enabled = true;
        yield return r.runTask(placementListener.StartListener(CameraScript), placementListener.eventFinished);

        // Rotation progress is scaled to a percentage for the analytics event.
        float placementTiming = CameraScript.getRotationProgress() * 100f;
        CCAnalytics.Instance.logEventWithParams(
                    CC_EVENTS_BATTING.PLACEMENT_TIMING.ToString(),
                   new Dictionary<string, string>() {
                    { "PLACEMENT_TIMING", ""+placementTiming } });

        AudioManagerTest.getInstance().playMinigameSound(AudioManagerTest.MinigameSounds.INTERRACTION_DONE);
        placementListener.enabled = false;
        sliderTimer.gameObject.SetActive(false);
        
        // rotateDone is set before contact input begins.
        CameraScript.rotateDone = true;
        contactListener.gameObject.SetActive(true);

        // Whether the player swiped during placement is passed on to the contact listener.
        yield return r.runTask(contactListener.StartListener(autoSimScore, placementListener.didUserSwipe), contactListener.eventFinished);

        loft = contactListener.contactAccuracy;
        accuracy = contactListener.contactAccuracy;

        // A swipe period of zero gets a flat 0.85. Periods under 0.1 pass the band 0.035 to 0.1,
        // with end values 1.15 and 1.05, to Utility.range. Every longer period, including any past
        // 0.25, goes through the band 0.1 to 0.25 with end values 1.05 and 1.
        if (contactListener.swipePeriod == 0)
        {
            powerMult = 0.85f;
        }
        else if (contactListener.swipePeriod < 0.1)
        {
            powerMult = Utility.range(0.035f, 0.1f, 1.15f, 1.05f, contactListener.swipePeriod);
        }
        else
        {
            powerMult = Utility.range(0.1f, 0.25f, 1.05f, 1f, contactListener.swipePeriod);
        }

        contactListener.gameObject.SetActive(false);

        // The placement listener is reset and hidden only after contact input has finished.
        placementListener.reset ();
        placementListener.gameObject.SetActive (false);

        if (!CameraScript.rotateDone) {
            CameraScript.rotateDone = true;
        }
	}

    /// <summary>
    /// Test loop that Start launches when isTest is set. It repeats contact input forever with an
    /// auto-sim score of 0 and steeper multiplier ends: 1.5 to 1.2, then 1.2 to 1.
    /// </summary>
    public IEnumerator FlowTestContact(Routine r)
    {
        while (true)
        {            
            contactListener.gameObject.SetActive(true);

            yield return r.runTask(contactListener.StartListener(0, placementListener.didUserSwipe), contactListener.eventFinished);

            loft = contactListener.contactAccuracy;
            accuracy = contactListener.contactAccuracy;
            if (contactListener.swipePeriod == 0)
            {
                powerMult = 0.85f;
            }
            else if (contactListener.swipePeriod < 0.1)
            {
                powerMult = Utility.range(0.05f, 0.1f, 1.5f, 1.2f, contactListener.swipePeriod);
            }
            else
            {
                powerMult = Utility.range(0.1f, 0.25f, 1.2f, 1f, contactListener.swipePeriod);
            }

            contactListener.gameObject.SetActive(false);
        }
    }

	void Start () {
        if (isTest)
        {
            Routine r = new Routine(this);
            r.Flow = FlowTestContact(r);
            r.startRoutine();
        }
	}

	private bool finishedMeters = false;

	IEnumerator skipFrame(){
		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// Clears the loft meter's stored minigame data.
	/// </summary>
	void reset(){
		meterLoft.eventMinigameDone.resetData ();
	}

}
