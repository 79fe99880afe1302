using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerCareer {
	public string name;
	public int countryId;
	public int nationalTeamId;
	public int playingRole;
	public bool playingNextMatch;
	public float battingForm;
	public float bowlingForm;
	public float catchSkill;
	public float throwSkill;
	public float skills;
	public float energy;
	public float energyReducePerGame;
	public int nationalLeagueEarningPerMatch;
	public int mom;
	public BatStats playerBatStats;
	public BowlStats playerBowlStats;
	public FieldStats playerFieldStats;
	public float getAccuracySkill() {
		throw new System.NotImplementedException ();
	}
	public float getContactSkill() {
		throw new System.NotImplementedException ();
	}
	public float getPlacementSkill() {
		throw new System.NotImplementedException ();
	}
	public float getSwingSkill() {
		throw new System.NotImplementedException ();
	}
	public float getThrowSkill() {
		throw new System.NotImplementedException ();
	}
	public int getMoneyMultiplier() {
		throw new System.NotImplementedException ();
	}
	public void increaseMoney(int amount) {
		throw new System.NotImplementedException ();
	}
	public void setSkills() {
		throw new System.NotImplementedException ();
	}
	public void setRelationsValue(float batRuns, float batSr, float bowlEconomy, int bowlWicket, int fieldingChances, int takenChances, bool wasHome, bool winner) {
		throw new System.NotImplementedException ();
	}
	public void calculateBatStats() {
		throw new System.NotImplementedException ();
	}
	public void calculateBowlStats() {
		throw new System.NotImplementedException ();
	}
}
