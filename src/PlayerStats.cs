using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The figures that the career, the all-time history and the season each keep.
/// </summary>
[System.Serializable]
public class PlayerStats {
	public int mom;
	public BatStats playerBatStats = new BatStats();
	public BowlStats playerBowlStats = new BowlStats();
	public FieldStats playerFieldStats = new FieldStats();

	float batAverage, batStrikeRate;
	float bowlAverage, bowlEconomy, bowlStrikeRate;

	/// <summary>
	/// Average is runs per dismissal (all runs while never out) and strike rate runs per 100 balls.
	/// </summary>
	public void calculateBatStats() {
		int outs = playerBatStats.innings - playerBatStats.notOuts;
		batAverage = outs > 0 ? (float)playerBatStats.runs / outs : playerBatStats.runs;
		batStrikeRate = playerBatStats.balls > 0 ? playerBatStats.runs * 100f / playerBatStats.balls : 0f;
	}

	/// <summary>
	/// Average is runs per wicket, economy runs per six balls and strike rate balls per wicket.
	/// </summary>
	public void calculateBowlStats() {
		bowlAverage = playerBowlStats.wickets > 0 ? (float)playerBowlStats.runs / playerBowlStats.wickets : 0f;
		bowlEconomy = playerBowlStats.balls > 0 ? playerBowlStats.runs * 6f / playerBowlStats.balls : 0f;
		bowlStrikeRate = playerBowlStats.wickets > 0 ? (float)playerBowlStats.balls / playerBowlStats.wickets : 0f;
	}
}
