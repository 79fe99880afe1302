/*
 * Runs a drawer for choosing one active card before a match. Awake takes the player's card
 * inventory and playing role from DataManager, then enables and labels this object's child buttons
 * by role. Each select handler stores the chosen card in page1Script and sets the MatchSim flag.
 * It then shows the description panel, writes the card's name and remaining count onto the
 * activeCard button, and logs an analytics event. The None handler reverses all of these steps.
 * The order of the child buttons under this object must match the card order each role uses,
 * because every lookup is done by child index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ActiveCardSelection : MonoBehaviour {

	/// <summary>
	/// The button that shows the current choice. Its child 1 holds the card Image, its name Text at
	/// child1/child1 and its count Text at child1/child0/child0. Every handler hides child 2.
	/// </summary>
	public GameObject activeCard;
	public GameObject descriptionPanel;
	public GameObject MatchPreUIPanel;
	public GameObject Matchsim;
	/// <summary>
	/// Sprites 1 to 6 belong to select handlers 1 to 6 in the same order. ButtonSprite7 is shown
	/// only when no card is chosen.
	/// </summary>
	public Sprite ButtonSprite1;
	public Sprite ButtonSprite2;
	public Sprite ButtonSprite3;
	public Sprite ButtonSprite4;
	public Sprite ButtonSprite5;
	public Sprite ButtonSprite6;
	public Sprite ButtonSprite7;

	/// <summary>
	/// Filled in Awake from the inventory, so it points at the same Cards object the handlers reach
	/// through DataManager.
	/// </summary>
	public  Cards cards;
	/// <summary>
	/// 0 means no card; 1 to 6 matches the number of the select handler that ran last.
	/// </summary>
	private	int cardSelected;
	/// <summary>
	/// Playing role as read in Awake. The switches below treat 0 as batting, 1 as bowling and 2 as
	/// both.
	/// </summary>
	private int playingRole;

	/// <summary>
	/// DataManager.instance must already be set up when this runs. The cards field has to be
	/// assigned before the two calls below, because both of them call cards.getActiveCardCount.
	/// </summary>
	void Awake () {
		cardSelected = 0;

		cards = DataManager.instance.inventory.cards;	
		playingRole = DataManager.instance.playerCareer.playingRole;

		CheckActiveCardAvailability ();
		ActiveCardCountTextSet ();
	}

	/// <summary>
	/// Writes each card's stock count into the Text at child(i)/child0/child0. The role chooses
	/// which cards go into which slots. A role value other than 0, 1 or 2 matches no case, so the
	/// labels are left unchanged.
	/// </summary>
	public void ActiveCardCountTextSet(){
		switch(DataManager.instance.playerCareer.playingRole){
			// Batting only: slots 0 to 2 show the three batting cards.
			case 0:
				transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.NOTOUT_BATTING).ToString();
				transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.GAP_FINDER_BATTING).ToString();
				transform.GetChild(2).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.CONTACT_BOOST_BATTING).ToString();
				break;
			// Bowling only: the same slots 0 to 2 show the three bowling cards, so the buttons at
			// those indices stand for different cards than in case 0.
			case 1:
				transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING).ToString();
				transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.SWING_BOOST_BOWLING).ToString();
				transform.GetChild(2).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.NO_BOUNDARIES_BOWLING).ToString();
				break;
			// Both roles: slots 0 to 2 show batting cards and slots 3 to 5 show bowling cards.
			// This object therefore needs at least six children in this role.
			case 2:
				transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.NOTOUT_BATTING).ToString();
				transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.GAP_FINDER_BATTING).ToString();
				transform.GetChild(2).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.CONTACT_BOOST_BATTING).ToString();
				transform.GetChild(3).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING).ToString();
				transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.SWING_BOOST_BOWLING).ToString();
				transform.GetChild(5).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = cards.getActiveCardCount (Cards.ActiveCards.NO_BOUNDARIES_BOWLING).ToString();
				break;
		}
	}


	/// <summary>
	/// Uses the same slot layout as ActiveCardCountTextSet and enables a slot's Button only when
	/// its card count is above zero. A card with zero stock cannot be picked. For example, with
	/// SWING_BOOST_BOWLING at 0, role 1 disables child 1 and role 2 disables child 4.
	/// </summary>
	public void CheckActiveCardAvailability()
	{
		switch(DataManager.instance.playerCareer.playingRole){
			case 0:
				// Each test has an explicit else branch, so a button enabled earlier is turned off
				// again when the count falls to 0 and this method is called again.
				if(cards.getActiveCardCount(Cards.ActiveCards.NOTOUT_BATTING)>0)
					transform.GetChild(0).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(0).transform.GetComponent<Button>().interactable = false;
			
				
				if(cards.getActiveCardCount(Cards.ActiveCards.GAP_FINDER_BATTING)>0)
					transform.GetChild(1).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
				
				
				if(cards.getActiveCardCount(Cards.ActiveCards.CONTACT_BOOST_BATTING)>0)
					transform.GetChild(2).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(2).transform.GetComponent<Button>().interactable = false;
				
				break;
			// The bowling cards go into indices 0 to 2, the same indices the batting cards use in
			// case 0.
			case 1:
				if(cards.getActiveCardCount(Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING)>0)
					transform.GetChild(0).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(0).transform.GetComponent<Button>().interactable = false;
				
				
				if(cards.getActiveCardCount(Cards.ActiveCards.SWING_BOOST_BOWLING)>0)
					transform.GetChild(1).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
				
				
				if(cards.getActiveCardCount(Cards.ActiveCards.NO_BOUNDARIES_BOWLING)>0)
					transform.GetChild(2).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(2).transform.GetComponent<Button>().interactable = false;
				
				break;
			// Six independent checks: any mix of the six buttons may end up enabled.
			case 2:
				if(cards.getActiveCardCount(Cards.ActiveCards.NOTOUT_BATTING)>0)
					transform.GetChild(0).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(0).transform.GetComponent<Button>().interactable = false;
			
				
				if(cards.getActiveCardCount(Cards.ActiveCards.GAP_FINDER_BATTING)>0)
					transform.GetChild(1).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
				
				
				if(cards.getActiveCardCount(Cards.ActiveCards.CONTACT_BOOST_BATTING)>0)
					transform.GetChild(2).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(2).transform.GetComponent<Button>().interactable = false;
				
				
				if(cards.getActiveCardCount(Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING)>0)
					transform.GetChild(3).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(3).transform.GetComponent<Button>().interactable = false;
				
				
				if(cards.getActiveCardCount(Cards.ActiveCards.SWING_BOOST_BOWLING)>0)
					transform.GetChild(4).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(4).transform.GetComponent<Button>().interactable = false;
				
				
				if(cards.getActiveCardCount(Cards.ActiveCards.NO_BOUNDARIES_BOWLING)>0)
					transform.GetChild(5).transform.GetComponent<Button>().interactable = true;
					
				else
					transform.GetChild(5).transform.GetComponent<Button>().interactable = false;
				
				break;
		}
		
		
	}

	/// <summary>
	/// The card name goes into child 1 of descriptionPanel, which serves as the header.
	/// </summary>
	public void SetActiveCardDescriptionHeader (Cards.ActiveCards Acard)
	{
		descriptionPanel.transform.GetChild(1).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardName (Acard);
	}

	
	/// <summary>
	/// The card's description goes into child 0 of descriptionPanel, the body text under the
	/// header.
	/// </summary>
	public void SetActiveCardDescription (Cards.ActiveCards Acard)
	{
		descriptionPanel.transform.GetChild(0).transform.GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardDescription (Acard);
	}

	/// <summary>
	/// Selects NOTOUT_BATTING. SetActiveCard must run before the count label is written, because
	/// that label reads the card back through GetSelectedActiveCard. If the order were swapped, the
	/// count of the previous selection would be shown.
	/// </summary>
	public void ActiveCardSelectButton1Action(){
		activeCard.GetComponent<Button> ().interactable = true;
		activeCard.transform.GetChild (1).GetComponent<Image> ().sprite = ButtonSprite1;
		cardSelected = 1;
		MatchPreUIPanel.GetComponent<page1Script> ().SetActiveCard (Cards.ActiveCards.NOTOUT_BATTING);
		// Reads the choice back through the static page1Script.Instance, not through the component
		// on MatchPreUIPanel.
		Debug.Log("selected active card="+ page1Script.Instance.GetSelectedActiveCard());
		// Child 2 of activeCard is hidden on every selection, including None.
		activeCard.transform.GetChild(2).gameObject.SetActive(false);
		// Tells the MatchSim on the Matchsim object that a card is in play. The None handler
		// clears this flag again.
		Matchsim.transform.GetComponent<MatchSim> ().activeCardUse = true;
		descriptionPanel.SetActive (true);
		SetActiveCardDescription (Cards.ActiveCards.NOTOUT_BATTING);
		SetActiveCardDescriptionHeader (Cards.ActiveCards.NOTOUT_BATTING);
		activeCard.transform.GetChild(1).transform.GetChild(1).transform.transform.GetComponent<Text>().text = DataManager.instance.inventory.cards.getActiveCardName(Cards.ActiveCards.NOTOUT_BATTING);
		// The count shown is the current inventory count for the card page1Script now holds,
		// looked up again at the moment of tapping.
		activeCard.transform.GetChild (1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardCount (MatchPreUIPanel.GetComponent<page1Script> ().GetSelectedActiveCard ()).ToString ();
		// The parameter value is a literal string that matches the enum member's name. It is not
		// produced from the enum, so renaming the enum would not change what gets logged.
		CCAnalytics.Instance.logEventWithParams (CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString (),new Dictionary<string,string>{


			{"Active Card Name","NOTOUT_BATTING"}
		});
	}
	/// <summary>
	/// Same steps as handler 1 for GAP_FINDER_BATTING with ButtonSprite2; cardSelected becomes 2.
	/// It does not write the debug log line.
	/// </summary>
	public void ActiveCardSelectButton2Action(){
		activeCard.GetComponent<Button> ().interactable = true;
		activeCard.transform.GetChild (1).GetComponent<Image> ().sprite = ButtonSprite2;
		cardSelected = 2;
		MatchPreUIPanel.GetComponent<page1Script> ().SetActiveCard (Cards.ActiveCards.GAP_FINDER_BATTING);
		activeCard.transform.GetChild(2).gameObject.SetActive(false);
		Matchsim.transform.GetComponent<MatchSim> ().activeCardUse = true;
		descriptionPanel.SetActive (true);
		SetActiveCardDescription (Cards.ActiveCards.GAP_FINDER_BATTING);
		SetActiveCardDescriptionHeader (Cards.ActiveCards.GAP_FINDER_BATTING);
		activeCard.transform.GetChild(1).transform.GetChild(1).transform.transform.GetComponent<Text>().text = DataManager.instance.inventory.cards.getActiveCardName(Cards.ActiveCards.GAP_FINDER_BATTING);
		// The count comes from GetSelectedActiveCard, so this line depends on the SetActiveCard
		// call made earlier in this handler.
		activeCard.transform.GetChild (1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardCount (MatchPreUIPanel.GetComponent<page1Script> ().GetSelectedActiveCard ()).ToString ();
		CCAnalytics.Instance.logEventWithParams (CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString (),new Dictionary<string,string>{
			
			
			{"Active Card Name","GAP_FINDER_BATTING"}
		});
	}
	/// <summary>
	/// Same steps for CONTACT_BOOST_BATTING with ButtonSprite3; cardSelected becomes 3.
	/// </summary>
	public void ActiveCardSelectButton3Action(){
		activeCard.GetComponent<Button> ().interactable = true;
		activeCard.transform.GetChild (1).GetComponent<Image> ().sprite = ButtonSprite3;
		cardSelected = 3;
		MatchPreUIPanel.GetComponent<page1Script> ().SetActiveCard (Cards.ActiveCards.CONTACT_BOOST_BATTING);
		activeCard.transform.GetChild(2).gameObject.SetActive(false);
		Matchsim.transform.GetComponent<MatchSim> ().activeCardUse = true;
		descriptionPanel.SetActive (true);
		SetActiveCardDescription (Cards.ActiveCards.CONTACT_BOOST_BATTING);
		SetActiveCardDescriptionHeader (Cards.ActiveCards.CONTACT_BOOST_BATTING);
		activeCard.transform.GetChild(1).transform.GetChild(1).transform.transform.GetComponent<Text>().text = DataManager.instance.inventory.cards.getActiveCardName(Cards.ActiveCards.CONTACT_BOOST_BATTING);
		activeCard.transform.GetChild (1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardCount (MatchPreUIPanel.GetComponent<page1Script> ().GetSelectedActiveCard ()).ToString ();
		CCAnalytics.Instance.logEventWithParams (CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString (),new Dictionary<string,string>{
			
			
			{"Active Card Name","CONTACT_BOOST_BATTING"}
		});
	}
	/// <summary>
	/// Same steps for PERFECT_ACCURACY_METER_BOWLING with ButtonSprite4; cardSelected becomes 4.
	/// </summary>
	public void ActiveCardSelectButton4Action(){
		activeCard.GetComponent<Button> ().interactable = true;
		activeCard.transform.GetChild (1).GetComponent<Image> ().sprite = ButtonSprite4;
		cardSelected = 4;
		MatchPreUIPanel.GetComponent<page1Script> ().SetActiveCard (Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING);
		activeCard.transform.GetChild(2).gameObject.SetActive(false);
		Matchsim.transform.GetComponent<MatchSim> ().activeCardUse = true;
		descriptionPanel.SetActive (true);
		SetActiveCardDescription (Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING);
		SetActiveCardDescriptionHeader (Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING);
		activeCard.transform.GetChild(1).transform.GetChild(1).transform.transform.GetComponent<Text>().text = DataManager.instance.inventory.cards.getActiveCardName(Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING);
		activeCard.transform.GetChild (1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardCount (MatchPreUIPanel.GetComponent<page1Script> ().GetSelectedActiveCard ()).ToString ();
		CCAnalytics.Instance.logEventWithParams (CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString (),new Dictionary<string,string>{
			
			
			{"Active Card Name","PERFECT_ACCURACY_METER_BOWLING"}
		});
	}
	/// <summary>
	/// Same steps for SWING_BOOST_BOWLING with ButtonSprite5; cardSelected becomes 5.
	/// </summary>
	public void ActiveCardSelectButton5Action(){
		activeCard.GetComponent<Button> ().interactable = true;
		activeCard.transform.GetChild (1).GetComponent<Image> ().sprite = ButtonSprite5;
		cardSelected = 5;
		MatchPreUIPanel.GetComponent<page1Script> ().SetActiveCard (Cards.ActiveCards.SWING_BOOST_BOWLING);
		activeCard.transform.GetChild(2).gameObject.SetActive(false);
		Matchsim.transform.GetComponent<MatchSim> ().activeCardUse = true;
		descriptionPanel.SetActive (true);
		SetActiveCardDescription (Cards.ActiveCards.SWING_BOOST_BOWLING);
		SetActiveCardDescriptionHeader (Cards.ActiveCards.SWING_BOOST_BOWLING);
		activeCard.transform.GetChild(1).transform.GetChild(1).transform.transform.GetComponent<Text>().text = DataManager.instance.inventory.cards.getActiveCardName(Cards.ActiveCards.SWING_BOOST_BOWLING);
		activeCard.transform.GetChild (1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardCount (MatchPreUIPanel.GetComponent<page1Script> ().GetSelectedActiveCard ()).ToString ();
		CCAnalytics.Instance.logEventWithParams (CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString (),new Dictionary<string,string>{
			
			
			{"Active Card Name","SWING_BOOST_BOWLING"}
		});
	}
	/// <summary>
	/// Same steps for NO_BOUNDARIES_BOWLING with ButtonSprite6; cardSelected becomes 6.
	/// </summary>
	public void ActiveCardSelectButton6Action(){
		activeCard.GetComponent<Button> ().interactable = true;
		activeCard.transform.GetChild (1).GetComponent<Image> ().sprite = ButtonSprite6;
		cardSelected = 6;
		MatchPreUIPanel.GetComponent<page1Script> ().SetActiveCard (Cards.ActiveCards.NO_BOUNDARIES_BOWLING);
		activeCard.transform.GetChild(2).gameObject.SetActive(false);
		Matchsim.transform.GetComponent<MatchSim> ().activeCardUse = true;
		descriptionPanel.SetActive (true);
		SetActiveCardDescription (Cards.ActiveCards.NO_BOUNDARIES_BOWLING);
		SetActiveCardDescriptionHeader (Cards.ActiveCards.NO_BOUNDARIES_BOWLING);
		activeCard.transform.GetChild(1).transform.GetChild(1).transform.transform.GetComponent<Text>().text = DataManager.instance.inventory.cards.getActiveCardName(Cards.ActiveCards.NO_BOUNDARIES_BOWLING);
		activeCard.transform.GetChild (1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardCount (MatchPreUIPanel.GetComponent<page1Script> ().GetSelectedActiveCard ()).ToString ();
		CCAnalytics.Instance.logEventWithParams (CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString (),new Dictionary<string,string>{
			
			
			{"Active Card Name","NO_BOUNDARIES_BOWLING"}
		});
	}
	/// <summary>
	/// Clears the selection. The activeCard button is made non-interactable, ButtonSprite7 is
	/// shown, cardSelected goes back to 0, page1Script gets NONE and MatchSim's activeCardUse is
	/// set to false.
	/// </summary>
	public void ActiveCardSelectButtonNoneAction(){
		activeCard.GetComponent<Button> ().interactable = false;
		activeCard.transform.GetChild (1).GetComponent<Image> ().sprite = ButtonSprite7;
		cardSelected = 0;
		MatchPreUIPanel.GetComponent<page1Script> ().SetActiveCard (Cards.ActiveCards.NONE);
		activeCard.transform.GetChild(2).gameObject.SetActive(false);
		Matchsim.transform.GetComponent<MatchSim> ().activeCardUse = false;
		// The panel is hidden first, but the two calls below still write NONE's name and
		// description into it. Those texts are what the panel shows if it is opened again before a
		// new card is picked.
		descriptionPanel.SetActive(false);
		SetActiveCardDescription (Cards.ActiveCards.NONE);
		SetActiveCardDescriptionHeader (Cards.ActiveCards.NONE);
		// The name and count labels show whatever the Cards lookups return for NONE, because
		// page1Script now holds NONE.
		activeCard.transform.GetChild(1).transform.GetChild(1).transform.transform.GetComponent<Text>().text = DataManager.instance.inventory.cards.getActiveCardName(Cards.ActiveCards.NONE);
		activeCard.transform.GetChild (1).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = DataManager.instance.inventory.cards.getActiveCardCount (MatchPreUIPanel.GetComponent<page1Script> ().GetSelectedActiveCard ()).ToString ();
		// Logs the same tap event as the select handlers, with the parameter value "NONE".
		CCAnalytics.Instance.logEventWithParams (CC_EVENTS_CARDS.CARD_TAP_DRAWER.ToString (),new Dictionary<string,string>{
			
			
			{"Active Card Name","NONE"}
		});
	}
}
