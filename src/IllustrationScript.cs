/*
 * Plays a full-screen illustration for a match event. playAnim chooses the caption and character
 * for the event type and starts the sound, background, particles and text holder animation. It
 * then waits for animFinished, hides the render camera, stops the listed particles and triggers
 * eventCommon. Time.timeScale is held at 1 during playback and put back by animFinished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class IllustrationScript : MonoBehaviour {
	/// <summary>
	/// SAFE, CATCH_MISS, MISS_FIELD, PLAYER_OUT, RUN_OUT_MISS and BOWLED_PLAYER form the negative
	/// group in the sound, background and particle checks; every other type is treated as positive.
	/// </summary>
	public enum IllustrationType {FOUR, SIX, RUNOUT, CATCHOUT, RUN_150, CENTURY, HALF_CENTURY, MISS_FIELD, CATCH_MISS, RUN_OUT_MISS, PLAYER_OUT, HATTRICK, BOWLED, NO_BALL, WICKET_5, WICKET_10, BOWLED_PLAYER, SAFE};
	public Animation characterAnim, bgAnim, textHolderAnim;
	int bgAnimType = 2;
	static IllustrationScript instance;
	public Color[] bgColors;
	public GameObject fourText, sixText, outText, missText, centuryText, halfCenturyText, hattrickText, noBallText, wick5Text, wick10Text, run150Text;
	public GameObject bowledOutText, caughtOutText, safeText;
	public GameObject charCatch, charRunOut, charFour, charSix, charCentury, charHalfCentury, charMissField, charCatchMiss;
	public GameObject charRunOutMiss, charPlayerOut, charHattrick, charBowled, charNoBall, charWicket5, charWicket10, charBowledPlayer;
	public ParticleSystem[] particles;
	public UnityEngine.UI.Image horizontalBG, verticalBG;
	public Camera renderCamera;
	public ParticleSystem centerParticle, fireWork;
	public GameObject bg2Panel, circle;
	public Animator bgAnimator;
	public IllustrationScript()
	{
		instance = this;
	}

	public static IllustrationScript Instance
	{
		get{
			return instance;
		}
	}
	public IllustrationType testIllustrationType;
	/// <summary>
	/// When testMode is set, playIllustrationRoutine ignores the requested type and plays
	/// testIllustrationType instead.
	/// </summary>
	public bool testMode = false;
	// Use this for initialization
	void Start () {
		renderCamera.gameObject.SetActive (false);

	}

	/// <summary>
	/// Hides every caption and character object, so only the pair that playAnim's switch turns on
	/// is visible.
	/// </summary>
	void resetVisibility()
	{
		fourText.SetActive (false);
		sixText.SetActive (false);
		outText.SetActive (false);
		centuryText.SetActive (false);
		halfCenturyText.SetActive (false);
		missText.SetActive (false);
		hattrickText.SetActive (false);
		wick5Text.SetActive (false);
		wick10Text.SetActive (false);
		noBallText.SetActive (false);
		run150Text.SetActive (false);
		bowledOutText.SetActive (false);
		caughtOutText.SetActive (false);
		safeText.SetActive (false);
		charCatch.SetActive (false);
		charRunOut.SetActive (false);
		charFour.SetActive (false);
		charSix.SetActive (false);
		charBowled.SetActive (false);
		charBowledPlayer.SetActive (false);
		charCatchMiss.SetActive (false);
		charMissField.SetActive (false);
		charCentury.SetActive (false);
		charHalfCentury.SetActive (false);
		charPlayerOut.SetActive (false);
		charHattrick.SetActive (false);
		charWicket10.SetActive (false);
		charWicket5.SetActive (false);
		charNoBall.SetActive (false);
		charRunOutMiss.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	
	}

	public IEnumerator playIllustrationRoutine(Routine routine, IllustrationType type)
	{
		if (testMode)
			type = testIllustrationType;
		// The coroutine is handed to routine.runTask together with eventCommon, which playAnim
		// triggers when it ends.
		yield return routine.runTask (playAnim (type), eventCommon);
	}

	/// <summary>
	/// Time.timeScale from before playback, kept so animFinished can restore it.
	/// </summary>
	float timeScale;
	/// <summary>
	/// Set by animFinished; playAnim polls it and clears it afterwards, so the next playback waits
	/// again.
	/// </summary>
	bool isAnimFinished = false;
	public IEnumerator playAnim(IllustrationType type)
	{
		illustrationSound (type);
		// Saves the current scale and forces normal speed, so the illustration plays even when the
		// match has been slowed or frozen.
		timeScale = Time.timeScale;
		Time.timeScale = 1;
		renderCamera.gameObject.SetActive (true);
		backgroundAnim (type);
		resetVisibility ();
		// Each type turns on one caption and one character and plays one named clip on
		// characterAnim. Some objects are shared: RUN_150 reuses charCentury, and SAFE reuses
		// charRunOutMiss.
		switch (type) {
		case IllustrationType.FOUR:
			fourText.SetActive (true);
			charFour.SetActive (true);
			characterAnim.Play ("CharacterTransition");
			break;
		case IllustrationType.CATCHOUT:
			outText.SetActive (true);
			charCatch.SetActive (true);
			characterAnim.Play ("CharacterTransition");
			break;
		case IllustrationType.SIX:
			sixText.SetActive (true);
			charSix.SetActive (true);
			characterAnim.Play ("CharacterTransition");
			break;
		case IllustrationType.RUNOUT:
			outText.SetActive (true);
			charRunOut.SetActive (true);
			characterAnim.Play ("CenterSplash");
			break;
		case IllustrationType.RUN_150:
			run150Text.SetActive (true);
			charCentury.SetActive (true);
			characterAnim.Play ("CenterSplash");
			break;
		case IllustrationType.CENTURY:
			centuryText.SetActive (true);
			charCentury.SetActive (true);
			characterAnim.Play ("CenterSplash");
			break;
		case IllustrationType.HALF_CENTURY:
			halfCenturyText.SetActive (true);
			charHalfCentury.SetActive (true);
			characterAnim.Play ("CenterSplash");
			break;
		case IllustrationType.HATTRICK:
			hattrickText.SetActive (true);
			charHattrick.SetActive (true);
			characterAnim.Play ("CharacterTransition");
			break;
		case IllustrationType.CATCH_MISS:
			missText.SetActive (true);
			charCatchMiss.SetActive (true);
			characterAnim.Play ("UpToDown");
			break;
		case IllustrationType.RUN_OUT_MISS:
			missText.SetActive (true);
			charRunOutMiss.SetActive (true);
			characterAnim.Play ("RightToLeft");
			break;
		case IllustrationType.SAFE:
			safeText.SetActive (true);
			charRunOutMiss.SetActive (true);
			characterAnim.Play ("RightToLeft");
			break;
		case IllustrationType.MISS_FIELD:
			missText.SetActive (true);
			charMissField.SetActive (true);
			characterAnim.Play ("RightToLeft");
			break;
		case IllustrationType.PLAYER_OUT:
			charPlayerOut.SetActive (true);
			caughtOutText.SetActive (true);
			characterAnim.Play ("CharacterTransition");
			break;
		case IllustrationType.BOWLED:
			charBowled.SetActive (true);
			outText.SetActive (true);
			characterAnim.Play ("LeftToRight");
			break;
		case IllustrationType.BOWLED_PLAYER:
			charBowledPlayer.SetActive (true);
			bowledOutText.SetActive (true);
			characterAnim.Play ("RightToLeft");
			break;
		case IllustrationType.NO_BALL:
			charNoBall.SetActive (true);
			noBallText.SetActive (true);
			characterAnim.Play ("LeftToRight");
			break;
		case IllustrationType.WICKET_5:
			charWicket5.SetActive (true);
			wick5Text.SetActive (true);
			characterAnim.Play ("CenterSplash");
			break;
		case IllustrationType.WICKET_10:
			charWicket10.SetActive (true);
			wick10Text.SetActive (true);
			characterAnim.Play ("CenterSplash");
			break;
		}
		// The centre burst plays only for the positive group.
		if (type != IllustrationType.PLAYER_OUT && type != IllustrationType.CATCH_MISS && type != IllustrationType.MISS_FIELD && type != IllustrationType.BOWLED_PLAYER && type != IllustrationType.RUN_OUT_MISS && type != IllustrationType.SAFE) {
			centerParticle.Play ();
		}
		// Fireworks are added for milestones: fifty, hundred, 150 runs, and five or ten wickets.
		if (type == IllustrationType.HALF_CENTURY || type == IllustrationType.CENTURY || type == IllustrationType.WICKET_5 || type == IllustrationType.WICKET_10 || type == IllustrationType.RUN_150) {
			fireWork.Play ();
		}
		textHolderAnim.Play ("TextHolderAnimation");
		// Waits until animFinished sets the flag; WaitForEndOfFrame is not scaled by
		// Time.timeScale.
		while (!isAnimFinished) {
			yield return new WaitForEndOfFrame ();
		}
		yield return 0;
		renderCamera.gameObject.SetActive (false);
		// Stops every system in particles; centerParticle and fireWork are stopped here only if
		// they are also in that array.
		for (int i = 0; i < particles.Length; i++) {
			particles [i].Stop ();
		}
		isAnimFinished = false;
		// Fires eventCommon, the event that was passed to runTask alongside this coroutine.
		eventCommon.trigger ();
	}

	/// <summary>
	/// Negative types trigger the "negative" state on a plain white image with the circle hidden.
	/// The other types trigger "positive", show the circle and tint the image with the next colour
	/// from bgColors.
	/// </summary>
	void backgroundAnim( IllustrationType type)
	{
		if (type == IllustrationType.MISS_FIELD || type == IllustrationType.CATCH_MISS || type == IllustrationType.PLAYER_OUT ||
		    type == IllustrationType.RUN_OUT_MISS || type == IllustrationType.BOWLED_PLAYER || type == IllustrationType.SAFE) {
			bgAnimator.SetTrigger ("negative");
			bgAnimator.gameObject.GetComponent<Image> ().color = Color.white;
			circle.SetActive (false);
		}
		else {
			bgAnimator.SetTrigger ("positive");
			circle.SetActive (true);
			int ignore = Random.Range (0, bgColors.Length);
			// Colours are taken in turn: with three colours, successive positive events use
			// indices 0, 1, 2, 0.
			bgAnimator.gameObject.GetComponent<Image> ().color = bgColors [colorIndex++ % bgColors.Length];
		}
	}

	int colorIndex = 0;
	/// <summary>
	/// Always starts the crowd cheer, then plays one of four cues. The start sound gets true for
	/// the negative group, milestones get the celebration, NO_BALL gets its own sound, and the
	/// start sound gets false for the rest.
	/// </summary>
	static void illustrationSound (IllustrationType type)
	{
		AudioManagerTest.getInstance ().crowdCheer ();
		if (type == IllustrationType.PLAYER_OUT || type == IllustrationType.MISS_FIELD || type == IllustrationType.CATCH_MISS || 
		    type == IllustrationType.RUN_OUT_MISS || type == IllustrationType.BOWLED_PLAYER || type == IllustrationType.SAFE) {
			AudioManagerTest.getInstance ().playIllustrationSoundStart (true);
		}
		else if (type == IllustrationType.CENTURY || type == IllustrationType.HALF_CENTURY || type == IllustrationType.WICKET_5 ||
		         type == IllustrationType.WICKET_10 || type == IllustrationType.RUN_150) {
			AudioManagerTest.getInstance ().playIllustrationSoundCelebration ();
		}
		else if (type == IllustrationType.NO_BALL) {
			AudioManagerTest.getInstance ().playIllustrationSoundNoBall ();
		}
		else {
			AudioManagerTest.getInstance ().playIllustrationSoundStart (false);
		}
	}
	RoutineEvent eventCommon = new RoutineEvent();
	/// <summary>
	/// Releases playAnim's wait and restores the time scale that was saved when playback began.
	/// </summary>
	public void animFinished()
	{
		isAnimFinished = true;
		Time.timeScale = timeScale;
	}
}
