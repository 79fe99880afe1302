/*
 * Drives the pre-match card screen. InitialSetUp hides every card panel and forces Time.timeScale
 * to 1, keeping the old value for ContinueButtonAction to restore before it hands control to
 * MatchSim. The match and active card buttons show the panel pair chosen by playingRole, and the
 * first press of either plays the slide animations once. SetActiveCard and SetMatchCard store the
 * choice and write its description into the text under child 2 of this object. Update enables both
 * card buttons once both of their animators reach Normal State.
 */
using UnityEngine;
using UnityEngine.UI;

public class page1Script : MonoBehaviour
{
	/// <summary>
	/// Set by the constructor, so Instance returns the most recently constructed page1Script.
	/// </summary>
	private static page1Script instance;
	/// <summary>
	/// 0, 1 and 2 select the batsman, bowler and general panels; any other value shows none of
	/// them.
	/// </summary>
	private int playingRole;
	/// <summary>
	/// Makes the slide-in triggers fire on the first card button press only, whichever button it
	/// is.
	/// </summary>
	private bool buttonPressFirstTime;
	private bool slideInDone;

	public GameObject ActiveCard;
	public GameObject MatchCard;
	public GameObject CardPanel;
	public GameObject MatchCardPanel;
	public GameObject ActiveCardPanel;
	public GameObject MatchCardPanelBatsman;
	public GameObject MatchCardPanelBowler;
	public GameObject ActiveCardPanelBatsman;
	public GameObject ActiveCardPanelBowler;
	public GameObject MatchCardButton;
	public GameObject ActiveCardButton;
	public bool activeCardUsing;

	public Cards.ActiveCards selectedActiveCard;
	public Cards.MatchCards selectedMatchCard;


	/// <summary>
	/// Time scale in force before InitialSetUp set it to 1; ContinueButtonAction puts it back.
	/// </summary>
	float tempTimeScale;

	public page1Script()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {

		InitialSetUp ();

	}

	//this function sets up initial values of variables
	void InitialSetUp()
	{
		buttonPressFirstTime = false;
		slideInDone = false;
		playingRole = DataManager.instance.playerCareer.playingRole;
		selectedMatchCard = Cards.MatchCards.NONE;
		selectedActiveCard = Cards.ActiveCards.NONE;

		MatchCardPanel.SetActive (false);
		ActiveCardPanel.SetActive (false);
		MatchCardPanelBatsman.SetActive (false);
		ActiveCardPanelBatsman.SetActive (false);
		MatchCardPanelBowler.SetActive (false);
		ActiveCardPanelBowler.SetActive (false);
		tempTimeScale = Time.timeScale;
		Time.timeScale = 1;

		Debug.Log ("time scale="+Time.timeScale);
	}

	//this function is called when matchcard button is clicked
	public void MatchCardButtonAction()
	{

		if (!buttonPressFirstTime) {
			buttonPressFirstTime = true;
			Debug.Log ("match card button");

			ActiveCard.GetComponent<Animator> ().SetTrigger ("ActiveCardTrigger");
			MatchCard.GetComponent<Animator> ().SetTrigger ("MatchCardTrigger");
			CardPanel.GetComponent<Animator> ().SetTrigger ("CardPanelTrigger");
			// Also hides child 2 of MatchCard; the active card path leaves its counterpart as it
			// is.
			MatchCard.transform.GetChild (2).transform.GetComponent<Animator> ().gameObject.SetActive (false);
		}

		switch (playingRole) {
		case 0:
			MatchCardPanelBatsman.SetActive (true);
			ActiveCardPanelBatsman.SetActive (false);
			break;
		case 1:
			MatchCardPanelBowler.SetActive (true);
			ActiveCardPanelBowler.SetActive (false);
			break;
		case 2:
			MatchCardPanel.SetActive (true);
			ActiveCardPanel.SetActive (false);
			break;
		}

		// The description box under child 2 is hidden, and its text is reset to the NONE
		// description until a card is picked.
		transform.GetChild (2).transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (2).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardDescription (Cards.MatchCards.NONE);

		CCAnalytics.Instance.logEvent (CC_EVENTS_CARDS.MATCHCARD_SELECTION_BUTTON.ToString());
	}

	//this function is called when activecard button is clicked
	public void ActiveCardButtonAction()
	{
		if (!buttonPressFirstTime) {
			buttonPressFirstTime = true;
			ActiveCard.GetComponent<Animator> ().SetTrigger ("ActiveCardTrigger");
			MatchCard.GetComponent<Animator> ().SetTrigger ("MatchCardTrigger");
			CardPanel.GetComponent<Animator> ().SetTrigger ("CardPanelTrigger");
		}

		switch (playingRole) {
		case 0:
			MatchCardPanelBatsman.SetActive (false);
			ActiveCardPanelBatsman.SetActive (true);
			break;
		case 1:
			MatchCardPanelBowler.SetActive (false);
			ActiveCardPanelBowler.SetActive (true);
			break;
		case 2:
			MatchCardPanel.SetActive (false);
			ActiveCardPanel.SetActive (true);
			break;
		}

		transform.GetChild (2).transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (2).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardDescription (Cards.ActiveCards.NONE);
	}

	public GameObject ShopCardCanvas;

	//this function is called when shop button is clicked
	public void ShopButtonAction()
	{
		Debug.Log ("shop button");
		ShopCardCanvas.SetActive (true);

		ShopCardCanvas.transform.GetChild (0).GetComponent<ShopCardScript> ().cardTracker = 1;
		ShopCardCanvas.transform.GetChild (0).GetComponent<ShopCardScript> ().CardCountTextSet ();

		CCAnalytics.Instance.logEvent(CC_EVENTS_CARDS.SHOP_BUTTON_PRE_MATCH_SHOP.ToString());

	}

	//this function is called when continue button is clicked
	public void ContinueButtonAction()
	{
		// Restores the time scale saved in InitialSetUp before MatchSim continues.
		Time.timeScale = tempTimeScale;

		Debug.Log ("continue button");

		MatchSim.Instance.onContinueCardSelection ();
	}

	//-----------------------Card activities----------------
	//this functions stores the selected active card and shows its description
	public void SetActiveCard(Cards.ActiveCards selectedACard)
	{
		selectedActiveCard = selectedACard;
		transform.GetChild (2).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardDescription (selectedACard);
	}

	//this functions stores the selected match card and shows its description
	public void SetMatchCard(Cards.MatchCards selectedMCard)
	{
		selectedMatchCard = selectedMCard;
		transform.GetChild (2).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardDescription (selectedMCard);
	}

	//this functions returns active card which is selected by player
	public Cards.ActiveCards GetSelectedActiveCard()
	{
		return selectedActiveCard;
	}

	//this functions returns match card which is selected by player
	public Cards.MatchCards GetSelectedMatchCard()
	{
		return selectedMatchCard;
	}

	/// <summary>
	/// True when child 2 of MatchCardButton is active in the hierarchy, so an inactive parent also
	/// gives false.
	/// </summary>
	public bool GetMatchCardUseInfo()
	{
		if (MatchCardButton.transform.GetChild (2).gameObject.activeInHierarchy) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Same test on child 2 of ActiveCardButton.
	/// </summary>
	public bool GetActiveCardUseInfo()
	{
		if (ActiveCardButton.transform.GetChild (2).gameObject.activeInHierarchy) {
			return true;
		} else {
			return false;
		}
	}


	// Update is called once per frame
	void Update () {
		// Both animators must be in Normal State before the buttons are enabled. slideInDone makes
		// this happen once, and nothing here disables the buttons again.
		if (ActiveCard.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Normal State")) {
			//check both card positions to enter if user can slide in cards
			if (MatchCard.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Normal State") && !slideInDone) {
				slideInDone = true;
				ActiveCard.GetComponent<Button> ().enabled = true;
				MatchCard.GetComponent<Button> ().enabled = true;
			}
		}
	}


	public static page1Script Instance {
		get {
			return instance;
		}
	}
}
