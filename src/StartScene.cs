/*
 * Drives the title screen. Start decides whether Continue is offered and caches the logo and
 * button animators. It then either plays a timed intro (when DataManager.startSceneTransitions is
 * set) or snaps every animator to its "stay" state, and shows the stored sound and music states on
 * their buttons. Continue reloads every saved part of DataManager, advances the calendar and opens
 * Home, while Play asks for confirmation through the shared popup when a save file exists. The
 * other handlers toggle options, music, sound, quality, tutorial and the Facebook panel, logging
 * analytics events, and OnEnable and OnDisable bracket a timed event.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class StartScene : MonoBehaviour {

	public GameObject continueButton;

	
	public GameObject popUp;
	public GameObject popUpText;
	public GameObject popUpBtnL;
	public GameObject popUpBtnR;
	public GameObject popUpBtnM;

	public GameObject Logo1;
	public GameObject Logo2;
	public GameObject Logo3;
	
	public GameObject PlayBtn;
	public GameObject ContinueBtn;
	public GameObject OptionBtn;
	public GameObject AchievementBtn;
	/// <summary>
	/// Time scale restored when the intro finishes; it is captured after Start has already set the
	/// time scale to 1.
	/// </summary>
	private float tempTimescale;
	
	private Animator logo1;
	private Animator logo2;
	private Animator logo3;

	private Animator playBtn;
	private Animator continueBtn;
	private Animator optionBtn;
	private Animator achievementBtn;
	private Animator faceBook;

	public GameObject arrow;
	public GameObject settings;
	/// <summary>
	/// Tracks whether the options panel is open, so optionsClicked knows which trigger to send
	/// next.
	/// </summary>
	private bool optionsButtonClicked;
	public Sprite musicOnSprite;
	public Sprite musicOffSprite;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;
	public Image musicBtn;
	public Image soundBtn;

	public GameObject CanvasQualitySettings;

	public GameObject FbPanel;
	public GameObject faceBookBtn;

	public GameObject tutorialUI;
	public GameObject theCanvas;
	public GameObject tutorialCloseBtn;
	
	// Use this for initialization
	void Start () {

		Time.timeScale = 1;

		optionsButtonClicked = false;
		popUp.SetActive(false);

		tutorialUI.SetActive(false);

		//check if the files are saved
		if(File.Exists(Application.persistentDataPath + "/playerInfo.dat")) 
		{
			// Only the calendar is loaded, to compare yearNumber with maxYearNumber. Continue
			// stays hidden when there is no save file or the saved career is past its last year,
			// for example year 11 against a maximum of 10.
			DataManager.instance.LoadCalender();
			if(DataManager.instance.calender.yearNumber > DataManager.instance.calender.maxYearNumber)
			{
				continueButton.SetActive(false);
			}
			else
			{
				continueButton.SetActive(true);
			}
		}else{
			continueButton.SetActive(false);
		}
		logo1 = Logo1.GetComponent<Animator>();
		logo2 = Logo2.GetComponent<Animator>();
		logo3 = Logo3.GetComponent<Animator>();

		playBtn = PlayBtn.GetComponent<Animator>();
		continueBtn = ContinueBtn.GetComponent<Animator>();
		optionBtn = OptionBtn.GetComponent<Animator>();
		achievementBtn = AchievementBtn.GetComponent<Animator>();

		faceBook = faceBookBtn.GetComponent<Animator>();


		// The flag is cleared at once, so the intro plays a single time; later visits jump
		// straight to the resting states.
		if(DataManager.instance.startSceneTransitions) {
			DataManager.instance.startSceneTransitions=false;
			tempTimescale = Time.timeScale;
			Time.timeScale = 1;
			LogoTransitions();
			
		} else { 
			logo1.SetTrigger("stay");
			logo2.SetTrigger("stay");
			logo3.SetTrigger("stay");
			playBtn.SetTrigger("stay");
			continueBtn.SetTrigger("stay");
			optionBtn.SetTrigger("stay");
			achievementBtn.SetTrigger("stay");
			faceBook.SetTrigger("stay");
		}

		// Any stored value other than "On", including a missing key, shows the off sprite; the
		// music button below follows the same rule.
		if (PlayerPrefs.GetString ("soundState") == "On"){
			soundBtn.sprite = soundOnSprite;
		}
		else{
			soundBtn.sprite = soundOffSprite;
		}

		if(PlayerPrefs.GetString("musicState") == "On") {
			musicBtn.sprite = musicOnSprite;
		} else {
			musicBtn.sprite = musicOffSprite;
		}

	}


	void LogoTransitions() {
		StartCoroutine(LogoAnimations());
	}

	/// <summary>
	/// Intro timeline in scaled seconds: whip and logos 1 and 2 at 0.2, logo 3 with its sound at
	/// 0.9, Play and Continue at 1.6, Options, Achievements and Facebook at 2.0. The time scale is
	/// restored at 2.5. WaitForSeconds follows Time.timeScale, which is why Start forces it to 1
	/// first.
	/// </summary>
	IEnumerator LogoAnimations() {
		yield return new WaitForSeconds(0.2f);
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.FX_WHIP);
		logo1.SetTrigger("Logo1");
		logo2.SetTrigger("Logo2");
		
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.2f);
		logo3.SetTrigger("Logo3");
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.FX_GAIN_DISPLAY);
		yield return new WaitForSeconds(0.7f);
		playBtn.SetTrigger("Btn1Trigger");
		continueBtn.SetTrigger("Btn1Trigger");
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.FX_WHIP);
		
		yield return new WaitForSeconds(0.4f);
		optionBtn.SetTrigger("Button2Trigger");
		achievementBtn.SetTrigger("Button2Trigger");
		faceBook.SetTrigger("Button2Trigger");
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.FX_WHIP);

		yield return new WaitForSeconds(0.5f);
		Time.timeScale=tempTimescale;
	}
	
	// Update is called once per frame
	void Update () {
		// The back key on the title screen quits the application.
		if (Input.GetKeyDown(KeyCode.Escape)) { 
			Application.Quit(); 
		}
	}

	/// <summary>
	/// Resets the shared DataManager, then loads each saved part before the calendar is advanced.
	/// </summary>
	public void continueClicked(){

		DataManager.instance.resetDataManger();
		DataManager.instance.LoadCountryManager();
		DataManager.instance.LoadCalender();
		DataManager.instance.LoadPlayerCareerStats();
		DataManager.instance.LoadPlayerHistoryStats();
		DataManager.instance.LoadPlayerSeasonStats();
		DataManager.instance.LoadInventory();
		DataManager.instance.LoadAchievements();
		
		// Continuing enters the saved week again right after loading, which hands on its matches.
		// Nothing is saved here.
		DataManager.instance.calender.setPlayersWeeklyMatches();
		DataManager.instance.calender.increaseWeek();
		DataManager.instance.calender.setPlayerMatchType();

		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_CONTINUE.ToString());

		Application.LoadLevel("Home");
	}

	/// <summary>
	/// With a save file, a two-button popup asks first and yesClicked carries on; otherwise the
	/// player info scene opens directly.
	/// </summary>
	public void playClicked(){

		if(File.Exists(Application.persistentDataPath + "/playerInfo.dat")) 
		{
			activatePopup("This will remove your current saved data.\n Do you want to continue?",true);
		}
		else
		{
			Application.LoadLevel("PlayerInfo");

			CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_NEWGAME.ToString());
		}

	}

	/// <summary>
	/// When twoButtons is true, the left and right buttons show and the middle one hides; when
	/// false, only the middle one shows.
	/// </summary>
	public void activatePopup(string txt, bool twoButtons){
		popUpText.GetComponent<Text>().text = txt;
		if(twoButtons){
			popUpBtnL.SetActive(true);
			popUpBtnR.SetActive(true);
			popUpBtnM.SetActive(false);
		}else{
			popUpBtnL.SetActive(false);
			popUpBtnR.SetActive(false);
			popUpBtnM.SetActive(true);
		}

		popUp.SetActive(true);
	}

	/// <summary>
	/// Confirmation path from the popup; it opens the player info scene without touching the save
	/// file here.
	/// </summary>
	public void yesClicked(){
		popUp.SetActive(false);
		Application.LoadLevel("PlayerInfo");

		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_NEWGAME.ToString());
	}

	public void noClicked(){
		popUp.SetActive(false);
	}

	public void okClicked(){
		popUp.SetActive(false);
	}

	/// <summary>
	/// Toggles the arrow and settings animators between "active" and "deactive"; the analytics
	/// event is logged only on opening.
	/// </summary>
	public void optionsClicked(){
		if(!optionsButtonClicked) {
			arrow.GetComponent<Animator>().SetTrigger("active");
			settings.GetComponent<Animator>().SetTrigger("active");
			optionsButtonClicked = true;

			CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_OPTION.ToString());
		} else {
			arrow.GetComponent<Animator>().SetTrigger("deactive");
			settings.GetComponent<Animator>().SetTrigger("deactive");
			optionsButtonClicked = false;
		}
	}

	/// <summary>
	/// Resets the time scale before leaving, so the credit scene starts at normal speed.
	/// </summary>
	public void creditsClicked() {
		Time.timeScale=1;
		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_OPTION_CREDIT.ToString());
		Application.LoadLevel("credit");
	}

	/// <summary>
	/// Turning off stops the current track before clearing musicActive; turning on sets musicActive
	/// before asking for the common background track.
	/// </summary>
	public void musicClicked() {
		if(PlayerPrefs.GetString("musicState") =="On") {
			musicBtn.sprite = musicOffSprite;
			PlayerPrefs.SetString("musicState","Off");
			PlayListManager.getInstance().stopCurrentMusic();
			PlayListManager.getInstance().musicActive = false;
		} else {
			musicBtn.sprite = musicOnSprite;
			PlayerPrefs.SetString("musicState","On");
			PlayListManager.getInstance().musicActive = true;
			PlayListManager.getInstance().playMusic(PlayListManager.MusicType.COMMON_BG);
		}
		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_OPTION_MUSIC.ToString());
	}
	
	/// <summary>
	/// Only flips the preference, the sprite and PlayListManager.soundActive; no music is stopped
	/// or started here.
	/// </summary>
	public void soundClicked() {
		if(PlayerPrefs.GetString("soundState") == "On") {
			soundBtn.sprite = soundOffSprite;
			PlayerPrefs.SetString("soundState","Off");
			PlayListManager.getInstance().soundActive = false;
		} else {
			soundBtn.sprite = soundOnSprite;
			PlayerPrefs.SetString("soundState","On");
			PlayListManager.getInstance().soundActive = true;
		}
		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_OPTION_SOUND.ToString());
	}
	
	public void QualityButtonClicked()
	{
		DataManager.instance.QualityCurrentSceneStart = true;
		CanvasQualitySettings.SetActive (true);
		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_QUALITY_BUTTON.ToString());
	}

	/// <summary>
	/// Opens the tutorial and starts a timed analytics event that tutorialCloseClicked ends.
	/// </summary>
	public void tutorialClicked() {
		theCanvas.GetComponent<Animator>().SetTrigger("active");
		tutorialUI.SetActive(true);

		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_OPTION_TUTORIAL.ToString());
		CCAnalytics.Instance.logTimedEventStart(CC_EVENTS_STARTSCENE.STARTSCENE_TUTORIAL_TIMESPAN.ToString()); 
	}

	public void tutorialCloseClicked() {
		theCanvas.GetComponent<Animator>().SetTrigger("deactive");
		tutorialUI.SetActive(false);
		CCAnalytics.Instance.logTimedEventEnd(CC_EVENTS_STARTSCENE.STARTSCENE_TUTORIAL_TIMESPAN.ToString()); 
	}

	public void facebookClicked(){
		FbPanel.GetComponent<Animator>().SetTrigger("Fb");
		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_FB.ToString());
	}

	public void facebook_post(){
        CCSdk.Instance.fb.PostInFB();
		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_FB_POST.ToString());
	}

	public void facebook_invite(){
        CCSdk.Instance.fb.AppRequestFB();
		CCAnalytics.Instance.logEvent(CC_EVENTS_STARTSCENE.STARTSCENE_BUTTON_FB_INVITE.ToString());
	}

	/// <summary>
	/// The scene's timed event spans the time this component is enabled, ending in OnDisable.
	/// </summary>
	void OnEnable()
	{
		CCAnalytics.Instance.logTimedEventStart(CC_EVENTS_STARTSCENE.STARTSCENE_TIMESPAN.ToString()); 
	}

	void OnDisable()
	{
		CCAnalytics.Instance.logTimedEventEnd(CC_EVENTS_STARTSCENE.STARTSCENE_TIMESPAN.ToString()); 
	}

}
