/*
 * Collects loft and accuracy for a fielder's throw through one of four meter modes picked by
 * meterType, which is set to 3, the throw-marker mode. In that mode FlowStartUI starts the marker
 * and polls each frame while Update pulses the marker's scale. A tap stops it, and the current
 * loft becomes both results. timerRunner ends the chance once the runner's Batsman reports
 * AgentDone, and Update then zeroes both values. isAnimateThrowMarker is the state shared between
 * the flow and Update.
 */
using UnityEngine;
using System.Collections;

public class UIFieldingThrow : MonoBehaviour {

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

	private int meterType = 3;

	public IEnumerator FlowStartUI (Routine r){
		if (meterType == 1) {
			slider.gameObject.SetActive (true);
            DataManager.instance.playerCareer.setSkills();
            float skill = DataManager.instance.playerCareer.skills * 0.5f;
            // The sweet-spot size handed to the slider is derived from half the career skill
            // value.
            slider.middle_point_size = Utility.range(5, 100, 0.005f, 0.025f, skill);
			yield return r.runTask (slider.StartMeter (), slider.eventFinished);

			// Offsets nearer zero score higher. Offsets from -50 to 0 are passed with end values 1
			// and 100, and offsets from 0 to 50 with end values 100 and 1. Dividing by 100 then
			// scales the result down.
			if (slider.touch2_data < 0) {
				loft = Utility.range (-50, 0, 1, 100, slider.touch2_data) / 100;
			} else {
				loft = Utility.range (0, 50, 100, 1, slider.touch2_data) / 100;
			}
			if (slider.touch3_data < 0) {
				accuracy = Utility.range (-100, 0, 1, 100, slider.touch3_data) / 100;
			} else {
				accuracy = Utility.range (0, 100, 100, 1, slider.touch3_data) / 100;
			}
			slider.gameObject.SetActive (false);

		} else if(meterType == 2) {
            
			meterNew.gameObject.SetActive (true);
            // Integer Random.Range excludes 100, so the slider point lands between 65 and 99.
            meterNew.SliderPoint_ratio = UnityEngine.Random.Range(65, 100);
            float skill = DataManager.instance.playerCareer.getThrowSkill();

            meterNew.speedDown = meterNew.speedDownBase * Utility.range(0, 100, 0.99f, 0.85f, skill);
            meterNew.speedUp = meterNew.speedUpBase * Utility.range(0, 100, 0.99f, 0.85f, skill);

            yield return r.runTask(meterNew.StartMeter (), meterNew.eventFinished);

			if (meterNew.touch2_data < 0) {
				loft = Utility.range (-100, 0, 0, 100, meterNew.touch2_data) / 100;
			} else {
				loft = Utility.range (0, 100, 100, 0, meterNew.touch2_data) / 100;
			}
			if (meterNew.touch3_data < 0) {
				accuracy = Utility.range (-100, -20, 0, 100, meterNew.touch3_data) / 100;
			} else {
				accuracy = Utility.range (20,100, 100, 0, meterNew.touch3_data) / 100;
			}
			meterNew.gameObject.SetActive (false);

		}else if(meterType == 0) {
			// The loft and accuracy meters run in their own routine while this flow polls the
			// timer meter each frame. If the timer stops first, the active meter and its routine
			// are cancelled and all results are zeroed. If the meters finish first, the timer is
			// cancelled instead.
			finishedMeters = false;
			Routine tMeters = new Routine (this);
			tMeters.Flow = FlowMeters (tMeters);
			tMeters.startRoutine ();

			yield return r.runTask (meterTimer.taskStartMeter ());
			while (true) {

				if (!meterTimer.shallMoveBar) {
					if (!finishedMeters) {
						currentMeter.cancelMeter ();
						tMeters.cancelRoutine ();
						loft = 0;
						accuracy = 0;
						hitPoint = Vector3.zero;
					}
					break;
				} else if (finishedMeters) {
					meterTimer.cancelMeter ();
					break;
				}
				yield return r.runTask (skipFrame ());
			}
		}else if(meterType == 3) {
			accuracy = loft = 0;

			float skill = DataManager.instance.playerCareer.getThrowSkill ();

			// As passed to Utility.range, skill 0 gives the marker a speed of 250 loft units per
			// second and skill 100 gives 150.
			speedScale = Utility.range (0, 100, 250, 150, skill);
			animateThrowMarker ();
			// Waits frame by frame until Update ends the animation, either by a tap or by the
			// timer.
			while (isAnimateThrowMarker) {
				yield return r.runTask(skipFrame());
			}
            accuracy = loft;
			throwMarker.gameObject.SetActive (false);
		}

	}

	public GameObject throwMarker;

	/// <summary>
	/// Aims the marker's parent at the fielder and shows the marker at full size, flattened to 0.01
	/// on y.
	/// </summary>
	public void showThrowMarker(Transform fielder){
		throwMarker.SetActive (true);
		throwMarker.transform.parent.LookAt (fielder);
		Vector3 ls = throwMarker.transform.localScale;
		ls.y = 0.01f;
		ls.x = ls.z = throwMarkerMaxScale;
		throwMarker.transform.localScale = ls;
	}

	bool isAnimateThrowMarker;
	bool goDown;
	float frac;
	int rev = 0;
	float totalRev = 0;
	bool timerFinished;

	float speedScale = 250f;
	float throwMarkerMinScale = 0.05f;
	float throwMarkerMaxScale = 0.7f;
	// Update is called once per frame
	void Update () {
        if (isAnimateThrowMarker)
        {
            if (timerFinished)
            {
                isAnimateThrowMarker = false;
                loft = accuracy = 0;
                return;
            }
            Vector3 ls = throwMarker.transform.localScale;
            ls.y = 0.01f;
            // loft climbs at speedScale per second to 100, then falls back to 0. The marker
            // shrinks from 0.7 toward 0.05 as loft rises, and a step can overshoot by one frame's
            // movement before the direction flips. Each turn adds one to rev, and frac tracks
            // progress within the current turn. So after one climb and a fall to loft 40, frac is
            // 60 and totalRev is 1.6.
            if (goDown)
            {
                loft -= speedScale * Time.deltaTime;
                ls.z = ls.x = Utility.range(0, 100, throwMarkerMaxScale, throwMarkerMinScale, loft);
                frac = 100 - loft;
                if (loft <= 0)
                {
                    goDown = false;
                    rev++;
                    frac = 0;
                }
            }
            else
            {
                loft += speedScale * Time.deltaTime;
                ls.z = ls.x = Utility.range(0, 100, throwMarkerMaxScale, throwMarkerMinScale, loft);
                frac = loft;
                if (loft >= 100)
                {
                    goDown = true;
                    rev++;
                    frac = 0;
                }
            }
            totalRev = rev + frac / 100;
            throwMarker.transform.localScale = ls;
            // The tap leaves loft at its current value, which FlowStartUI then copies into
            // accuracy.
            if (Input.GetMouseButtonDown(0))
            {
                isAnimateThrowMarker = false;
				CCAnalytics.Instance.logEventWithParams(CC_EVENTS_RUNOUT.MARKER_REVOLUTION.ToString(),
				   new System.Collections.Generic.Dictionary<string, string>() {
						{ "totalRevolution",  ""+totalRev }});
            }
        }
	}

	/// <summary>
	/// Sets timerFinished once a fixed wait in seconds has passed.
	/// </summary>
	IEnumerator timer(float seconds){
		timerFinished = false;
		yield return new WaitForSeconds (seconds);
		timerFinished = true;
	}

	void animateThrowMarker(){
		isAnimateThrowMarker = true;
		goDown = false;
		rev = 0;
		StartCoroutine (timerRunner());
	}

	/// <summary>
	/// Ends the marker phase once the runner's Batsman reports AgentDone, checked at the end of
	/// each frame.
	/// </summary>
	IEnumerator timerRunner(){
		timerFinished = false;

		while (!CommonInfo.Instance.runner.GetComponent<Batsman> ().AgentDone ()) {
			yield return new WaitForEndOfFrame ();
		}

		timerFinished = true;
	}

	IEnumerator skipFrame(){
		yield return new WaitForEndOfFrame ();
	}

	private bool finishedMeters = false;
	/// <summary>
	/// Runs the loft meter and then the accuracy meter, reading each result from its event data
	/// under that meter's name. currentMeter tracks which meter can be cancelled, and
	/// finishedMeters tells the polling loop that both are done.
	/// </summary>
	public IEnumerator FlowMeters(Routine r){
		currentMeter = meterLoft;
		yield return r.runTask (meterLoft.taskStartMeter (), meterLoft.eventMinigameDone);
		loft = (float)meterLoft.eventMinigameDone.Data [meterLoft.name];

		currentMeter = meterAccuracy;
		yield return r.runTask (meterAccuracy.taskStartMeter (), meterAccuracy.eventMinigameDone);
		accuracy = (float)meterAccuracy.eventMinigameDone.Data [meterAccuracy.name];
		finishedMeters = true;
	}

	/// <summary>
	/// Clears the loft meter's stored minigame data.
	/// </summary>
	void reset(){
		meterLoft.eventMinigameDone.resetData ();
	}
}
