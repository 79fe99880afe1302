/*
 * Runs one contact delivery. StartListener picks the speed, timing and animation for a 3D ball,
 * and once tracking has started, Update keeps this UI marker over the ball's projected screen
 * position and sizes it from the ball's projected radius. While the mouse button is held,
 * positions are gathered into touchPoints, and checkHit tests that swipe path against the marker
 * to record minD, the closest distance found. A delivery ends through finish: checkHit calls it on
 * contact or release, and Update calls it when the ball leaves the screen or its animation nears
 * its end. Before eventFinished fires, calculatePerformance turns minD into a contactAccuracy from
 * 0 to 100.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ContactListener : MonoBehaviour
{
	/// <summary>
	/// Raised last by finish, after physics, time scale and the marker are restored, so listeners
	/// see the delivery fully closed.
	/// </summary>
	public RoutineEvent eventFinished = new RoutineEvent() ;
	private bool started = false ;
	private bool dragStarted = false ;
	private Vector3 startPosition = Vector3.zero ;
	private Vector3 currentPosition = Vector3.zero ;
	private Vector3 endPosition = Vector3.zero ;
	private Vector3 contactStartPos = Vector3.zero ;
	private Vector3 contactOutPos = Vector3.zero ;
	public GameObject trail ;
	public Camera viewCamera ;
	private bool contactEnter = false ;
	private bool contactOut = false ;
	private Vector2 currentBallCenter ;
	public GameObject line ;
	public float speed = 400f ;
	public float ball3DY = 0.3f ;
	public float delZStart = 1000f ;
	public float delayStart = 0.7f;
	public float animSpeedTest = 0.75f;
	private Vector3 ballInitialPos ;
	/// <summary>
	/// Result of the last delivery, from 0 to 100. StartListener sets it to 0, and
	/// calculatePerformance or the miss branches set it before finish.
	/// </summary>
	public float contactAccuracy = 0f;
	private Vector3 initScale ;

	public Vector3 torqueBall3D  = new Vector3 (100, 0, 0);
	/// <summary>
	/// Screen positions of the current press, oldest first. insertTouchPoint keeps each one more
	/// than 0.1 from the one before, and checkHit rescans all of them on every call.
	/// </summary>
	private ArrayList touchPoints = new ArrayList () ;
	private bool touchStarted = false ;
	/// <summary>
	/// Seconds the press has been held. It is reset on press and adds Time.deltaTime on each held
	/// and released frame; a tap finished by checkHit sets it back to 0.
	/// </summary>
	[HideInInspector]
	public float swipePeriod = 0f ;

	public float timeBall3D = 1.3f;
	public float testTimeBall3D = 0.78f;
	private bool ballInsideScreen = false;

	public bool applyScaling = false;

	public Camera cameraBall3D;
	public LayerMask layerMask ;
	public Camera cameraMain;
	/// <summary>
	/// Closest distance from the marker centre to any swipe sample that fell inside the hit radius,
	/// where -1 means none yet. It is reset only in StartListener, so it carries across presses
	/// within one delivery.
	/// </summary>
	private float minD = -1f;

	private bool isFinished = false;

	private Vector3 entry;
	private Vector3 exit;
	private Vector3 target;
	private Vector3 source;

	public int[] listEasyBalls;
	public int[] listEasyBalls2;
	public int[] listMediumBalls;
	public int[] listHardBalls;

	public Animator AnimatorBall3D;
	/// <summary>
	/// Time.timeScale at launch, which finish puts back.
	/// </summary>
	private float timePrev;

	public bool isTestTimeBall3D = false;
	/// <summary>
	/// Gravity from before StartListener zeroes it; finish restores it, so finish relies on a
	/// launch having saved it.
	/// </summary>
	private Vector3 gravityPrev;
	public Transform ball3D;
	public AnimationCurve[] curveScales;

	public Transform canvas;
	
	// Use this for initialization
	void Start () {
		touchPoints = new ArrayList () ;
		// Home position that reset returns the marker to after each delivery; the ball stays
		// hidden until StartListener activates it.
		ballInitialPos = transform.position ;
		initScale = transform.localScale;
		ball3D.gameObject.SetActive(false);
	}

	/// <summary>
	/// The first point is always kept; a later one is added only if it lies more than 0.1 from the
	/// last stored one. For example, with last (100,200,0) and new (100.05,200,0) the distance is
	/// 0.05, so the new point is dropped and a still pointer adds nothing.
	/// </summary>
	void insertTouchPoint(Vector3 point)
	{
		if (touchPoints.Count > 0) {
			if (Vector3.Distance(point, (Vector3)touchPoints [touchPoints.Count - 1]) > 0.1f) {
				touchPoints.Add(point);
			}
		}
		else {
			touchPoints.Add(point);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Nothing runs until StartListener sets started, and finish clears it again.
		if (!started)
		{
			return;
		}

		// Projects the ball centre and the top of its sphere collider to the screen, so their
		// vertical gap dSProj is the ball's on-screen radius. The marker box is dSProj/2 wide,
		// which makes checkHit's radius dSProj/4: a 40 px projected radius gives a 20 px box and a
		// 10 px hit radius.
		Vector3 posBall3D = cameraBall3D.WorldToScreenPoint(ball3D.transform.position);

		Vector3 p2Ball3D = ball3D.transform.position;
		p2Ball3D.y += ball3D.transform.localScale.y * ball3D.GetComponent<SphereCollider>().radius;
		Vector3 p2PosBall3D = cameraBall3D.WorldToScreenPoint(p2Ball3D);
		float dSProj = Mathf.Abs(p2PosBall3D.y - posBall3D.y);

		// With z cleared the marker holds a plain screen position; Rect.Contains with a Vector3
		// reads only x and y.
		posBall3D.z = 0f;
		transform.position = posBall3D;
		GetComponent<RectTransform>().sizeDelta = new Vector2(dSProj/2f, dSProj/2f);

		Rect viewPortWorldRect = new Rect (0,0,Screen.width,Screen.height) ;

		bool inScreen = viewPortWorldRect.Contains(transform.position) ;

		// Input is ignored until the ball has been on screen once. After that, leaving the screen,
		// or layer 0's current state reaching 97 percent, ends the delivery, scored from minD or 0
		// when nothing came within the radius.
		if (inScreen) {
			ballInsideScreen = true;
		}

		if (ballInsideScreen)
		{
			if (!inScreen || AnimatorBall3D.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.97f)
			{
				if (minD == -1f)
				{
					contactAccuracy = 0f;
				}
				else
				{
					contactAccuracy = calculatePerformance(minD);
				}

				finish();

				return;
			}

		} else {
			return;
		}

		// A press starts a fresh path. The trail follows the canvas hit point and keeps its last
		// place when the ray finds no tagged collider.
		if (Input.GetMouseButtonDown (0)) {
			touchStarted = true;
			swipePeriod = 0f;
			startPosition = Input.mousePosition ;
			touchPoints.Clear ();
			insertTouchPoint( startPosition );
			Vector3 p = getPointOnCanvas( Input.mousePosition );

			if (p != Vector3.zero)
			{
				trail.transform.position = p;
			}

			trail.gameObject.SetActive(true);
			checkHit(false);
		}
		else if (Input.GetMouseButton (0) && touchStarted) {
			currentPosition = Input.mousePosition;
			Vector3 p = getPointOnCanvas( Input.mousePosition );

			if (p != Vector3.zero)
			{
				trail.transform.position = p;
			}
			insertTouchPoint( currentPosition );
			swipePeriod += Time.deltaTime ;
			checkHit(false);
		}
		else if (Input.GetMouseButtonUp (0) && touchStarted)
		{
			endPosition = Input.mousePosition;
			insertTouchPoint( endPosition );
			Vector3 p = getPointOnCanvas( Input.mousePosition );
			
			if (p != Vector3.zero)
			{
				trail.transform.position = p;
			}
			trail.gameObject.SetActive(false);
			swipePeriod += Time.deltaTime ;
			checkHit (true) ;
		}
	}

	/// <summary>
	/// Tests the whole stored path against the marker circle on every call. A release with a single
	/// point inside the radius scores that tap at once, while a single point during a hold only
	/// updates minD. For longer paths each segment is sampled, and the delivery ends once a segment
	/// with an inside sample is followed by one with none, or at the last segment on release. A
	/// release with one point outside the radius ends nothing here, leaving Update's exit check to
	/// end it.
	/// </summary>
	void checkHit(bool up)
	{
		currentBallCenter = transform.position ;

		bool contactMade = false;
		// Half the width Update set, so the radius follows the ball's on-screen size every frame.
		float radiusBall = GetComponent<RectTransform>().sizeDelta.x / 2f;


		if (up && touchPoints.Count == 1) {
			Vector3 p = transform.position;
			// Takes the point's z so that only the x and y distance counts.
			p.z = ((Vector3)touchPoints [0]).z;
			float dist = Vector3.Distance( p, (Vector3)touchPoints [0] );
			if (dist < radiusBall) {
				contactAccuracy = calculatePerformance (dist);
				swipePeriod = 0f;
				finish ();
				return;
			}
		}

		if (touchPoints.Count == 1) {
			Vector3 p = transform.position;
			p.z = ((Vector3)touchPoints [0]).z;
			float dist = Vector3.Distance( p, (Vector3)touchPoints [0] );

			if (dist < radiusBall) {
				if (dist < minD || minD == -1)
				{
					minD = dist;
				}
			}
		}

		// Each segment between stored points is sampled every 15% of the hit radius, for example
		// every 3 px for a 20 px radius. The hit radius must be above zero or distanceAlong never
		// advances.
		for (int i = 0; i <= touchPoints.Count - 2; i++)
		{
			bool isIn = false;
			float segmentLength = Vector3.Distance( (Vector3)touchPoints[i], (Vector3)touchPoints[i+1] );
			float interval = radiusBall * 0.15f;
			Vector3 direction = (Vector3)touchPoints[i+1] - (Vector3)touchPoints[i];
			direction.Normalize();
			for (float distanceAlong = 0; distanceAlong <= segmentLength; distanceAlong += interval)
			{
				Vector3 samplePoint = (Vector3)touchPoints[i] + direction * distanceAlong;
				
				Vector3 p = transform.position;
				p.z = samplePoint.z;
				float dist = Vector3.Distance( p, samplePoint );
				if (dist < radiusBall) {
					if (dist < minD || minD == -1)
					{
						minD = dist;
					}
					
					// entry is the first inside sample of this call, and exit is overwritten by
					// each later one, so it ends as the last inside sample.
					if (!contactMade)
					{
						entry = samplePoint;
					}
					else
					{
						exit = samplePoint;
					}
				
					contactMade = true;
					isIn = true;
				}
			}

			// Reached only when an earlier segment held an inside sample and this one held none.
			// For example, samples inside on segment 0 and all outside on segment 1 end the
			// delivery at i = 1.
			if (contactMade && !isIn)
			{
				Ray2D r = new Ray2D( entry, exit);

				contactAccuracy = calculatePerformance(minD);

				finish();
				break;
			}

			// On release the last segment decides: a contact or any earlier minD is scored,
			// otherwise accuracy is 0.
			if (up && i == touchPoints.Count - 2)
			{
				if (contactMade)
				{
					contactAccuracy = calculatePerformance (minD);
				}
				else
				{
					if (minD != -1)
					{
						contactAccuracy = calculatePerformance(minD);
					}
					else
					{
						contactAccuracy = 0f;
					}
				}

				finish();
				break;
			}
		}
	}

	/// <summary>
	/// Casts from cameraMain through the screen point and returns where the ray meets the first
	/// collider tagged CanvasPlacement, in RaycastAll's array order, which is not sorted by
	/// distance. Vector3.zero stands for no such hit, and callers skip moving on it.
	/// </summary>
	Vector3 getPointOnCanvas(Vector3 screenPoint)
	{
		Ray ray = cameraMain.ScreenPointToRay (screenPoint) ;
		RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity);
		
		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].collider.tag == "CanvasPlacement") {
				return hits[i].point;
			}
		}

		return Vector3.zero;
	}
	
	/// <summary>
	/// Logs how far the ball animation had played, sends the animator to idle, and puts back the
	/// gravity and time scale that StartListener saved. It then hides the ball, clears input state
	/// and restores fog, with eventFinished raised last.
	/// </summary>
	void finish()
	{
		AnimatorStateInfo state = AnimatorBall3D.GetCurrentAnimatorStateInfo(0);
		float animProgress = state.normalizedTime;

		CCAnalytics.Instance.logEventWithParams (CC_EVENTS_BATTING.CONTACT_TIME.ToString(), new Dictionary<string, string>{
			{"ContactAnimNormalizedTime",""+animProgress}
		});

		if (AnimatorBall3D)
		{
			AnimatorBall3D.SetTrigger("switchIdle");
		}
		isFinished = true;
		Physics.gravity = gravityPrev;
		Time.timeScale = timePrev;
		ball3D.gameObject.SetActive(false);
		started = false;
		reset ();
		RenderSettings.fog = true;

		eventFinished.trigger();
	}


	/// <summary>
	/// Maps a miss distance to 0..100. con mixes contact skill with career and match form; for
	/// example, skill 50 with both forms at 100 gives 40 + 10 = 50. Utility.range turns con into
	/// redP, which the match card effect then scales, and the active contact card sets redP to 1
	/// for a full score.
	/// </summary>
	float calculatePerformance(float distance)
	{
		float contactSkill = DataManager.instance.playerCareer.getContactSkill ();
		float battingForm = DataManager.instance.playerCareer.battingForm;
		float battingFormMatch = DataManager.instance.matchManger.playerMatch.userPlayInfo.battingForm;

		float con = contactSkill * 0.8f + ( ((battingForm/100f) * 0.5f) + ((battingFormMatch/100f) * 0.5f) ) * (contactSkill*0.2f);
			
		float redP = Utility.range (0f, 100f, 0.02f, 0.1f, con);
		float cardE = CardEffect.Instance.getMatchCardEffect (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING);
		redP = redP * cardE;

		if (CardEffect.Instance.getActiveCardEffect (Cards.ActiveCards.CONTACT_BOOST_BATTING)) {
			redP = 1f;
		}

		// redP marks an inner zone of radius*redP, using the CircleCollider2D radius, that scores
		// 100, with accuracy falling to 0 at that radius. With radius 50 and redP 0.1, a distance
		// of 5 or less gives 100, and 27.5 gives 100 - 22.5/45*100 = 50. A redP of 1 skips this,
		// since the divisor would then be zero.
		if (redP != 1)
		{
			Utility.boundValueMinMax(ref redP, 0f, 1f);
		
			float radius = GetComponent<CircleCollider2D>().radius;
			distance = Mathf.Max( 0f, distance - radius * redP );
			float per = Mathf.Min( 1f, distance/(radius - radius * redP) ) * 100f;
			contactAccuracy = Mathf.Max(0f, 100f-per);
		}
		else
		{
			contactAccuracy = 100f;
		}

		Debug.LogWarning ("contactAccuracy: " + contactAccuracy);

		return contactAccuracy;
	}

	/// <summary>
	/// Clears per-press state and returns the marker home; minD and contactAccuracy are kept, so
	/// the result outlives the reset.
	/// </summary>
	void reset()
	{
		trail.gameObject.SetActive (false) ;
		dragStarted = false ;
		started = false ;
		transform.position = ballInitialPos ;
		touchPoints.Clear () ;
	}

	/// <summary>
	/// Sets the speed and timing for one delivery, places the ball and starts tracking.
	/// didUserSwipe false, a placement without a swipe, gets the fastest preset; otherwise
	/// autoSimScore picks the preset.
	/// </summary>
	public IEnumerator StartListener(int autoSimScore, bool didUserSwipe)
	{
		// Waits delayStart seconds, then turns fog off for the delivery; finish turns it back on.
		yield return new WaitForSeconds(delayStart);
		RenderSettings.fog = false;
		yield return 0;

		ballInsideScreen = false;

		float t = 1f;
		float scl = 1f;
		float animSpeed = 0.75f;

		if (!didUserSwipe)
		{
			speed = 1000f;
			scl = 0.7f;
			timeBall3D = 0.65f;
			animSpeed = UnityEngine.Random.Range(0.9f, 1f);
		}
		else
		{
			// autoSimScore -1 gives the highest speed range, 6 or -2 the lowest, 4 the next
			// lowest, and any other value a middle range.
			if (autoSimScore == -1)
			{
				speed = UnityEngine.Random.Range (700, 800);
				scl = 0.7f;
				timeBall3D = 0.65f;
				animSpeed = UnityEngine.Random.Range(0.8f, 0.9f);
			}
			else if (autoSimScore == 6 || autoSimScore == -2)
			{
				speed = UnityEngine.Random.Range (400, 550);
				scl = 1f;
				timeBall3D = 1.3f;
				animSpeed = UnityEngine.Random.Range(0.1f, 0.2f);
			}
			else if (autoSimScore == 4)
			{
				speed = UnityEngine.Random.Range (450, 600);
				scl = 1f;
				timeBall3D = 1.15f;
				animSpeed = UnityEngine.Random.Range(0.2f, 0.4f);
			}
			else
			{
				speed = UnityEngine.Random.Range (500, 700);
				scl = UnityEngine.Random.Range (1f, 0.8f);
				timeBall3D = UnityEngine.Random.Range (0.9f, 1.1f);
				animSpeed = UnityEngine.Random.Range(0.4f, 0.8f);
			}
		}

		// The preset speed is scaled by 0.7, then it and timeBall3D are scaled by a factor from
		// match form; that form falls back to 0 if the lookup throws.
		speed *= 0.7f;


		float matchForm = 0f;
		try {
			matchForm = DataManager.instance.matchManger.playerMatch.userPlayInfo.battingForm;
		} catch {
		}
		float formFactor = Utility.range (20f, 80f, 1f, 1.4f, matchForm);
		speed *= formFactor ;
		timeBall3D *= formFactor;

		if (isTestTimeBall3D)
		{
			timeBall3D = testTimeBall3D;
		}

		// minD and contactAccuracy are cleared here rather than in reset, so each delivery starts
		// unscored.
		minD = -1f;
		contactAccuracy = 0f;
		ball3D.GetComponent<Rigidbody>().isKinematic = true;

		// Needs at least one pair, and each pair needs at least one destination, because
		// Random.Range(0, 0) still returns index 0.
		ContactSourceTarget st = sourceTargetPairs[ Random.Range(0, sourceTargetPairs.Length) ];

		source = st.source.position;
		transform.position = source;
		yield return new WaitForEndOfFrame ();
		// Cleared after a frame has passed, so a press held from before launch is not continued as
		// a swipe.
		touchStarted = false;

		started = true;

		Transform dest = st.destinations[Random.Range(0, st.destinations.Length)];
		target = dest.position;

		float dist = Vector3.Distance( target, source  );

		t = dist / speed;

		// Gravity is zeroed for the flight, and finish restores it.
		gravityPrev = Physics.gravity;
		Physics.gravity = new Vector3(0f, 0f, 0f);


		ball3D.gameObject.SetActive(true);
		ball3D.GetComponent<Rigidbody>().isKinematic = false;
		ball3D.GetComponent<Rigidbody>().velocity = Vector3.zero;
		ball3D.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

		// The ball starts on the canvas at mid-width and at ball3DY of the screen height, then
		// moves delZStart along its local z.
		ball3D.transform.position = getPointOnCanvas(new Vector3(Screen.width / 2f, Screen.height * ball3DY, 0f));

		Vector3 p = ball3D.transform.localPosition;
		p.z += delZStart;

		ball3D.transform.localRotation = Quaternion.identity;
		ball3D.transform.localPosition = p;

		dist = Vector3.Distance( target, ball3D.transform.position  );
		t = timeBall3D;

		//calculate acceleration and impluse
		Vector3 b = target - ball3D.transform.position;
		float m = ball3D.GetComponent<Rigidbody>().mass;
		Vector3 a = Physics.gravity * 1f;
		Vector3 v_imp = (m / t) * (b - 0.5f * a * t * t);

		// Integer Random.Range excludes its upper bound, so the x spin is between -25 and 24.
		torqueBall3D.x = UnityEngine.Random.Range(-25, 25);
		ball3D.GetComponent<Rigidbody>().angularVelocity = torqueBall3D;

		timePrev = Time.timeScale;

		isFinished = false;


		// Animation speed bounds come from career batting matches times a weight based on contact
		// value. One band of limits applies under 10 matches and another from 10 on, and in the
		// upper band min is capped at max. The preset animSpeed is then passed through
		// Utility.range with these bounds and scaled by the match card effect.
		if (AnimatorBall3D)
		{
			float battingSkill = DataManager.instance.playerCareer.getPlacementSkill() * 0.5f + DataManager.instance.playerCareer.getContactSkill() * 0.5f;
			float careerForm = DataManager.instance.playerCareer.battingForm;
			float matchBattingForm = 0f;
			try {
				matchBattingForm = DataManager.instance.matchManger.playerMatch.userPlayInfo.battingForm;
			} catch {
				matchBattingForm = 0f;
			}
			float contactValue = matchBattingForm * 0.2f + DataManager.instance.playerCareer.getContactSkill () * 0.8f;
			float minBall3DSpeed = 0.1f;
			float maxBall3DSpeed = 0.1f;
			// new curve contact based
			int battingMatches = DataManager.instance.playerCareer.playerBatStats.matches;
			if (battingMatches < 10) {
				minBall3DSpeed = Utility.range (0f, 10f, 0.2f , 0.25f, battingMatches * Utility.range (0f, 100f, 1f, 0.5f, contactValue));
				maxBall3DSpeed = Utility.range (0f, 10f, 0.25f, 0.3f, battingMatches * Utility.range (0f, 100f, 1f, 0.5f, contactValue));
			} else {
				minBall3DSpeed = Utility.range (10f, 50f, 0.25f, 0.35f, battingMatches * Utility.range (0f, 100f, 1f, 0.5f, contactValue));
				maxBall3DSpeed = Utility.range (10f, 50f, 0.35f, 0.45f, battingMatches * Utility.range (0f, 100f, 1f, 0.5f, contactValue));
				if (minBall3DSpeed > maxBall3DSpeed) {
					minBall3DSpeed = maxBall3DSpeed;
				}
			}

			animSpeed = Utility.range (0f, 1f,
			                           minBall3DSpeed,
			                           maxBall3DSpeed,
			                           animSpeed);

			float cardE = CardEffect.Instance.getMatchCardEffect (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING);
			AnimatorBall3D.speed = animSpeed * cardE;
			
			// The ball animation is drawn by career matches: under 5 from the easy list, under 15
			// from the second easy list, under 30 from the medium list, otherwise from the hard
			// list, and each list must be non-empty. The tutorial uses one of the first two easy
			// entries, so listEasyBalls needs at least two.
			int contactBallType = 0;
			if (!MatchSim.Instance.isTutorialOn) {
				if (DataManager.instance.playerCareer.playerBatStats.matches < 5) {
					contactBallType = listEasyBalls [UnityEngine.Random.Range (0, listEasyBalls.Length)];
					AnimatorBall3D.SetInteger ("animNum", contactBallType);
				} else if (DataManager.instance.playerCareer.playerBatStats.matches < 15) {
					contactBallType = listEasyBalls2 [UnityEngine.Random.Range (0, listEasyBalls2.Length)];
					AnimatorBall3D.SetInteger ("animNum", contactBallType);
				} else if (DataManager.instance.playerCareer.playerBatStats.matches < 30) {
					contactBallType = listMediumBalls [UnityEngine.Random.Range (0, listMediumBalls.Length)];
					AnimatorBall3D.SetInteger ("animNum", contactBallType);
				} else {
					contactBallType = listHardBalls [UnityEngine.Random.Range (0, listHardBalls.Length)];
					AnimatorBall3D.SetInteger ("animNum", contactBallType);
				}
			} else { // early game animation
				contactBallType = listEasyBalls [UnityEngine.Random.Range (0, 2)];
				AnimatorBall3D.SetInteger ("animNum", contactBallType);
			}

			CCAnalytics.Instance.logEventWithParams (CC_EVENTS_BATTING.CONTACT_BALL_TYPE.ToString(), new Dictionary<string, string>{
				{"AnimNum",""+contactBallType}
			});
		}

		// In the tutorial, tracking pauses until TutorialRoutine sets started again after 0.1
		// seconds.
		if (MatchSim.Instance.isTutorialOn)
		{
			started = false;
			StartCoroutine(TutorialRoutine());
		}
	}

	IEnumerator TutorialRoutine()
	{
		yield return new WaitForSeconds(0.1f);

		started = true;
		Debug.Log("Releaving");
		yield return 0;
	}

	/// <summary>
	/// Moves the transform passed in, not this component's, from source by range times three
	/// randomly chosen curves evaluated at elapsed seconds. It stops once duration passes or finish
	/// sets isFinished, and each curve array must be non-empty.
	/// </summary>
	public IEnumerator tweenBall3D (Transform transform, Vector3 source, Vector3 target,
		AnimationCurve[] curvesX, AnimationCurve[] curvesY, AnimationCurve[] curvesZ, float duration)
	{
		MonoBehaviour.Instantiate(CommonInfo.Instance.debugMarker, target, Quaternion.identity);

		Vector3 ct = transform.localScale;
		
		float cd = 0f;

		Vector3 range = target - source;

		AnimationCurve curveX = getRandomCurve(curvesX);
		AnimationCurve curveY = getRandomCurve(curvesY);
		AnimationCurve curveZ = getRandomCurve(curvesZ);

		while (cd <= duration)
		{
			Vector3 del = new Vector3 (curveX.Evaluate (cd) * range.x,
			                           curveY.Evaluate (cd) * range.y,
			                           curveZ.Evaluate (cd) * range.z);

			transform.position = source + del;
			yield return new WaitForEndOfFrame ();
			cd += Time.deltaTime;
			Debug.LogError("CD: " + cd);
			if (isFinished)
			{
				break;
			}

		}
	}

	AnimationCurve getRandomCurve(AnimationCurve[] curves)
	{
		return curves [UnityEngine.Random.Range (0, curves.Length)];
	}

	/// <summary>
	/// Pairs one marker start point with the destinations StartListener can choose from for it.
	/// </summary>
	[System.Serializable]
	public class ContactSourceTarget
	{
		public Transform source;
		public Transform[] destinations;
	}

	public ContactSourceTarget[] sourceTargetPairs;
}
