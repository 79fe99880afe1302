using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CC {
public class Achievement {
	public int[] newUnlockedAchievements;
	public void checkForAchievementsUnlocked() {
		throw new System.NotImplementedException ();
	}
}
}
