using UnityEngine;
using System.Collections;

/// <summary>
/// Starts the Simulation screen: Match1, Match2 and a second Match2 on the third panel reveal the
/// winners of the week's other matches, already simulated by the calendar, then Match3 flashes.
/// </summary>
public class OtherMatchesReveal : MonoBehaviour {

	public Match1 match1;
	public Match2 match2;
	public Match2 thirdMatch;
	public Match3 match3;

	void Start () {
		StartCoroutine (reveal ());
	}

	IEnumerator reveal () {
		// Match1 and Match2 find their panels' parts in their own Start.
		yield return 0;
		Match[] otherMatches = DataManager.instance.matchManger.otherMatches;
		match1.countOne = otherMatches.Length == 1;
		match1.countTwo = otherMatches.Length == 2;
		match1.countThree = otherMatches.Length == 3;
		match1.playerMatch = DataManager.instance.matchManger.playerMatch != null;
		if (otherMatches.Length > 0) {
			match1.homeWinner = otherMatches [0].isHomeWinner;
			match1.winnerName = winnerName (otherMatches [0]);
			yield return StartCoroutine (match1.startNowPlaying ());
		}
		if (otherMatches.Length > 1) {
			match2.homeWinner = otherMatches [1].isHomeWinner;
			match2.winnerName = winnerName (otherMatches [1]);
			yield return StartCoroutine (match2.startNowPlaying ());
		}
		if (otherMatches.Length > 2) {
			thirdMatch.homeWinner = otherMatches [2].isHomeWinner;
			thirdMatch.winnerName = winnerName (otherMatches [2]);
			yield return StartCoroutine (thirdMatch.startNowPlaying ());
		}
		yield return StartCoroutine (match3.startNowPlaying ());
	}

	string winnerName (Match match) {
		Country country = DataManager.instance.countryManager.getCountry (DataManager.instance.playerCareer.countryId);
		return country.getTeamName (match.isHomeWinner ? match.homeTeamId : match.awayTeamId);
	}
}
