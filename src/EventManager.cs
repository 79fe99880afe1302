using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventManager {
	public void showMOMEvent() {
		throw new System.NotImplementedException ();
	}
}
