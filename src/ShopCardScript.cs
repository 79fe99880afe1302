using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The card shop. Child 0 is the batting cards page and child 1 the bowling cards page; each page
/// lists its match cards and then its active cards, with the count held at child 0 of each item.
/// </summary>
public class ShopCardScript : MonoBehaviour {

	/// <summary>
	/// The page shown: 1 for batting cards, 2 for bowling cards.
	/// </summary>
	public int cardTracker;

	private static Cards.MatchCards[][] pageMatchCards = {
		new Cards.MatchCards[] { Cards.MatchCards.CV_BOOST_BATTING, Cards.MatchCards.POWER_BOOST_BATTING, Cards.MatchCards.CONTACT_BALL_SPEED_BATTING, Cards.MatchCards.ALL_TURN_PLAY },
		new Cards.MatchCards[] { Cards.MatchCards.GREEN_INCREASE_BOWLING, Cards.MatchCards.RED_DECREASE_BOWLING, Cards.MatchCards.CV_BOOST_BOWLING, Cards.MatchCards.ALL_TURN_PLAY }
	};
	private static Cards.ActiveCards[][] pageActiveCards = {
		new Cards.ActiveCards[] { Cards.ActiveCards.NOTOUT_BATTING, Cards.ActiveCards.GAP_FINDER_BATTING, Cards.ActiveCards.CONTACT_BOOST_BATTING },
		new Cards.ActiveCards[] { Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING, Cards.ActiveCards.SWING_BOOST_BOWLING, Cards.ActiveCards.NO_BOUNDARIES_BOWLING }
	};

	//this function shows the page of cardTracker with the count of each card on it
	public void CardCountTextSet() {
		Cards cards = DataManager.instance.inventory.cards;
		int page = cardTracker - 1;
		transform.GetChild (0).gameObject.SetActive (page == 0);
		transform.GetChild (1).gameObject.SetActive (page == 1);

		Cards.MatchCards[] matchCards = pageMatchCards [page];
		Cards.ActiveCards[] activeCards = pageActiveCards [page];
		for (int i = 0; i < matchCards.Length; i++) {
			transform.GetChild (page).GetChild (i).GetChild (0).GetComponent<Text> ().text = cards.getMatchCardCount (matchCards [i]).ToString ();
		}
		for (int i = 0; i < activeCards.Length; i++) {
			transform.GetChild (page).GetChild (matchCards.Length + i).GetChild (0).GetComponent<Text> ().text = cards.getActiveCardCount (activeCards [i]).ToString ();
		}
	}
}
