using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The cards the player took into the match. MatchSim hands them over when the card screen is left;
/// the minigames ask here whether a card changes what they compute.
/// </summary>
public class CardEffect {

	private static CardEffect instance;
	private Cards.MatchCards matchCard;
	private Cards.ActiveCards activeCard;

	// What each match card multiplies in its minigame: the boosts raise cv, shot power and the green
	// share, while the others slow the contact ball and shrink the red share. A card not listed
	// multiplies nothing.
	private static Dictionary<Cards.MatchCards, float> matchCardMultiplier = new Dictionary<Cards.MatchCards, float> {
		{ Cards.MatchCards.CV_BOOST_BATTING, 1.2f },
		{ Cards.MatchCards.POWER_BOOST_BATTING, 1.2f },
		{ Cards.MatchCards.CONTACT_BALL_SPEED_BATTING, 0.8f },
		{ Cards.MatchCards.GREEN_INCREASE_BOWLING, 1.2f },
		{ Cards.MatchCards.RED_DECREASE_BOWLING, 0.8f },
		{ Cards.MatchCards.CV_BOOST_BOWLING, 1.2f }
	};

	public CardEffect(Cards.MatchCards matchCard, Cards.ActiveCards activeCard)
	{
		instance = this;
		this.matchCard = matchCard;
		this.activeCard = activeCard;
	}

	public static CardEffect Instance
	{
		get{
			// Until a card screen hands its cards over, no card is in use.
			if (instance == null)
				new CardEffect (Cards.MatchCards.NONE, Cards.ActiveCards.NONE);
			return instance;
		}
	}

	public float getMatchCardEffect(Cards.MatchCards card) {
		if (card != matchCard || !matchCardMultiplier.ContainsKey (card))
			return 1f;
		return matchCardMultiplier [card];
	}

	public bool getActiveCardEffect(Cards.ActiveCards card) {
		return card == activeCard;
	}
}
