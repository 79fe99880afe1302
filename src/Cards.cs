using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// How many of each card the player holds, with the name and description shown for it. Arrays are
/// indexed by the enum values, so their rows follow the order of the enums.
/// </summary>
[System.Serializable]
public class Cards {

	public enum ActiveCards { NONE, NOTOUT_BATTING, GAP_FINDER_BATTING, CONTACT_BOOST_BATTING, PERFECT_ACCURACY_METER_BOWLING, SWING_BOOST_BOWLING, NO_BOUNDARIES_BOWLING }
	public enum MatchCards { NONE, CV_BOOST_BATTING, POWER_BOOST_BATTING, CONTACT_BALL_SPEED_BATTING, ALL_TURN_PLAY, GREEN_INCREASE_BOWLING, RED_DECREASE_BOWLING, CV_BOOST_BOWLING }

	static readonly string[] activeCardNames = {
		"None",
		"Not Out",
		"Gap Finder",
		"Contact Boost",
		"Perfect Accuracy",
		"Swing Boost",
		"No Boundaries"
	};

	static readonly string[] activeCardDescriptions = {
		"No active card is used.",
		"A miss does not get you out.",
		"Your shots find the gaps between the fielders.",
		"Every swipe makes perfect contact.",
		"The bowling meter stops at its most accurate point.",
		"Your deliveries swing more.",
		"The batsman cannot hit a boundary."
	};

	static readonly string[] matchCardNames = {
		"None",
		"CV Boost",
		"Power Boost",
		"Ball Speed",
		"All Turn Play",
		"Green Increase",
		"Red Decrease",
		"CV Boost"
	};

	static readonly string[] matchCardDescriptions = {
		"No match card is used.",
		"Raises your batting control for the whole match.",
		"Your shots travel further for the whole match.",
		"The ball comes at a speed that makes contact easier.",
		"You play every turn of the match.",
		"More green zones on the bowling markers.",
		"Fewer red zones on the bowling markers.",
		"Raises your bowling control for the whole match."
	};

	// A new career starts with one of each active card and two of each match card. All Turn Play
	// comes only from the shop.
	int[] activeCardCounts = { 0, 1, 1, 1, 1, 1, 1 };
	int[] matchCardCounts = { 0, 2, 2, 2, 0, 2, 2, 2 };

	public int getActiveCardCount(ActiveCards card) {
		return activeCardCounts[(int)card];
	}

	public void addActiveCard(ActiveCards card) {
		activeCardCounts[(int)card]++;
	}

	// Taking a card into a match uses one up; with none held there is nothing to use.
	public void useActiveCard(ActiveCards card) {
		if (activeCardCounts[(int)card] > 0)
			activeCardCounts[(int)card]--;
	}

	public void useMatchCard(MatchCards card) {
		if (matchCardCounts[(int)card] > 0)
			matchCardCounts[(int)card]--;
	}

	public int getMatchCardCount(MatchCards card) {
		return matchCardCounts[(int)card];
	}

	public string getActiveCardName(ActiveCards card) {
		return activeCardNames[(int)card];
	}

	public string getActiveCardDescription(ActiveCards card) {
		return activeCardDescriptions[(int)card];
	}

	public string getMatchCardName(MatchCards card) {
		return matchCardNames[(int)card];
	}

	public string getMatchCardDescription(MatchCards card) {
		return matchCardDescriptions[(int)card];
	}
}
