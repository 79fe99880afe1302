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
		Match match = DataManager.instance.matchManger.playerMatch;
		float firstRuns = match.homeBatFirst ? match.homeRunsScored : match.awayRunsScored;
		float firstBalls = match.homeBatFirst ? match.homeOversPlayed : match.awayOversPlayed;
		float firstWickets = match.homeBatFirst ? match.HomeRunsWicketsFallen : match.awayWicketsFallen;
		float secondRuns = match.homeBatFirst ? match.awayRunsScored : match.homeRunsScored;
		float secondBalls = match.homeBatFirst ? match.awayOversPlayed : match.homeOversPlayed;

		if (firstBalls < match.totalBallsToSim && firstWickets < 10) {
			textCurrentRate.text = "CRR " + rate(firstRuns, firstBalls);
			textRequiredRate.enabled = false;
		} else {
			textCurrentRate.text = "CRR " + rate(secondRuns, secondBalls);
			float need = firstRuns + 1 - secondRuns;
			float left = match.totalBallsToSim - secondBalls;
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
