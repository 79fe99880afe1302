using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopCardScript : MonoBehaviour {
	public int cardTracker;
	public void CardCountTextSet() {
		throw new System.NotImplementedException ();
	}
}
