using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerSeason {
	public int mom;
	public BatStats playerBatStats;
	public BowlStats playerBowlStats;
	public FieldStats playerFieldStats;
	public void calculateBatStats() {
		throw new System.NotImplementedException ();
	}
	public void calculateBowlStats() {
		throw new System.NotImplementedException ();
	}
}
