using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CC;

/// <summary>
/// The achievement types, each one page of the achievements screen, in this order: career runs,
/// wickets, man-of-the-match awards (index 2) and matches.
/// </summary>
[System.Serializable]
public class AchievementManager {
	public ArrayList listOfAchievementTypes = new ArrayList();

	public AchievementManager() {
		listOfAchievementTypes.Add(new Achievement(0, new int[] { 100, 500, 1000, 2500 }));
		listOfAchievementTypes.Add(new Achievement(1, new int[] { 10, 25, 50, 100 }));
		listOfAchievementTypes.Add(new Achievement(2, new int[] { 1, 5, 10, 25 }));
		listOfAchievementTypes.Add(new Achievement(3, new int[] { 10, 25, 50, 100 }));
	}

	/// <summary>
	/// Checks every page. A level reached since the last check unlocks on its page and sets
	/// DataManager.achUnlocked, so the achievements screen can show it.
	/// </summary>
	public void checkForPageUnlock() {
		foreach (Achievement achievement in listOfAchievementTypes) {
			achievement.checkForAchievementsUnlocked();
			if (achievement.newUnlockedAchievements != null) {
				DataManager.instance.achUnlocked = true;
			}
		}
	}
}
