using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CC {
/// <summary>
/// One type of achievement, counted on a career figure, with a level for each target reached.
/// </summary>
[System.Serializable]
public class Achievement {
	// Which career figure is counted: 0 runs, 1 wickets, 2 man-of-the-match awards, 3 matches.
	int type;
	int[] targets;
	bool[] unlocked;
	// After a check: null when nothing new unlocked, otherwise 1 for each level unlocked by it.
	public int[] newUnlockedAchievements;

	public Achievement(int type, int[] targets) {
		this.type = type;
		this.targets = targets;
		unlocked = new bool[targets.Length];
	}

	public void checkForAchievementsUnlocked() {
		newUnlockedAchievements = null;
		int value = careerValue();
		for (int i = 0; i < targets.Length; i++) {
			if (!unlocked[i] && value >= targets[i]) {
				unlocked[i] = true;
				if (newUnlockedAchievements == null) {
					newUnlockedAchievements = new int[targets.Length];
				}
				newUnlockedAchievements[i] = 1;
			}
		}
	}

	int careerValue() {
		PlayerCareer career = DataManager.instance.playerCareer;
		switch (type) {
		case 0:
			return career.playerBatStats.runs;
		case 1:
			return career.playerBowlStats.wickets;
		case 2:
			return career.mom;
		default:
			return career.playerBatStats.matches;
		}
	}
}
}
