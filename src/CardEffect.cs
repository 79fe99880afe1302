using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardEffect {
	public static CardEffect Instance { get { throw new System.NotImplementedException (); } }
	public float getMatchCardEffect(Cards.MatchCards card) {
		throw new System.NotImplementedException ();
	}
	public bool getActiveCardEffect(Cards.ActiveCards card) {
		throw new System.NotImplementedException ();
	}
}
