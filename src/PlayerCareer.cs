using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player of the current career: who he plays for, his skills and forms (0 to 100), energy,
/// money, the fans' and the team's opinion of him, and his career records.
/// </summary>
[System.Serializable]
public class PlayerCareer : PlayerStats {
	public string name = "Arjun Mehra";
	public int countryId = 0;
	public int nationalTeamId = 0;
	// 0 batsman, 1 bowler, 2 all-rounder.
	public int playingRole = 2;
	public bool playingNextMatch = true;
	public float battingForm = 50f;
	public float bowlingForm = 50f;
	public float catchSkill = 45f;
	public float throwSkill = 45f;
	public float skills;
	public float energy = 100f;
	public float energyReducePerGame = 50f;
	public int nationalLeagueEarningPerMatch = 50;
	// Won with man-of-the-match awards, to be spent on skills.
	public int skillPoints;

	float contactSkill = 50f;
	float placementSkill = 50f;
	float accuracySkill = 50f;
	float swingSkill = 50f;

	int money = 500;
	float fanRelation = 50f;
	float teamRelation = 50f;
	int moneyMultiplier;

	public PlayerCareer() {
		setSkills();
	}

	public float getAccuracySkill() {
		return accuracySkill;
	}

	public float getContactSkill() {
		return contactSkill;
	}

	public float getPlacementSkill() {
		return placementSkill;
	}

	public float getSwingSkill() {
		return swingSkill;
	}

	public float getThrowSkill() {
		return throwSkill;
	}

	/// <summary>
	/// The fans' opinion sets the pay: 1 below 25, then one more for every 25, up to 5 at 100. It
	/// is read when an earning is first worked out and holds until that earning is credited, so
	/// the amount shown is the amount paid.
	/// </summary>
	public int getMoneyMultiplier() {
		if (moneyMultiplier == 0) {
			moneyMultiplier = 1 + (int)(fanRelation / 25f);
		}
		return moneyMultiplier;
	}

	public void increaseMoney(int amount) {
		money += amount;
		moneyMultiplier = 0;
	}

	/// <summary>
	/// skills is the mean of the six skills.
	/// </summary>
	public void setSkills() {
		skills = (contactSkill + placementSkill + accuracySkill + swingSkill + throwSkill + catchSkill) / 6f;
	}

	/// <summary>
	/// The fans like runs at a good strike rate, wickets, and wins at home. The team likes cheap
	/// bowling, chances taken in the field, and wins. Both stay within 0 to 100.
	/// </summary>
	public void setRelationsValue(float batRuns, float batSr, float bowlEconomy, int bowlWicket, int fieldingChances, int takenChances, bool wasHome, bool winner) {
		float fans = batRuns / 10f + bowlWicket * 2f;
		if (batSr > 120f) {
			fans += 1f;
		}
		if (winner && wasHome) {
			fans += 2f;
		}
		float team = bowlWicket;
		if (bowlEconomy > 0f && bowlEconomy < 7f) {
			team += 1f;
		} else if (bowlEconomy > 10f) {
			team -= 1f;
		}
		team += takenChances - (fieldingChances - takenChances);
		team += winner ? 2f : -1f;
		fanRelation = Mathf.Max(0f, Mathf.Min(100f, fanRelation + fans));
		teamRelation = Mathf.Max(0f, Mathf.Min(100f, teamRelation + team));
	}
}
