/*
 * Drives the catch meter for a long catch. FlowStartUI gives the circular meter the allowed time
 * and waits for its finished event. It then stores the meter's catch performance for the caller to
 * read.
 */
using UnityEngine;
using System.Collections;

public class UIFieldingLongCatch : MonoBehaviour {

	public LayerMask HitLayer;

	public Meter meterLoft;
	public Meter meterAccuracy;
	public Meter meterTimer;
    public MeterNew meterNew;
    public SliderMeter slider;

	[HideInInspector]
	public float loft;
	[HideInInspector]
	public float accuracy;
	public Vector3 hitPoint;
	private Meter currentMeter;
    public CircularOneTimeMeter circularMeter;
    public CircularOneTimeMeter.CatchPerformance performance;

    private int meterType = 0;
   
	public IEnumerator FlowStartUI (Routine r, float time) {

        circularMeter.totalTime = time;

        yield return r.runTask(circularMeter.startMeter(), circularMeter.eventFinished);
        performance = circularMeter.catchPerformance;
	}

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
