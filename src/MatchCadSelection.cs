/*
 * Lets the player pick one match card before a match and shows how many of each card they hold.
 * Awake reads the playing role and card inventory from DataManager. It then enables each child
 * button only when that card's count is above zero and writes each count into a label nested under
 * the button. The role sets how child indices map to cards: roles 0 and 1 use four children, role
 * 2 uses seven. Each select handler updates the preview image and label, passes the card to
 * page1Script, asks MatchSim to refresh, fills the description panel and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchCadSelection : MonoBehaviour
{

	/// <summary>
	/// Preview image for the chosen card; its first child carries the Text that shows the card
	/// name.
	/// </summary>
	public Image MatchCard;
	/// <summary>
	/// Child 0 holds the description Text and child 1 the header Text; it is shown when a card is
	/// picked and hidden when none is picked.
	/// </summary>
	public GameObject descriptionPanel;
	/// <summary>
	/// Expected to carry a page1Script component, which receives the chosen card through
	/// SetMatchCard.
	/// </summary>
	public GameObject MatchPreUIPanel;
    /// <summary>
    /// Expected to carry a MatchSim component; SetCard is called on it after page1Script has been
    /// given the card.
    /// </summary>
    public GameObject Matchsim;
	/// <summary>
	/// Read once in Awake. Only 0, 1 and 2 are handled, so any other value leaves every button and
	/// label as authored in the scene.
	/// </summary>
	private int playingRole;
	/// <summary>
	/// ButtonSprite1 to ButtonSprite7 are used by the select handlers with the same number, so
	/// sprite N goes with handler N.
	/// </summary>
	public Sprite ButtonSprite1;
	public Sprite ButtonSprite2;
	public Sprite ButtonSprite3;
	public Sprite ButtonSprite4;
	public Sprite ButtonSprite5;
	public Sprite ButtonSprite6;
	public Sprite ButtonSprite7;
	/// <summary>
	/// Shown by the none handler when the selection is cleared.
	/// </summary>
	public Sprite ButtonSpriteNone;
	/// <summary>
	/// Public, but Awake replaces any value assigned here with the inventory's cards object.
	/// </summary>
	public Cards cards;
	/// <summary>
	/// Holds the number of the handler that ran last: 0 for none, otherwise 1 to 7.
	/// </summary>
	private int cardSelected;

	/// <summary>
	/// playingRole and cards must be set before the two UI passes, because both switch on the role
	/// and query the card counts.
	/// </summary>
	void Awake() {
		cardSelected = 0;
		playingRole = DataManager.instance.playerCareer.playingRole;
		cards = DataManager.instance.inventory.cards;
		Debug.Log ("match card selection");
		CheckMatchCardAvailability ();
		MatchCardCountTextSet ();
	}

	/// <summary>
	/// Each label sits at child i, then its child 0, then that child's child 0, and shows the raw
	/// count. For example, in role 1 a RED_DECREASE_BOWLING count of 3 makes child 1's label read
	/// "3". GetChild throws if the hierarchy has fewer children than the role expects.
	/// </summary>
	void MatchCardCountTextSet() {
		switch (playingRole) {
		// Role 0 fills four slots: the three batting cards, then ALL_TURN_PLAY at child 3.
		case 0:
			transform.GetChild(0).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.CV_BOOST_BATTING).ToString();
			transform.GetChild(1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.POWER_BOOST_BATTING).ToString();
			transform.GetChild(2).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING).ToString();
			transform.GetChild(3).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.ALL_TURN_PLAY).ToString();
			break;
		// Role 1 puts the three bowling cards in children 0 to 2 and ALL_TURN_PLAY at child 3.
		case 1:
			transform.GetChild(0).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.GREEN_INCREASE_BOWLING).ToString();
			transform.GetChild(1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.RED_DECREASE_BOWLING).ToString();
			transform.GetChild(2).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.CV_BOOST_BOWLING).ToString();
			transform.GetChild(3).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.ALL_TURN_PLAY).ToString();
			break;
		// Role 2 needs seven children. The three batting cards go first, then the three bowling
		// cards, so ALL_TURN_PLAY moves to child 6.
		case 2:
			transform.GetChild(0).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.CV_BOOST_BATTING).ToString();
			transform.GetChild(1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.POWER_BOOST_BATTING).ToString();
			transform.GetChild(2).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING).ToString();
			transform.GetChild(3).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.GREEN_INCREASE_BOWLING).ToString();
			transform.GetChild(4).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.RED_DECREASE_BOWLING).ToString();
			transform.GetChild(5).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.CV_BOOST_BOWLING).ToString();
			transform.GetChild(6).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (Cards.MatchCards.ALL_TURN_PLAY).ToString();
			break;
		}
	}

	/// <summary>
	/// Public and safe to call again. Each button becomes interactable exactly when its count is
	/// above zero, so a count of zero or below disables it. It does not update the count labels,
	/// which only MatchCardCountTextSet writes.
	/// </summary>
	public void CheckMatchCardAvailability() {
		switch (playingRole) {
		case 0:
			if (cards.getMatchCardCount (Cards.MatchCards.CV_BOOST_BATTING) > 0) {
				transform.GetChild(0).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(0).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.POWER_BOOST_BATTING) > 0) {
				transform.GetChild(1).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(1).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING) > 0) {
				transform.GetChild(2).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(2).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.ALL_TURN_PLAY) > 0) {
				transform.GetChild(3).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(3).transform.GetComponent<Button> ().interactable=false;
			}
			break;
		// Same layout as the role 1 labels, so each button's availability matches the count shown
		// under it.
		case 1:
			if (cards.getMatchCardCount (Cards.MatchCards.GREEN_INCREASE_BOWLING) > 0) {
				transform.GetChild(0).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(0).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.RED_DECREASE_BOWLING) > 0) {
				transform.GetChild(1).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(1).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.CV_BOOST_BOWLING) > 0) {
				transform.GetChild(2).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(2).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.ALL_TURN_PLAY) > 0) {
				transform.GetChild(3).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(3).transform.GetComponent<Button> ().interactable=false;
			}
			break;
		// The card order here is the same as in handlers 1 to 7 and sprites 1 to 7: batting, then
		// bowling, then ALL_TURN_PLAY.
		case 2:
			if (cards.getMatchCardCount (Cards.MatchCards.CV_BOOST_BATTING) > 0) {
				transform.GetChild(0).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(0).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.POWER_BOOST_BATTING) > 0) {
				transform.GetChild(1).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(1).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING) > 0) {
				transform.GetChild(2).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(2).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.GREEN_INCREASE_BOWLING) > 0) {
				transform.GetChild(3).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(3).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.RED_DECREASE_BOWLING) > 0) {
				transform.GetChild(4).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(4).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.CV_BOOST_BOWLING) > 0) {
				transform.GetChild(5).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(5).transform.GetComponent<Button> ().interactable=false;
			}
			if (cards.getMatchCardCount (Cards.MatchCards.ALL_TURN_PLAY) > 0) {
				transform.GetChild(6).transform.GetComponent<Button> ().interactable=true;
			}
			else {
				transform.GetChild(6).transform.GetComponent<Button> ().interactable=false;
			}
			break;
		}
	}
	/// <summary>
	/// Writes the card's name into child 1 of the description panel. The name is looked up through
	/// DataManager on each call rather than through the cached cards field.
	/// </summary>
	public void SetMatchCardDescriptionHeader(Cards.MatchCards Mcard)
	{
		descriptionPanel.transform.GetChild (1).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardName(Mcard);

	}
	
	/// <summary>
	/// Writes the card's description text into child 0 of the description panel.
	/// </summary>
	public void SetMatchCardDescription(Cards.MatchCards Mcard)
	{
		descriptionPanel.transform.GetChild (0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardDescription (Mcard);
	}

	/// <summary>
	/// Handlers 1 to 7 follow the same steps, each with its own sprite, number and card. They set
	/// the preview sprite, record cardSelected, give the card to page1Script, refresh MatchSim,
	/// show and fill the description panel, set the preview name, and log the tap.
	/// </summary>
	public void MatchCardSelectButton1Action()
	{
		MatchCard.GetComponent<Image>().sprite = ButtonSprite1;
		cardSelected = 1;
		MatchPreUIPanel.GetComponent<page1Script>().SetMatchCard (Cards.MatchCards.CV_BOOST_BATTING);
        Matchsim.GetComponent<MatchSim>().SetCard();
        // The panel is activated before its texts are written. GetChild and GetComponent still
        // find children of an inactive object, so this order is not required.
        descriptionPanel.SetActive (true);

		SetMatchCardDescription (Cards.MatchCards.CV_BOOST_BATTING);
		SetMatchCardDescriptionHeader (Cards.MatchCards.CV_BOOST_BATTING);
		// The name shown on the preview comes from the same getMatchCardName call that the
		// description header uses.
		MatchCard.transform.GetChild (0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardName (Cards.MatchCards.CV_BOOST_BATTING);
		// Logs CARD_TAP_DRAWER with a single parameter, "Match Card Name", whose value is the enum
		// member's name written as a literal string.
		CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString(),new System.Collections.Generic.Dictionary<string, string>{{ "Match Card Name" , "CV_BOOST_BATTING" } });
	}

	/// <summary>
	/// Selects POWER_BOOST_BATTING with sprite 2 and records 2.
	/// </summary>
	public void MatchCardSelectButton2Action()
	{
		MatchCard.GetComponent<Image>().sprite = ButtonSprite2;
		cardSelected = 2;
		MatchPreUIPanel.GetComponent<page1Script>().SetMatchCard (Cards.MatchCards.POWER_BOOST_BATTING);
        Matchsim.GetComponent<MatchSim>().SetCard();
        descriptionPanel.SetActive (true);

		SetMatchCardDescription (Cards.MatchCards.POWER_BOOST_BATTING);
		SetMatchCardDescriptionHeader (Cards.MatchCards.POWER_BOOST_BATTING);
		MatchCard.transform.GetChild (0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardName (Cards.MatchCards.POWER_BOOST_BATTING);
		CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString(),new System.Collections.Generic.Dictionary<string, string>{{ "Match Card Name" , "POWER_BOOST_BATTING" } });
	}

	/// <summary>
	/// Selects CONTACT_BALL_SPEED_BATTING with sprite 3 and records 3.
	/// </summary>
	public void MatchCardSelectButton3Action()
	{
		MatchCard.GetComponent<Image>().sprite = ButtonSprite3;
		cardSelected = 3;
		MatchPreUIPanel.GetComponent<page1Script>().SetMatchCard (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING);
        Matchsim.GetComponent<MatchSim>().SetCard();
        descriptionPanel.SetActive (true);

		SetMatchCardDescription (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING);
		SetMatchCardDescriptionHeader (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING);
		MatchCard.transform.GetChild (0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardName (Cards.MatchCards.CONTACT_BALL_SPEED_BATTING);
		CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString(),new System.Collections.Generic.Dictionary<string, string>{{ "Match Card Name" , "CONTACT_BALL_SPEED_BATTING" } });
	}

	/// <summary>
	/// Selects GREEN_INCREASE_BOWLING with sprite 4 and records 4.
	/// </summary>
	public void MatchCardSelectButton4Action()
	{
		MatchCard.GetComponent<Image>().sprite = ButtonSprite4;
		cardSelected = 4;
		MatchPreUIPanel.GetComponent<page1Script>().SetMatchCard (Cards.MatchCards.GREEN_INCREASE_BOWLING);
        Matchsim.GetComponent<MatchSim>().SetCard();
        descriptionPanel.SetActive (true);

		SetMatchCardDescription (Cards.MatchCards.GREEN_INCREASE_BOWLING);
		SetMatchCardDescriptionHeader (Cards.MatchCards.GREEN_INCREASE_BOWLING);
		MatchCard.transform.GetChild (0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardName (Cards.MatchCards.GREEN_INCREASE_BOWLING);
		CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString(),new System.Collections.Generic.Dictionary<string, string>{{ "Match Card Name" , "GREEN_INCREASE_BOWLING" } });
	}

	/// <summary>
	/// Selects RED_DECREASE_BOWLING with sprite 5 and records 5.
	/// </summary>
	public void MatchCardSelectButton5Action()
	{
		MatchCard.GetComponent<Image>().sprite = ButtonSprite5;
		cardSelected = 5;
		MatchPreUIPanel.GetComponent<page1Script>().SetMatchCard (Cards.MatchCards.RED_DECREASE_BOWLING);
        Matchsim.GetComponent<MatchSim>().SetCard();
        descriptionPanel.SetActive (true);

		SetMatchCardDescription (Cards.MatchCards.RED_DECREASE_BOWLING);
		SetMatchCardDescriptionHeader (Cards.MatchCards.RED_DECREASE_BOWLING);
		MatchCard.transform.GetChild (0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardName (Cards.MatchCards.RED_DECREASE_BOWLING);
		CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString(),new System.Collections.Generic.Dictionary<string, string>{{ "Match Card Name" , "RED_DECREASE_BOWLING" } });
	}

	/// <summary>
	/// Selects CV_BOOST_BOWLING with sprite 6 and records 6.
	/// </summary>
	public void MatchCardSelectButton6Action()
	{
		MatchCard.GetComponent<Image>().sprite = ButtonSprite6;
		cardSelected = 6;
		MatchPreUIPanel.GetComponent<page1Script>().SetMatchCard (Cards.MatchCards.CV_BOOST_BOWLING);
        Matchsim.GetComponent<MatchSim>().SetCard();
        descriptionPanel.SetActive (true);

		SetMatchCardDescription (Cards.MatchCards.CV_BOOST_BOWLING);
		SetMatchCardDescriptionHeader (Cards.MatchCards.CV_BOOST_BOWLING);
		MatchCard.transform.GetChild (0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardName (Cards.MatchCards.CV_BOOST_BOWLING);
		CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString(),new System.Collections.Generic.Dictionary<string, string>{{ "Match Card Name" , "CV_BOOST_BOWLING" } });
	}

	/// <summary>
	/// Selects ALL_TURN_PLAY with sprite 7 and records 7.
	/// </summary>
	public void MatchCardSelectButton7Action()
	{
		MatchCard.GetComponent<Image>().sprite = ButtonSprite7;
		cardSelected = 7;
		MatchPreUIPanel.GetComponent<page1Script>().SetMatchCard (Cards.MatchCards.ALL_TURN_PLAY);
        Matchsim.GetComponent<MatchSim>().SetCard();
        descriptionPanel.SetActive (true);

		SetMatchCardDescription (Cards.MatchCards.ALL_TURN_PLAY);
		SetMatchCardDescriptionHeader (Cards.MatchCards.ALL_TURN_PLAY);
		MatchCard.transform.GetChild (0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardName (Cards.MatchCards.ALL_TURN_PLAY);
		CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString(),new System.Collections.Generic.Dictionary<string, string>{{ "Match Card Name" , "ALL_TURN_PLAY" } });
	}

	/// <summary>
	/// Clears the choice by passing NONE to page1Script and resetting cardSelected to 0. MatchSim
	/// is still refreshed, so it sees the cleared card.
	/// </summary>
	public void MatchCardSelectButtonNoneAction() 
	{
		MatchCard.GetComponent<Image>().sprite = ButtonSpriteNone;
		cardSelected = 0;
		MatchPreUIPanel.GetComponent<page1Script>().SetMatchCard (Cards.MatchCards.NONE);
        Matchsim.GetComponent<MatchSim>().SetCard();
        // The panel is hidden, but its texts are still written below with the NONE values. The
        // preview label shows whatever getMatchCardName returns for NONE.
        descriptionPanel.SetActive (false);

		SetMatchCardDescription (Cards.MatchCards.NONE);
		SetMatchCardDescriptionHeader (Cards.MatchCards.NONE);
		MatchCard.transform.GetChild (0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getMatchCardName (Cards.MatchCards.NONE);
		// A cleared selection is logged under the same event name, with "NONE" as the card name.
		CCAnalytics.Instance.logEventWithParams(CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString(),new System.Collections.Generic.Dictionary<string, string>{{ "Match Card Name" , "NONE" } });
	}
}
