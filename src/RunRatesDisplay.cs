using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The run rates on the match UI, read from the player's match as the innings go: the current rate
/// of the side batting, and in the chase the rate it needs for the rest of its balls.
/// </summary>
public class RunRatesDisplay : MonoBehaviour {

	private static RunRatesDisplay instance;

	public Text textCurrentRate;
	public Text textRequiredRate;

	public RunRatesDisplay() {
		instance = this;
	}

	public static RunRatesDisplay Instance {
		get {
			return instance;
		}
	}

	void Start() {
		textCurrentRate.text = "CRR 0.00";
		textRequiredRate.enabled = false;
	}

	/// <summary>
	/// The chase has begun once the first innings is over, at its last ball or tenth wicket. Rates are
	/// runs per six balls, e.g. 45 off 36 balls is 7.50; the target is the first innings plus one.
	/// </summary>
	public void updateRunRates() {
		Match m = DataManager.instance.matchManger.playerMatch;
		float firstRuns = m.homeBatFirst ? m.homeRunsScored : m.awayRunsScored;
		float firstBalls = m.homeBatFirst ? m.homeOversPlayed : m.awayOversPlayed;
		float firstWickets = m.homeBatFirst ? m.HomeRunsWicketsFallen : m.awayWicketsFallen;
		float secondRuns = m.homeBatFirst ? m.awayRunsScored : m.homeRunsScored;
		float secondBalls = m.homeBatFirst ? m.awayOversPlayed : m.homeOversPlayed;

		if (firstBalls < m.totalBallsToSim && firstWickets < 10) {
			textCurrentRate.text = "CRR " + rate(firstRuns, firstBalls);
			textRequiredRate.enabled = false;
		} else {
			textCurrentRate.text = "CRR " + rate(secondRuns, secondBalls);
			float need = firstRuns + 1 - secondRuns;
			float left = m.totalBallsToSim - secondBalls;
			textRequiredRate.enabled = need > 0 && left > 0;
			textRequiredRate.text = "RRR " + rate(need, left);
		}
	}

	string rate(float runs, float balls) {
		if (balls == 0) {
			return "0.00";
		}
		return (runs * 6f / balls).ToString("0.00");
	}
}
