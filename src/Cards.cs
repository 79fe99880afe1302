using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cards {
	public int getActiveCardCount(ActiveCards card) {
		throw new System.NotImplementedException ();
	}
	public int getMatchCardCount(MatchCards card) {
		throw new System.NotImplementedException ();
	}
	public string getActiveCardName(ActiveCards card) {
		throw new System.NotImplementedException ();
	}
	public string getActiveCardDescription(ActiveCards card) {
		throw new System.NotImplementedException ();
	}
	public string getMatchCardName(MatchCards card) {
		throw new System.NotImplementedException ();
	}
	public string getMatchCardDescription(MatchCards card) {
		throw new System.NotImplementedException ();
	}
	public enum ActiveCards { NONE, NOTOUT_BATTING, GAP_FINDER_BATTING, CONTACT_BOOST_BATTING, PERFECT_ACCURACY_METER_BOWLING, SWING_BOOST_BOWLING, NO_BOUNDARIES_BOWLING }
	public enum MatchCards { NONE, CV_BOOST_BATTING, POWER_BOOST_BATTING, CONTACT_BALL_SPEED_BATTING, ALL_TURN_PLAY, GREEN_INCREASE_BOWLING, RED_DECREASE_BOWLING, CV_BOOST_BOWLING }
}
