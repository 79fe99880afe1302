using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The content of a ScrollRect: copies of a row template placed one under another, and sized to
/// hold them all.
/// </summary>
public class ScrollableList : MonoBehaviour {

	public GameObject itemPrefab;
	public float rowHeight = 80f;

	/// <summary>
	/// One row per fixture. Each entry of matches is an ArrayList of the Match and the name of its
	/// competition. Mode 1 also shows the result of a match already played.
	/// </summary>
	public void createFixtures(ArrayList matches, int mode) {
		Country country = DataManager.instance.countryManager.getCountry(DataManager.instance.playerCareer.countryId);
		for (int i = 0; i < matches.Count; i++) {
			ArrayList entry = (ArrayList)matches[i];
			Match match = (Match)entry[0];
			GameObject row = (GameObject)Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
			row.name = "row" + (i + 1);
			row.transform.parent = transform;
			((RectTransform)row.transform).anchoredPosition = new Vector2(0, -i * rowHeight);

			row.transform.FindChild("competition").gameObject.GetComponent<Text>().text = (string)entry[1];
			row.transform.FindChild("home").gameObject.GetComponent<Text>().text = country.getTeam(match.homeTeamId).name;
			row.transform.FindChild("away").gameObject.GetComponent<Text>().text = country.getTeam(match.awayTeamId).name;
			string result = string.Empty;
			if (mode == 1 && match.matchPlayed) {
				result = getResult(match, country);
			}
			row.transform.FindChild("result").gameObject.GetComponent<Text>().text = result;
			row.SetActive(true);
		}
		RectTransform content = (RectTransform)transform;
		content.sizeDelta = new Vector2(content.sizeDelta.x, matches.Count * rowHeight);
	}

	/// <summary>
	/// Read as the result screen reads it: a side that batted first won by runs, a chasing side by
	/// the wickets it had in hand.
	/// </summary>
	string getResult(Match match, Country country) {
		if (match.isHomeWinner) {
			if (match.homeBatFirst) {
				return country.getTeam(match.homeTeamId).shortName + " won by " + (match.homeRunsScored - match.awayRunsScored) + " runs";
			}
			return country.getTeam(match.homeTeamId).shortName + " won by " + (10f - match.HomeRunsWicketsFallen) + " wickets";
		}
		if (!match.homeBatFirst) {
			return country.getTeam(match.awayTeamId).shortName + " won by " + (match.awayRunsScored - match.homeRunsScored) + " runs";
		}
		return country.getTeam(match.awayTeamId).shortName + " won by " + (10f - match.awayWicketsFallen) + " wickets";
	}
}
