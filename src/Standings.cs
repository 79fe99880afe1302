/*
 * Shows the table for the competition the player's calendar is in, either the league or the
 * player's tournament group, plus a scrolling list of the player's yearly fixtures. Start looks up
 * the player's country, fills the rows through setStandings and setTeamsData, then hides every row
 * so that standingsClicked or fixtureClicked decides what is visible. When
 * goingToStandingsFromHome is set, it shows fixtures with Back and both tab buttons. Otherwise it
 * shows standings with Continue, the Facebook panel and, in the final week, an animated
 * end-of-competition banner naming the winner. continuePressed, also reached by Escape after a
 * match, closes the week and routes to the man-of-the-match event, the achievement scene, or the
 * save and the year-end or home scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using CC;

public class Standings : MonoBehaviour {

	public GameObject leagueName;
	public GameObject backBtn;
	public GameObject continueBtn;
	public GameObject standingsBtn;
	public GameObject fixtureBtn;
	public GameObject standingsHeader;
	public GameObject fixtureHeader;
	public GameObject fixtureList;
	public GameObject endOf;
	public GameObject winnerNameText;
	public GameObject banner;
	public GameObject startOfBtn;
	public GameObject[] teamRows;
	public GameObject leagueEndResult;
	public GameObject bannerGlow;
	
	/// <summary>
	/// One-based table position of the player's team, set from the final league standings in
	/// setStandings and again while setTeamsData scans the rows.
	/// </summary>
	int playerTeamPosition;
	
	Country country;

	public RateUsPanel rateUsPanel;

	public GameObject FbPanel;
	public GameObject faceBookBtn;

	/// <summary>
	/// Number of teams in the shown table, set by setTeamsData; activateAllStandings re-enables
	/// only this many rows, so unused rows stay hidden.
	/// </summary>
	int standingsRowNum;
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		bannerGlow.SetActive(false);
		startOfBtn.SetActive(false);
		leagueEndResult.SetActive(false);

		FbPanel.SetActive(false);
		faceBookBtn.SetActive(false);

		// Resolved before setStandings because the winner name and every row's team data are read
		// from this country's teams.
		country = DataManager.instance.countryManager.getCountry(DataManager.instance.playerCareer.countryId);

		setStandings();

		// setStandings has just enabled and filled the rows; hiding them here leaves row
		// visibility to whichever tab is opened next.
		deactivateAllStandings();

		// Home branch: Continue is hidden, and the fixture list is built before fixtureClicked
		// shows it, with both tab buttons available to switch views.
		if(DataManager.instance.goingToStandingsFromHome){
			continueBtn.SetActive(false);
			setFixtures();
			fixtureClicked();
			standingsBtn.SetActive(true);
			fixtureBtn.SetActive(true);
		}else{
			// After-match branch: the rate-us check receives the Continue button, and Back and the
			// tabs are hidden, so the standings view is the only one and Continue is the way out.
			rateUsPanel.checkForDisplay(continueBtn);

			backBtn.SetActive(false);
			standingsBtn.SetActive(false);
			fixtureBtn.SetActive(false);
			
			standingsClicked();

			FbPanel.SetActive(true);
			faceBookBtn.SetActive(true);
			faceBookBtn.GetComponent<Animator>().SetTrigger("stay");
			PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.FX_WHIP);
		}
		
	}
	
	/// <summary>
	/// Picks the league or the tournament from the calendar flags, sets the title, and asks that
	/// competition to recompute its standings before the rows are filled. The end-of banner runs
	/// only when the competition's weekNumber equals its endWeek and the screen was not opened from
	/// home.
	/// </summary>
	void setStandings(){

		if(DataManager.instance.calender.leagueMatch){

			leagueName.GetComponent<Text>().text = DataManager.instance.calender.playerCurrentLeague.name;
			DataManager.instance.calender.playerCurrentLeague.setStandings();

			if(DataManager.instance.calender.playerCurrentLeague.weekNumber == DataManager.instance.calender.playerCurrentLeague.endWeek && !DataManager.instance.goingToStandingsFromHome){
				// IndexOf is zero-based, so the top team gives position 1; a team id missing from
				// the list gives -1 + 1 = 0.
				playerTeamPosition = DataManager.instance.calender.playerCurrentLeague.standings.IndexOf(DataManager.instance.playerCareer.nationalTeamId) + 1;
				// The league winner is the team id at the head of the freshly recomputed
				// standings.
				winnerNameText.GetComponent<Text>().text = country.getTeam((int)DataManager.instance.calender.playerCurrentLeague.standings[0]).name;
				endOf.GetComponent<Image>().sprite = Resources.Load<Sprite>("Common/leauge_bg");
				StartCoroutine(showEndOf());
			}

		}else if(DataManager.instance.calender.tournamentMatch){

			leagueName.GetComponent<Text>().text = DataManager.instance.calender.playerCurrentTournament.name;
			DataManager.instance.calender.playerCurrentTournament.setTheStanding();

			if(DataManager.instance.calender.playerCurrentTournament.weekNumber == DataManager.instance.calender.playerCurrentTournament.endWeek && !DataManager.instance.goingToStandingsFromHome){
				// The tournament winner comes from the first match of the last week in
				// tournamentFixture: the home or away side, depending on isHomeWinner.
				ArrayList currentWeek = (ArrayList) DataManager.instance.calender.playerCurrentTournament.tournamentFixture[DataManager.instance.calender.playerCurrentTournament.tournamentFixture.Count-1];
				Match lastMatch = (Match) currentWeek[0];
				if(lastMatch.isHomeWinner){
					winnerNameText.GetComponent<Text>().text = country.getTeam(lastMatch.homeTeamId).name;
				}else{
					winnerNameText.GetComponent<Text>().text = country.getTeam(lastMatch.awayTeamId).name;
				}
				endOf.GetComponent<Image>().sprite = Resources.Load<Sprite>("Common/tournament_bg");
				StartCoroutine(showEndOf());
			}
			
		}

		// Every row is enabled here, and setTeamsData then disables the rows past the table size
		// when the table has fewer than 7 teams.
		for(int i=0;i<teamRows.Length;i++){
			teamRows[i].SetActive(true);
		}
		setTeamsData();
	}

	/// <summary>
	/// Staged reveal: the panel gets "active", then "stay" after 0.1 s. The banner animates 0.1 s
	/// later, and the glow appears 0.5 s after that, about 0.7 s in all, in scaled time, which
	/// Start sets to 1.
	/// </summary>
	IEnumerator showEndOf(){
		endOf.GetComponent<Animator>().SetTrigger("active");
		yield return new WaitForSeconds(0.1f);
		endOf.GetComponent<Animator>().SetTrigger("stay");

		yield return new WaitForSeconds(0.1f);
		banner.GetComponent<Animator>().SetTrigger("active");
		yield return new WaitForSeconds(0.5f);
		bannerGlow.SetActive(true);
	}

	/// <summary>
	/// Dismisses the end-of panel through a coroutine, so the banner's exit animation plays before
	/// the panel is disabled.
	/// </summary>
	public void endOfContinueClicked(){
		StartCoroutine(moveEndOf());
	}

	/// <summary>
	/// The glow goes first, then the banner gets "deactive", and the whole panel is disabled 0.2 s
	/// later.
	/// </summary>
	IEnumerator moveEndOf(){
		bannerGlow.SetActive(false);
		banner.GetComponent<Animator>().SetTrigger("deactive");
		yield return new WaitForSeconds(0.2f);
		endOf.SetActive(false);
	}
	
	void deactivateAllStandings ()
	{
		for(int i=0;i<teamRows.Length;i++){
			teamRows[i].SetActive(false);
		}
	}

	/// <summary>
	/// Uses standingsRowNum rather than teamRows.Length, so only rows holding a team come back;
	/// setTeamsData must have run first.
	/// </summary>
	void activateAllStandings ()
	{
		for(int i=0;i<standingsRowNum;i++){
			teamRows[i].SetActive(true);
		}
	}

	/// <summary>
	/// Standings tab: swaps the headers, hides the fixture list, restores the competition title
	/// that fixtureClicked replaces with the team name, and re-shows the filled rows.
	/// </summary>
	public void standingsClicked(){

		fixtureHeader.SetActive(false);
		fixtureList.SetActive(false);
		standingsHeader.SetActive(true);

		if(DataManager.instance.calender.leagueMatch){
			leagueName.GetComponent<Text>().text = DataManager.instance.calender.playerCurrentLeague.name;
		}else if(DataManager.instance.calender.tournamentMatch){
			leagueName.GetComponent<Text>().text = DataManager.instance.calender.playerCurrentTournament.name;
		}

		activateAllStandings();

		CCAnalytics.Instance.logEvent(CC_EVENTS_FIXTURE.CC_EVENTS_FIXTURE_STANDINGS.ToString());
	}
	
	/// <summary>
	/// Fills one row per team id in the current table: position, short name in capitals, then
	/// played, won, lost, points and net run rate. These come from the league counters or from the
	/// tournament ones prefixed with t. In a tournament, only the group holding the player's team
	/// is shown. teamRows needs at least as many entries as the table has teams.
	/// </summary>
	void setTeamsData(){

		ArrayList standings = null;

		if(DataManager.instance.calender.leagueMatch){
			standings = DataManager.instance.calender.playerCurrentLeague.standings;
		}else if(DataManager.instance.calender.tournamentMatch){
			if(DataManager.instance.calender.playerCurrentTournament.playerTeamInGroup1){
				standings = DataManager.instance.calender.playerCurrentTournament.g1Standings;
			}else{
				standings = DataManager.instance.calender.playerCurrentTournament.g2Standings;
			}
		}
		standingsRowNum = standings.Count;
		for(int i=0;i<standings.Count;i++){
			
			int teamId = (int)standings[i];
			int rowNumber = i+1;
			
			// Each row needs a child named texts whose children pos, team, played, win, lose,
			// points and nrr carry Text components, found by these names.
			teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("pos").gameObject.GetComponent<Text>().text = rowNumber+"";
			teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("team").gameObject.GetComponent<Text>().text = country.getTeam(teamId).shortName.ToUpper();

			if(DataManager.instance.calender.leagueMatch){
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("played").gameObject.GetComponent<Text>().text = country.getTeam(teamId).matches.ToString();
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("win").gameObject.GetComponent<Text>().text = country.getTeam(teamId).win.ToString();
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("lose").gameObject.GetComponent<Text>().text = country.getTeam(teamId).lose.ToString();
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("points").gameObject.GetComponent<Text>().text = country.getTeam(teamId).points.ToString();
				// Net run rate is shown with one decimal place, so 1.46 becomes "1.5" and -0.72
				// becomes "-0.7".
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("nrr").gameObject.GetComponent<Text>().text = string.Format("{0:0.0}", country.getTeam(teamId).netRunRate);
			}else if(DataManager.instance.calender.tournamentMatch){
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("played").gameObject.GetComponent<Text>().text = country.getTeam(teamId).tMatches.ToString();
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("win").gameObject.GetComponent<Text>().text = country.getTeam(teamId).tWin.ToString();
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("lose").gameObject.GetComponent<Text>().text = country.getTeam(teamId).tLose.ToString();
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("points").gameObject.GetComponent<Text>().text = country.getTeam(teamId).tPoints.ToString();
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("nrr").gameObject.GetComponent<Text>().text = string.Format("{0:0.0}", country.getTeam(teamId).tNetRunRate);
			}

			// The player's national team is tinted light yellow across all seven cells and its
			// position is recorded; other rows keep the colours they already have.
			Color yellow = new Color(0.94f, 0.95f, 0.42f, 1);
			if(DataManager.instance.playerCareer.nationalTeamId.Equals(teamId)){
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("pos").gameObject.GetComponent<Text>().color = yellow;
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("team").gameObject.GetComponent<Text>().color = yellow;
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("played").gameObject.GetComponent<Text>().color = yellow;
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("win").gameObject.GetComponent<Text>().color = yellow;
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("lose").gameObject.GetComponent<Text>().color = yellow;
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("points").gameObject.GetComponent<Text>().color = yellow;
				teamRows[i].transform.FindChild("texts").gameObject.transform.FindChild("nrr").gameObject.GetComponent<Text>().color = yellow;
				playerTeamPosition = i+1;
			}
		}

		// With a table of 4 teams, for example, rows from index 4 onward are disabled; at 7 or
		// more teams nothing is hidden here.
		if(standings.Count<7){
			for(int i=standings.Count;i<teamRows.Length;i++){
				teamRows[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// First lets the active competition advance its own week, then routes on whether the player
	/// had a match and how it went.
	/// </summary>
	public void continuePressed(){

		if(DataManager.instance.calender.tournamentMatch){
			DataManager.instance.calender.playerCurrentTournament.updateWeek();
		}else if(DataManager.instance.calender.leagueMatch){
			DataManager.instance.calender.playerCurrentLeague.updateWeek();
		}

		if(DataManager.instance.matchManger.playerMatch != null){
			// When the player was man of the match, only the event is shown from here; the
			// calendar advance, the saves and the scene change below do not run on this path.
			if(DataManager.instance.matchManger.playerMatch.playerManofTheMatch) {
				DataManager.instance.eventManager.showMOMEvent();
			} else {
				DataManager.instance.selectedAch = 2;	//Cummlative MOM Award
				// Any slot in newUnlockedAchievements equal to 1 counts as newly unlocked, and
				// also raises the shared achUnlocked flag.
				Achievement momAchievement = (Achievement)DataManager.instance.achievements.listOfAchievementTypes[DataManager.instance.selectedAch];
				momAchievement.checkForAchievementsUnlocked();

				bool isAchieved = false;
				if(momAchievement.newUnlockedAchievements != null){
					for(int i=0; i < momAchievement.newUnlockedAchievements.Length; i++) {
						if(momAchievement.newUnlockedAchievements[i] == 1) {
							isAchieved = true;
							DataManager.instance.achUnlocked = true;
						}
					}
				}
				
				// A new unlock sends the player to the achievement scene, skipping the advance and
				// saves that follow.
				if(isAchieved) {
					Application.LoadLevel("Achievement");
				} else {
					DataManager.instance.achievements.checkForPageUnlock();

					// The calendar moves on (weekly matches, week increase, match type) before
					// anything is saved, so the saved state is the next week. yearChanged is read
					// afterwards to choose the year-end statistics scene over Home.
					DataManager.instance.calender.setPlayersWeeklyMatches();
					DataManager.instance.calender.increaseWeek();
					DataManager.instance.calender.setPlayerMatchType();
					
					DataManager.instance.setCarryOvers();
					DataManager.instance.SavePlayerSeasonStats();
					DataManager.instance.SavePlayerCareerStats();
					DataManager.instance.SavePlayerHistoryStats();
					DataManager.instance.SaveCalender();
					DataManager.instance.SaveCountryManager();
					DataManager.instance.SaveInventory();
					DataManager.instance.SaveAchievements();
					
					if(DataManager.instance.calender.yearChanged){
						Application.LoadLevel("YearEndStatistic");
					}else{
						Application.LoadLevel("Home");
					}
				}
			}
		}else{
			// No player match this week: the same advance, save and scene choice as above, without
			// the achievement check.
			DataManager.instance.achievements.checkForPageUnlock();

			DataManager.instance.calender.setPlayersWeeklyMatches();
			DataManager.instance.calender.increaseWeek();
			DataManager.instance.calender.setPlayerMatchType();
			
			DataManager.instance.setCarryOvers();
			DataManager.instance.SavePlayerSeasonStats();
			DataManager.instance.SavePlayerCareerStats();
			DataManager.instance.SavePlayerHistoryStats();
			DataManager.instance.SaveCalender();
			DataManager.instance.SaveCountryManager();
			DataManager.instance.SaveInventory();
			DataManager.instance.SaveAchievements();
			
			if(DataManager.instance.calender.yearChanged){
				Application.LoadLevel("YearEndStatistic");
			}else{
				Application.LoadLevel("Home");
			}
		}
		
	}
	
	/// <summary>
	/// Builds the fixture list from the calendar's yearly matches for the player; Start calls it
	/// only on the home branch.
	/// </summary>
	void setFixtures(){
		ArrayList playerYearlyMatchesWithType = DataManager.instance.calender.getPlayersYearlyMatches();
		fixtureList.GetComponentInChildren<ScrollableList>().createFixtures(playerYearlyMatchesWithType, 1);

	}
	
	public void fixtureClicked(){


		fixtureHeader.SetActive(true);
		fixtureList.SetActive(true);
		standingsHeader.SetActive(false);
		
		leagueName.GetComponent<Text>().text = country.getTeam(DataManager.instance.playerCareer.nationalTeamId).name;

		
		// ScrollRect's normalized position 1 is the top and 0 the bottom, so the list opens at the
		// top before week 11 and at the bottom from week 11 on: week 4 shows the start, week 15
		// the end.
		if(DataManager.instance.calender.weekNumber<11){
			fixtureList.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
		}else{
			fixtureList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
		}

		// Table rows stay hidden while the fixture list is shown, and standingsClicked brings them
		// back.
		deactivateAllStandings();

		CCAnalytics.Instance.logEvent(CC_EVENTS_FIXTURE.CC_EVENTS_FIXTURE_FIXTURE.ToString());
	}

	/// <summary>
	/// Plays the Facebook panel animation; posting and inviting go through facebook_post and
	/// facebook_invite.
	/// </summary>
	public void facebookClicked(){
		FbPanel.GetComponent<Animator>().SetTrigger("Fb");
		CCAnalytics.Instance.logEvent(CC_EVENTS_FIXTURE.STANDINGS_BUTTON_FB.ToString());
	}
	
	public void facebook_post(){
        CCSdk.Instance.fb.PostInFB();
		CCAnalytics.Instance.logEvent(CC_EVENTS_FIXTURE.STANDINGS_BUTTON_FB_POST.ToString());
	}

	public void facebook_invite(){
        CCSdk.Instance.fb.AppRequestFB();
		CCAnalytics.Instance.logEvent(CC_EVENTS_FIXTURE.STANDINGS_BUTTON_FB_INVITE.ToString());
	}
	
	/// <summary>
	/// The back key mirrors the on-screen buttons: from home it returns to Home, and after a match
	/// it acts as Continue, including the week advance and saves.
	/// </summary>
	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(DataManager.instance.goingToStandingsFromHome){
				Application.LoadLevel("Home");
			}else{
				continuePressed();
			}
		}
	}
}
