using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementManager {
	public ArrayList listOfAchievementTypes;
	public void checkForPageUnlock() {
		throw new System.NotImplementedException ();
	}
}
