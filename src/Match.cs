/*
 * Holds one fixture between two teams of the first country and can fill in a random result for it.
 * autoSimMatch draws home's score and wickets, then draws away's score below home's. It then lets
 * the teams' rating gap decide whether to swap the two sides so that away wins. setMatchResult
 * books matches, wins, losses, points and rating into either the league or the tournament fields
 * of both teams, depending on calendar flags, and autoSimMatch moves net run rate the same way.
 * The class is marked Serializable, so its public fields can be serialized with whatever holds it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Match
{
	public int homeTeamId, awayTeamId;
	/// <summary>
	/// Per-innings count: 120 for T20, 300 otherwise; it bounds the overs drawn in autoSimMatch.
	/// </summary>
	public int totalBallsToSim = 120;
	public bool isHomeWinner;
	public bool matchPlayed;
	public bool homeBatFirst;
	public float homeRunsScored;
	public float homeOversPlayed, HomeRunsWicketsFallen;
	public float awayRunsScored;
	public float awayOversPlayed, awayWicketsFallen;
	public bool playerManofTheMatch;
	public int moneyBonus;

	public float formIncreasedBat, formIncreasedBowl;

	public MatchSim.UserPlayInfo userPlayInfo;

	public MatchType matchType = MatchType.T20;

	/// <summary>
	/// Set in the constructor to the first entry of countryManager.countries; both team ids are
	/// looked up in that country.
	/// </summary>
	private Country country;

	/// <summary>
	/// Rating moved per result: the winner gains 0.3 and the loser drops 0.3.
	/// </summary>
	float ratingDel = 0.3f;
	public enum MatchType
	{
		ODI,T20,TEST
	}

	/// <summary>
	/// DataManager.instance must already hold its country list, since the first country is read
	/// here.
	/// </summary>
	public Match(int homeTeamId,int awayTeamId,int typeMatch)
	{
		this.homeTeamId = homeTeamId;
		this.awayTeamId = awayTeamId;
		this.matchPlayed = false;
		if (typeMatch == 2) {
			this.matchType = MatchType.T20;
		} else if (typeMatch == 1) {
			this.matchType = MatchType.ODI;
		} else if (typeMatch == 0) {
			this.matchType = MatchType.TEST;
		}
		matchType = MatchType.T20;
		if (matchType == MatchType.T20) {
			totalBallsToSim = 120;
		} else {
			totalBallsToSim = 300;
		}

		country = (Country)DataManager.instance.countryManager.countries [0];
	}

	/// <summary>
	/// Home always starts as winner and as the side batting first; its score is 120–169 for T20 and
	/// 230–319 otherwise, as the int form of Random.Range excludes its top value.
	/// </summary>
	public void autoSimMatch()
	{
		userPlayInfo = new MatchSim.UserPlayInfo ();
		this.matchPlayed =true;

		this.isHomeWinner = true;
		this.homeBatFirst = true;

		if (this.matchType == MatchType.T20) {
			this.homeRunsScored = UnityEngine.Random.Range (120, 170);
		} else {
			this.homeRunsScored = UnityEngine.Random.Range (230, 320);
		}


		// A roll of 0–99 under 20 gives a 20% chance of being all out: overs drawn between 75% and
		// 100% of totalBallsToSim and 10 wickets. Otherwise the full count is used with 3–8
		// wickets.
		bool allOut = UnityEngine.Random.Range(0,100)<20?true:false;
		if(allOut)
		{
			this.homeOversPlayed = (int)UnityEngine.Random.Range(this.totalBallsToSim*0.75f,this.totalBallsToSim*1.0f);
			this.HomeRunsWicketsFallen = 10;
		}
		else
		{
			this.homeOversPlayed = totalBallsToSim;
			this.HomeRunsWicketsFallen = UnityEngine.Random.Range(3,9);
		}
		// Drawn below home's total: for home 160 the range is 119.25–159, truncated, e.g. to 140,
		// so home always leads before any swap.
		this.awayRunsScored =(int) UnityEngine.Random.Range((homeRunsScored-1)*0.75f,(homeRunsScored-1));
		allOut = UnityEngine.Random.Range(0,100)<20?true:false;
		if(allOut)
		{
			this.awayOversPlayed =(int) UnityEngine.Random.Range(this.totalBallsToSim*0.75f,this.totalBallsToSim*1);
			this.awayWicketsFallen = 10;
			
		}
		else
		{
			this.awayOversPlayed = totalBallsToSim;
			// A side that is not all out loses 6–8 wickets here, unlike home's 3–8.
			this.awayWicketsFallen = UnityEngine.Random.Range(6,9);
			
		}

		float ratingDiff = country.getTeam (this.homeTeamId).rating - country.getTeam (this.awayTeamId).rating;

		// A roll of 0–99 above randChance flips the result; with randChance 70, rolls 71–99 flip,
		// 29 chances in 100.
		float randChance =Utility.range (0, 50, 50, 100, ratingDiff);

		// The winner's per-ball run rate less the loser's, taken while home still holds the higher
		// score. For example, 160/120 − 140/120 ≈ 0.167.
		float runRateMargin = (this.homeRunsScored / this.homeOversPlayed) - (this.awayRunsScored / this.awayOversPlayed);

		// The flip swaps winner, batting order and each score pair together, so the winner still
		// holds the higher total.
		if(UnityEngine.Random.Range(0,100)>randChance)
		{
			this.isHomeWinner = !this.isHomeWinner;
			this.homeBatFirst = !this.homeBatFirst;
			this.swapValues (ref this.homeOversPlayed, ref this.awayOversPlayed);
			this.swapValues (ref this.homeRunsScored, ref this.awayRunsScored);
			this.swapValues (ref this.HomeRunsWicketsFallen, ref this.awayWicketsFallen);

		}
			
		// Table columns are booked first, using the final isHomeWinner.
		this.setMatchResult ();
		// Only league or tournament rates change; with neither flag set, none change.

		if (DataManager.instance.calender.leagueMatch) {
			// The winner gains runRateMargin and the loser loses the same amount, so the pair's
			// changes cancel out.
			if (this.isHomeWinner) {
				country.getTeam (this.homeTeamId).netRunRate += runRateMargin;
				country.getTeam (this.awayTeamId).netRunRate -= runRateMargin;
			} else {
				country.getTeam (this.homeTeamId).netRunRate -= runRateMargin;
				country.getTeam (this.awayTeamId).netRunRate += runRateMargin;
			}
		} else if (DataManager.instance.calender.tournamentMatch) {
			if (this.isHomeWinner) {
				country.getTeam (this.homeTeamId).tNetRunRate += runRateMargin;
				country.getTeam (this.awayTeamId).tNetRunRate -= runRateMargin;
			} else {
				country.getTeam (this.homeTeamId).tNetRunRate -= runRateMargin;
				country.getTeam (this.awayTeamId).tNetRunRate += runRateMargin;
			}
		}

		
	}

	void swapValues(ref float val1,ref float val2)
	{
		float temp = val1;
		val1 = val2;
		val2 = temp;
	}

	/// <summary>
	/// Books the result into league fields when leagueMatch is set, into t-prefixed tournament
	/// fields when only tournamentMatch is set, and nowhere when neither is. The winner gets a
	/// match, a win, 2 points and +ratingDel; the loser a match, a loss and −ratingDel with no
	/// points.
	/// </summary>
	public void setMatchResult()
	{
		if(isHomeWinner)
		{
			if (DataManager.instance.calender.leagueMatch) {
				country.getTeam (this.homeTeamId).matches++;
				country.getTeam (this.homeTeamId).win++;
				country.getTeam (this.homeTeamId).points += 2;
				country.getTeam (this.homeTeamId).rating += ratingDel;
				
				country.getTeam (this.awayTeamId).matches++;
				country.getTeam (this.awayTeamId).lose++;
				country.getTeam (this.awayTeamId).rating -= ratingDel;
			} else if (DataManager.instance.calender.tournamentMatch) {
				country.getTeam (this.homeTeamId).tMatches++;
				country.getTeam (this.homeTeamId).tWin++;
				country.getTeam (this.homeTeamId).tPoints += 2;
				country.getTeam (this.homeTeamId).tRating += ratingDel;
				
				country.getTeam (this.awayTeamId).tMatches++;
				country.getTeam (this.awayTeamId).tLose++;
				country.getTeam (this.awayTeamId).tRating -= ratingDel;

			}
		}
		else
		{
			if (DataManager.instance.calender.leagueMatch) {
				country.getTeam (this.homeTeamId).matches++;
				country.getTeam (this.homeTeamId).lose++;
			
				country.getTeam (this.homeTeamId).rating -= ratingDel;
				
				country.getTeam (this.awayTeamId).matches++;
				country.getTeam (this.awayTeamId).win++;
				country.getTeam (this.awayTeamId).points += 2;
				country.getTeam (this.awayTeamId).rating += ratingDel;
				} else if (DataManager.instance.calender.tournamentMatch) {
					country.getTeam (this.homeTeamId).tMatches++;
					country.getTeam (this.homeTeamId).tLose++;
					country.getTeam (this.homeTeamId).tRating -= ratingDel;
					
					country.getTeam (this.awayTeamId).tMatches++;
					country.getTeam (this.awayTeamId).tWin++;
					country.getTeam (this.awayTeamId).tPoints += 2;
					country.getTeam (this.awayTeamId).tRating += ratingDel;
				} 
		}


	}
}
