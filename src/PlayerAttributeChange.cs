/*
 * Shows the post-match summary for a simulated match and applies its results to the saved career.
 * Start runs once on scene load: it reads the current match from DataManager, fills the score,
 * margin, player report, form, earnings and energy panels, and starts one of two timed reveal
 * coroutines. The coroutine it picks depends on whether the user's player took part. Start also
 * adds the match to the career, history and season records when PracticePlayed is set, credits the
 * earnings and adjusts energy. checkAll then either closes the practice week and goes to Home, or
 * goes on to Standings.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

/// <summary>
/// Every UI reference is assigned in the Inspector. Panels are filled by finding children by name,
/// so renaming a child such as "BatVal" or "amount" makes the lookup return null and the setter
/// throws.
/// </summary>
public class PlayerAttributeChange : MonoBehaviour {

	public GameObject batting;
	public GameObject bowling;
	public GameObject money;
	public GameObject energy;
	public GameObject playerName;
	public GameObject result;
	public GameObject playerReport;
	public Text textMOM;
	public Text announce;
	public Text homeTeamOvers;
	public Text awayTeamOvers;
	public Text target;
	public Image homeLogo;
	public Image awayLogo;

	public Image homeResultBg;
	public Image awayResultBg;
	public Sprite homeWinSprite;
	public Sprite awayWinSprite;

	public Image announcementBg;
	public Sprite redBg;
	public Sprite purpleBg;
	/// <summary>
	/// Cached once in Start from the career's countryId; setMatchResult and setPlayerStats use it
	/// for team logos and team names, so it must be set before either runs.
	/// </summary>
	Country country;
	/// <summary>
	/// Copies of the career's batting and bowling form, filled by setPlayerForms and used only to
	/// fill its labels and sliders.
	/// </summary>
	float batVal;
	float bowlVal;

	/// <summary>
	/// Each animator below gets an "active" trigger from the reveal coroutines; their transitions
	/// define what each panel does.
	/// </summary>
	public Animator playerRoleAnimator;
	public Animator resultPanel;
	public Animator vsAnim;
	public Animator announceAnim;
	public Animator trophyAnim;

	public Animator playerReportAnim;
	public Animator playerNameAnim;
	public Animator earningAnim;

	/// <summary>
	/// Enabled near the end of both coroutines, at the moment the impact sound plays.
	/// </summary>
	public GameObject glow;
	/// <summary>
	/// Hidden in Start and shown only as the last step of either coroutine, so the user cannot
	/// leave before the reveal ends.
	/// </summary>
	public GameObject btnContinue;

	// Use this for initialization
	void Start () {
		// WaitForSeconds in the coroutines runs on scaled time, so a timeScale left at 0 by an
		// earlier scene would freeze the reveal; resetting it here keeps the timings below.
		Time.timeScale = 1f;
		// Every optional panel starts hidden, and only the setters that run turn their panel back
		// on. A non-user match therefore never shows player-specific panels.
		playerName.SetActive(false);
		playerReport.SetActive(false);
		money.SetActive(false);
		result.SetActive(false);
		homeLogo.enabled = false;
		awayLogo.enabled = false;
		btnContinue.SetActive(false);
		// Must come before setMatchResult and setPlayerStats, which read team data through it.
		country = DataManager.instance.countryManager.getCountry(DataManager.instance.playerCareer.countryId);

		// Starts the background track only when it is not already playing, so it carries on
		// without restarting when it is still playing on entry.
		if (!PlayListManager.getInstance ().matchSimBGMusic.isPlaying) {
			PlayListManager.getInstance ().matchSimBGMusic.volume = 1f;
			PlayListManager.getInstance ().playMusic (PlayListManager.MusicType.MATCH_SIM_BG);
		}

		// Match statistics are added to the records only when this flag is already set. checkAll
		// sets it on its first branch, so a run that leaves through that branch has not added
		// stats here.
		if(DataManager.instance.calender.PracticePlayed){
		setPlayerStats();

		}
		// The rest of the display needs a match; without one the panels stay hidden and no
		// coroutine starts, so the continue button never appears.
		if (DataManager.instance.matchManger.playerMatch != null) {				
			homeLogo.enabled = true;
			awayLogo.enabled = true;
			homeLogo.sprite = Resources.Load<Sprite>(country.getTeam(DataManager.instance.matchManger.playerMatch.homeTeamId).logoPath);
			awayLogo.sprite = Resources.Load<Sprite>(country.getTeam(DataManager.instance.matchManger.playerMatch.awayTeamId).logoPath);
			setMatchResult();
			// The player panels and the longer routine are used only when the user's player was in
			// this match; otherwise only the team result is animated.
			if (DataManager.instance.playerCareer.playingNextMatch) {
				setPlayername();
				setPlayerPeformace();
				setPlayerForms();
				setPlayerMoney();
				setPlayerEnergy();
				// The man-of-the-match label is driven by the match's own flag; setPlayerStats
				// counts awards from userPlayInfo.isManOfTheMatch.
				textMOM.gameObject.SetActive(DataManager.instance.matchManger.playerMatch.playerManofTheMatch);
				setPlayerRelationsValues();
				
				// Passes the playing role to the report animator before animaRoutine sends its
				// "active" trigger, so the animator knows the role before the report is revealed.
				playerReportAnim.SetInteger("playerRole",DataManager.instance.playerCareer.playingRole);
				
				StartCoroutine(animaRoutine());
			}else{
				StartCoroutine(animaRoutineNonUser());

			}

	} 
		// Recomputes the same earnings that setPlayerMoney just showed and credits them; the two
		// formulas must stay the same or the shown amount and the credited amount differ.
		if (DataManager.instance.playerCareer.playingNextMatch && DataManager.instance.matchManger.playerMatch != null) {
						// Base pay is the multiplier times the per-match fee. For example,
						// multiplier 2 and a fee of 100 give 200.
						int moneyEarned = DataManager.instance.playerCareer.getMoneyMultiplier () * DataManager.instance.playerCareer.nationalLeagueEarningPerMatch;
						// Skill tiers: above 39 and below 80 pays 1 per run-out, and 80 or more
						// pays 2. For example, throwSkill 85 with one run-out adds 2, and
						// throwSkill 39 adds nothing.
						if (DataManager.instance.playerCareer.throwSkill > 39f && DataManager.instance.playerCareer.throwSkill < 80f) {
								moneyEarned += DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingRunOut * 1;
						} else if (DataManager.instance.playerCareer.throwSkill > 79f) {
								moneyEarned += DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingRunOut * 2;
						}

						// The same tiers apply to catches with catchSkill. Continuing the example,
						// catchSkill 50 with two catches adds 2, so 204 is credited in total.
						if (DataManager.instance.playerCareer.catchSkill > 39f && DataManager.instance.playerCareer.catchSkill < 80f) {
								moneyEarned += DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingCatchTaken * 1;
						} else if (DataManager.instance.playerCareer.catchSkill > 79f) {
								moneyEarned += DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingCatchTaken * 2;
						}
						DataManager.instance.playerCareer.increaseMoney (moneyEarned);
				}
		// Energy changes by one of three paths. A player in the match loses energyReducePerGame
		// minus 30; a player not in the match, or a run with no match, gains 30.
		if (DataManager.instance.matchManger.playerMatch != null) {
			if (DataManager.instance.playerCareer.playingNextMatch) {
				// For example, energyReducePerGame 50 lowers energy by 20, the same amount
				// setPlayerEnergy shows as "-20".
				DataManager.instance.playerCareer.energy -= DataManager.instance.playerCareer.energyReducePerGame - 30f;
			} else {
				DataManager.instance.playerCareer.energy += 30f;
			}
		}else{
			DataManager.instance.playerCareer.energy += 30f;
		}
		        // Only the upper bound is enforced, so 90 + 30 is stored as 100.
		        if(DataManager.instance.playerCareer.energy>100f){
			DataManager.instance.playerCareer.energy=100f;
		}


		// Cleared on every load of this scene, whatever path was taken above.
		DataManager.instance.goingToStandingsFromHome = false;
		
		
	}

	/// <summary>
	/// Reveal for a match without the user's player: the result backgrounds and the vs badge, then
	/// the result panel, announcement and trophy. The glow and continue button follow about 1.8
	/// seconds after start.
	/// </summary>
	IEnumerator animaRoutineNonUser(){
		
		// Gives the scene a short moment before the first trigger fires.
		yield return new WaitForSeconds(0.5f);
		homeResultBg.GetComponent<Animator>().SetTrigger("active");
		awayResultBg.GetComponent<Animator>().SetTrigger("active");
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.FX_SIMULATE_WHOOSH);
		
		vsAnim.SetTrigger("active");
		yield return new WaitForSeconds(0.5f);
		resultPanel.SetTrigger("active");
		yield return new WaitForSeconds(0.25f);
		
		// Sound and trigger are split by 0.25 s so the notification sound starts before the
		// announcement appears.
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.NOTIFICATION_OPEN);
		yield return new WaitForSeconds(0.25f);
		announceAnim.SetTrigger("active");
		trophyAnim.SetTrigger("active");
		
		yield return new WaitForSeconds(0.3f);
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.FX_IMPACT);
		glow.SetActive(true);
		btnContinue.SetActive(true);
		
	}

	/// <summary>
	/// Same opening steps as animaRoutineNonUser. After that it reveals the player name, report and
	/// earnings in turn, and it shows the continue button about 3.2 seconds after start.
	/// </summary>
	IEnumerator animaRoutine(){
		yield return new WaitForSeconds(0.5f);
		
		homeResultBg.GetComponent<Animator>().SetTrigger("active");
		awayResultBg.GetComponent<Animator>().SetTrigger("active");
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.FX_SIMULATE_WHOOSH);
		
		vsAnim.SetTrigger("active");
		yield return new WaitForSeconds(0.5f);
		resultPanel.SetTrigger("active");
		yield return new WaitForSeconds(0.25f);
		
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.NOTIFICATION_OPEN);
		yield return new WaitForSeconds(0.25f);
		announceAnim.SetTrigger("active");
		
		trophyAnim.SetTrigger("active");
		
		yield return new WaitForSeconds(0.3f);
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.FX_IMPACT);
		glow.SetActive(true);
		
		// The 0.2 s, 0.2 s and 0.5 s gaps stagger name, report and earnings, so each panel's
		// animation starts after the one before it.
		yield return new WaitForSeconds(0.2f);
		playerNameAnim.SetTrigger("active");
		
		yield return new WaitForSeconds(0.2f);
		playerReportAnim.SetTrigger("active");
		
		yield return new WaitForSeconds(0.5f);
		earningAnim.SetTrigger("active");
		yield return new WaitForSeconds(0.5f);
		
		// The coin sound plays with the earnings reveal, and the continue button is enabled in the
		// same frame.
		PlayListManager.getInstance().playFX(PlayListManager.SoundFXType.INTRO_COIN_REVEAL);
		btnContinue.SetActive(true);
	}

	
	/// <summary>
	/// Adds this match's figures to three parallel records (career, history, season), always in the
	/// same way. Any change must be made to all three to keep them in step.
	/// </summary>
	void setPlayerStats ()
	{
		// Start already checks the flag that gates this call; this check adds the need for a match
		// in which the user's player took part.
		if (DataManager.instance.matchManger.playerMatch != null && DataManager.instance.playerCareer.playingNextMatch) {
			MatchSim.UserPlayInfo playInfo = DataManager.instance.matchManger.playerMatch.userPlayInfo;
			
			// Each record gains 1 only when userPlayInfo marks the player as man of the match.
			DataManager.instance.playerCareer.mom += playInfo.isManOfTheMatch ? 1 : 0;
			DataManager.instance.playerHistory.mom += playInfo.isManOfTheMatch ? 1 : 0;
			DataManager.instance.playerSeason.mom += playInfo.isManOfTheMatch ? 1 : 0;

			// The match count grows for every match played, even when the player did not bat, so
			// batting averages can be taken over matches and not only innings.
			DataManager.instance.playerCareer.playerBatStats.matches++;
			DataManager.instance.playerHistory.playerBatStats.matches++;
			DataManager.instance.playerSeason.playerBatStats.matches++;
			//Batting status
			if (playInfo.playerDidBat && DataManager.instance.playerCareer.playingRole != 1) {
				DataManager.instance.playerCareer.playerBatStats.balls += playInfo.playerBatBall;
				DataManager.instance.playerCareer.playerBatStats.runs += playInfo.playerBatRun;
				DataManager.instance.playerCareer.playerBatStats.innings++;
				DataManager.instance.playerCareer.playerBatStats.fours += playInfo.playerBat4;
				DataManager.instance.playerCareer.playerBatStats.sixes += playInfo.playerBat6;
				
				DataManager.instance.playerHistory.playerBatStats.balls += playInfo.playerBatBall;
				DataManager.instance.playerHistory.playerBatStats.runs += playInfo.playerBatRun;
				DataManager.instance.playerHistory.playerBatStats.innings++;
				DataManager.instance.playerHistory.playerBatStats.fours += playInfo.playerBat4;
				DataManager.instance.playerHistory.playerBatStats.sixes += playInfo.playerBat6;
				
				DataManager.instance.playerSeason.playerBatStats.balls += playInfo.playerBatBall;
				DataManager.instance.playerSeason.playerBatStats.runs += playInfo.playerBatRun;
				DataManager.instance.playerSeason.playerBatStats.innings++;
				DataManager.instance.playerSeason.playerBatStats.fours += playInfo.playerBat4;
				DataManager.instance.playerSeason.playerBatStats.sixes += playInfo.playerBat6;
				
				// A not-out adds to notOuts. It is also what puts the "*" on a new best score
				// below.
				if (playInfo.playerBatNotOut) {
					DataManager.instance.playerCareer.playerBatStats.notOuts++;
					DataManager.instance.playerHistory.playerBatStats.notOuts++;
					DataManager.instance.playerSeason.playerBatStats.notOuts++;
				}
				
				// Fifties and hundreds do not overlap: 99 counts as a fifty only, and 100 or more
				// counts as a hundred only.
				if (playInfo.playerBatRun >= 50 && playInfo.playerBatRun < 100) {
					DataManager.instance.playerCareer.playerBatStats.fifties++;
					DataManager.instance.playerHistory.playerBatStats.fifties++;
					DataManager.instance.playerSeason.playerBatStats.fifties++;
				}
				
				if (playInfo.playerBatRun >= 100) {
					DataManager.instance.playerCareer.playerBatStats.hundreds++;
					DataManager.instance.playerHistory.playerBatStats.hundreds++;
					DataManager.instance.playerSeason.playerBatStats.hundreds++;
				}
				
				// A new best needs strictly more runs, so equalling the best keeps the older
				// figure and opponent. For example, a best of 45 beaten by 60 not out becomes
				// "60*".
				if (DataManager.instance.playerCareer.playerBatStats.best < playInfo.playerBatRun) {
					DataManager.instance.playerCareer.playerBatStats.best = playInfo.playerBatRun;
					if (playInfo.playerBatNotOut) {
						DataManager.instance.playerCareer.playerBatStats.bestFigure = DataManager.instance.playerCareer.playerBatStats.best + "*";
					} else {
						DataManager.instance.playerCareer.playerBatStats.bestFigure = DataManager.instance.playerCareer.playerBatStats.best + string.Empty;
					}
					// The opponent is whichever side is not the player's national team. If the
					// home team is the player's side, the label names the away team.
					if (DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)) {
						DataManager.instance.playerCareer.playerBatStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.awayTeamId);
					} else {
						DataManager.instance.playerCareer.playerBatStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.homeTeamId);
					}
				}
				
				if (DataManager.instance.playerHistory.playerBatStats.best < playInfo.playerBatRun) {
					DataManager.instance.playerHistory.playerBatStats.best = playInfo.playerBatRun;
					if (playInfo.playerBatNotOut) {
						DataManager.instance.playerHistory.playerBatStats.bestFigure = DataManager.instance.playerHistory.playerBatStats.best + "*";
					} else {
						DataManager.instance.playerHistory.playerBatStats.bestFigure = DataManager.instance.playerHistory.playerBatStats.best + string.Empty;
					}
					if (DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)) {
						DataManager.instance.playerHistory.playerBatStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.awayTeamId);
					} else {
						DataManager.instance.playerHistory.playerBatStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.homeTeamId);
					}
				}
				
				if (DataManager.instance.playerSeason.playerBatStats.best < playInfo.playerBatRun) {
					DataManager.instance.playerSeason.playerBatStats.best = playInfo.playerBatRun;
					if (playInfo.playerBatNotOut) {
						DataManager.instance.playerSeason.playerBatStats.bestFigure = DataManager.instance.playerSeason.playerBatStats.best + "*";
					} else {
						DataManager.instance.playerSeason.playerBatStats.bestFigure = DataManager.instance.playerSeason.playerBatStats.best + string.Empty;
					}
					if (DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)) {
						DataManager.instance.playerSeason.playerBatStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.awayTeamId);
					} else {
						DataManager.instance.playerSeason.playerBatStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.homeTeamId);
					}
				}
				
				// Called after the raw totals are updated, so anything it derives from them
				// includes this match.
				DataManager.instance.playerCareer.calculateBatStats();
				DataManager.instance.playerHistory.calculateBatStats();
				DataManager.instance.playerSeason.calculateBatStats();
				
				
			}
			
			// Bowling match counts also grow every match, whatever the role, just as batting
			// counts do.
			DataManager.instance.playerCareer.playerBowlStats.matches++;
			DataManager.instance.playerHistory.playerBowlStats.matches++;
			DataManager.instance.playerSeason.playerBowlStats.matches++;
			
			//Bowl stats
			if (playInfo.playerDidBowl && DataManager.instance.playerCareer.playingRole != 0) {
				DataManager.instance.playerCareer.playerBowlStats.balls += playInfo.playerBowlBall;
				DataManager.instance.playerCareer.playerBowlStats.runs += playInfo.playerBowlRun;
				DataManager.instance.playerCareer.playerBowlStats.innings++;
				DataManager.instance.playerCareer.playerBowlStats.wickets += playInfo.playerBowlWicket;
				DataManager.instance.playerCareer.playerBowlStats.maidens += playInfo.playerBowlM;
				DataManager.instance.playerHistory.playerBowlStats.balls += playInfo.playerBowlBall;
				DataManager.instance.playerHistory.playerBowlStats.runs += playInfo.playerBowlRun;
				DataManager.instance.playerHistory.playerBowlStats.innings++;
				DataManager.instance.playerHistory.playerBowlStats.wickets += playInfo.playerBowlWicket;
				DataManager.instance.playerHistory.playerBowlStats.maidens += playInfo.playerBowlM;
				DataManager.instance.playerSeason.playerBowlStats.balls += playInfo.playerBowlBall;
				DataManager.instance.playerSeason.playerBowlStats.runs += playInfo.playerBowlRun;
				DataManager.instance.playerSeason.playerBowlStats.innings++;
				DataManager.instance.playerSeason.playerBowlStats.wickets += playInfo.playerBowlWicket;
				DataManager.instance.playerSeason.playerBowlStats.maidens += playInfo.playerBowlM;
				
				// One count for any haul of four or more wickets, so a five-wicket match adds 1
				// here too.
				if (playInfo.playerBowlWicket >= 4) {
					DataManager.instance.playerCareer.playerBowlStats.fourWickets++;
					DataManager.instance.playerHistory.playerBowlStats.fourWickets++;
					DataManager.instance.playerSeason.playerBowlStats.fourWickets++;
				}
				
				// A bowling best is ranked by wickets first, then by fewer runs. For example, 4/40
				// beats 3/10 outright, and 3/20 replaces 3/25 by lowering bestRun only.
				if (DataManager.instance.playerCareer.playerBowlStats.bestWicket < playInfo.playerBowlWicket) {
					DataManager.instance.playerCareer.playerBowlStats.bestWicket = playInfo.playerBowlWicket;
					DataManager.instance.playerCareer.playerBowlStats.bestRun = playInfo.playerBowlRun;
					if (DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)) {
						DataManager.instance.playerCareer.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.awayTeamId);
					} else {
						DataManager.instance.playerCareer.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.homeTeamId);
					}
				} else if (DataManager.instance.playerCareer.playerBowlStats.bestWicket == playInfo.playerBowlWicket && DataManager.instance.playerCareer.playerBowlStats.bestRun > playInfo.playerBowlRun) {
					DataManager.instance.playerCareer.playerBowlStats.bestRun = playInfo.playerBowlRun;
					if (DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)) {
						DataManager.instance.playerCareer.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.awayTeamId);
					} else {
						DataManager.instance.playerCareer.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.homeTeamId);
					}
				}
				
				if (DataManager.instance.playerHistory.playerBowlStats.bestWicket < playInfo.playerBowlWicket) {
					DataManager.instance.playerHistory.playerBowlStats.bestWicket = playInfo.playerBowlWicket;
					DataManager.instance.playerHistory.playerBowlStats.bestRun = playInfo.playerBowlRun;
					if (DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)) {
						DataManager.instance.playerHistory.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.awayTeamId);
					} else {
						DataManager.instance.playerHistory.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.homeTeamId);
					}
				} else if (DataManager.instance.playerHistory.playerBowlStats.bestWicket == playInfo.playerBowlWicket && DataManager.instance.playerHistory.playerBowlStats.bestRun > playInfo.playerBowlRun) {
					DataManager.instance.playerHistory.playerBowlStats.bestRun = playInfo.playerBowlRun;
					if (DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)) {
						DataManager.instance.playerHistory.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.awayTeamId);
					} else {
						DataManager.instance.playerHistory.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.homeTeamId);
					}
				}
				
				if (DataManager.instance.playerSeason.playerBowlStats.bestWicket < playInfo.playerBowlWicket) {
					DataManager.instance.playerSeason.playerBowlStats.bestWicket = playInfo.playerBowlWicket;
					DataManager.instance.playerSeason.playerBowlStats.bestRun = playInfo.playerBowlRun;
					if (DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)) {
						DataManager.instance.playerSeason.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.awayTeamId);
					} else {
						DataManager.instance.playerSeason.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.homeTeamId);
					}
				} else if (DataManager.instance.playerSeason.playerBowlStats.bestWicket == playInfo.playerBowlWicket && DataManager.instance.playerSeason.playerBowlStats.bestRun > playInfo.playerBowlRun) {
					DataManager.instance.playerSeason.playerBowlStats.bestRun = playInfo.playerBowlRun;
					if (DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)) {
						DataManager.instance.playerSeason.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.awayTeamId);
					} else {
						DataManager.instance.playerSeason.playerBowlStats.bestFigureTeam = "vs " + country.getTeamName(DataManager.instance.matchManger.playerMatch.homeTeamId);
					}
				}
				
				// Runs after the bowling totals are updated, for the same reason as the batting
				// call.
				DataManager.instance.playerCareer.calculateBowlStats();
				DataManager.instance.playerHistory.calculateBowlStats();
				DataManager.instance.playerSeason.calculateBowlStats();
				
				
			}
			
			//Field Stats
			DataManager.instance.playerCareer.playerFieldStats.catchChances += playInfo.playerFieldingCatchChances;
			DataManager.instance.playerCareer.playerFieldStats.catches += playInfo.playerFieldingCatchTaken;
			DataManager.instance.playerCareer.playerFieldStats.runOutChances += playInfo.playerFieldingChances;
			DataManager.instance.playerCareer.playerFieldStats.runOuts += playInfo.playerFieldingRunOut;
			
			DataManager.instance.playerHistory.playerFieldStats.catchChances += playInfo.playerFieldingCatchChances;
			DataManager.instance.playerHistory.playerFieldStats.catches += playInfo.playerFieldingCatchTaken;
			DataManager.instance.playerHistory.playerFieldStats.runOutChances += playInfo.playerFieldingChances;
			DataManager.instance.playerHistory.playerFieldStats.runOuts += playInfo.playerFieldingRunOut;
			
			DataManager.instance.playerSeason.playerFieldStats.catchChances += playInfo.playerFieldingCatchChances;
			DataManager.instance.playerSeason.playerFieldStats.catches += playInfo.playerFieldingCatchTaken;
			DataManager.instance.playerSeason.playerFieldStats.runOutChances += playInfo.playerFieldingChances;
			DataManager.instance.playerSeason.playerFieldStats.runOuts += playInfo.playerFieldingRunOut;
			
			
		}
	}

	/// <summary>
	/// Gathers this match's numbers and passes them to the career's relations update.
	/// </summary>
	void setPlayerRelationsValues(){
		float batRuns=DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBatRun;
		// Strike rate is runs per 100 balls. For example, 45 off 30 balls gives 150, and it stays
		// 0 when no balls were faced, which avoids dividing by zero.
		float batSr=0;
		if(DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBatBall!=0){
			batSr=(batRuns/DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBatBall)*100;
		}

		// Economy is runs per six balls. For example, 30 runs off 24 balls gives 7.5, and it stays
		// 0 when no balls were bowled.
		float bowlEconomy=0;
		if(DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBowlBall!=0){
			bowlEconomy=((DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBowlRun/(float)DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBowlBall)*6);
		}

		int bowlWicket=DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBowlWicket;
		int fieldingChances=0;
		// Catch chances and run-out chances are summed into one count.
		fieldingChances=DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingCatchChances+DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingChances;
		int takenChances=0;
		// Takes are summed only when there was at least one chance; with no chances both values
		// stay 0.
		if(fieldingChances>0){
			takenChances=DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingCatchTaken+DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingRunOut;
		}

		// The player counts as home when their national team is the home team.
		bool wasHome=false;
		if(DataManager.instance.matchManger.playerMatch.homeTeamId.Equals(DataManager.instance.playerCareer.nationalTeamId)){
			wasHome=true;
		}
		bool winner=false;
		// The player's side won when it was home and home won, or away and home lost. && binds
		// tighter than ||, so the grouping is as written.
		if(wasHome&&DataManager.instance.matchManger.playerMatch.isHomeWinner||(!wasHome&&!DataManager.instance.matchManger.playerMatch.isHomeWinner)){
			winner=true;
		}

		DataManager.instance.playerCareer.setRelationsValue(batRuns,batSr,bowlEconomy,bowlWicket,fieldingChances,takenChances,wasHome,winner);
	}
	
	/// <summary>
	/// Marks the match as played and fills the result panel: target, each side's score and overs,
	/// and the winner's background and margin text.
	/// </summary>
	void setMatchResult(){
		DataManager.instance.matchManger.playerMatch.matchPlayed = true;
		result.SetActive(true);
		if (DataManager.instance.matchManger.playerMatch.homeBatFirst) {
			// The target is the first-innings score plus one. For example, home batting first with
			// 180 shows 181.
			target.text = string.Empty + (DataManager.instance.matchManger.playerMatch.homeRunsScored + 1);
		} else {
			target.text = string.Empty + (DataManager.instance.matchManger.playerMatch.awayRunsScored + 1);

		}
		
		
		// The overs-played values are divided by 6, so they are handled as ball counts. For
		// example, 45 gives overs 7 and balls 3, shown as "OVR-7.3".
		int overs = (int)DataManager.instance.matchManger.playerMatch.homeOversPlayed / 6;
		int balls = 0;
		if (DataManager.instance.matchManger.playerMatch.homeOversPlayed % 6f != 0f) {
			balls = (int)DataManager.instance.matchManger.playerMatch.homeOversPlayed - 6 * overs;
		}
		// An all-out side shows runs only, such as "150"; otherwise runs and wickets are shown,
		// such as "150/7".
		if (DataManager.instance.matchManger.playerMatch.HomeRunsWicketsFallen != 10f) {
			result.transform.FindChild("homeTeamResult").gameObject.GetComponent<Text>().text = DataManager.instance.matchManger.playerMatch.homeRunsScored + "/" + DataManager.instance.matchManger.playerMatch.HomeRunsWicketsFallen;
		} else {
			result.transform.FindChild("homeTeamResult").gameObject.GetComponent<Text>().text = DataManager.instance.matchManger.playerMatch.homeRunsScored + string.Empty;
	
		}
		
		homeTeamOvers.text = "OVR-" + overs + "." + balls;
		
		overs = (int)DataManager.instance.matchManger.playerMatch.awayOversPlayed / 6;
		balls = 0;
		if (DataManager.instance.matchManger.playerMatch.awayOversPlayed % 6f != 0f) {
			balls = (int)DataManager.instance.matchManger.playerMatch.awayOversPlayed - 6 * overs;
		}
		if (DataManager.instance.matchManger.playerMatch.awayWicketsFallen != 10f) {
			result.transform.FindChild("awayTeamResult").gameObject.GetComponent<Text>().text = DataManager.instance.matchManger.playerMatch.awayRunsScored + "/" + DataManager.instance.matchManger.playerMatch.awayWicketsFallen;
		} else {
			result.transform.FindChild("awayTeamResult").gameObject.GetComponent<Text>().text = DataManager.instance.matchManger.playerMatch.awayRunsScored + string.Empty;
		}
		awayTeamOvers.text = "OVR-" + overs + "." + balls;
		
		// Only the winner's background sprite is replaced; the loser keeps whatever sprite its
		// Image already has.
		if (DataManager.instance.matchManger.playerMatch.isHomeWinner) {
			homeResultBg.sprite = homeWinSprite;
			
			// The red announcement background marks a win for the player's national team; purple
			// is used for any other winner.
			if(DataManager.instance.playerCareer.nationalTeamId==DataManager.instance.matchManger.playerMatch.homeTeamId){
				announcementBg.sprite = redBg;
			}else{
				announcementBg.sprite =purpleBg;
			}
			
			// A side that won batting first wins by runs. For example, 180 against 160 gives "won
			// by 20 runs".
			if (DataManager.instance.matchManger.playerMatch.homeBatFirst) {
				float runMargin = DataManager.instance.matchManger.playerMatch.homeRunsScored - DataManager.instance.matchManger.playerMatch.awayRunsScored;
				announce.text = country.getTeam(DataManager.instance.matchManger.playerMatch.homeTeamId).shortName + " won by " + runMargin + " runs";
			} else {
				// A side that won chasing wins by the wickets it had left. For example, home
				// chasing with 4 down gives "won by 6 wickets".
				float wicketMargin = 10f - DataManager.instance.matchManger.playerMatch.HomeRunsWicketsFallen;
				announce.text = country.getTeam(DataManager.instance.matchManger.playerMatch.homeTeamId).shortName + " won by " + wicketMargin + " wickets";
			}
			
		} else {
			awayResultBg.sprite = awayWinSprite;
			if(DataManager.instance.playerCareer.nationalTeamId==DataManager.instance.matchManger.playerMatch.awayTeamId){
				announcementBg.sprite = redBg;
			}else{
				announcementBg.sprite =purpleBg;
			}
			// Mirror of the home branch: here !homeBatFirst means the away side set the total.
			if (!DataManager.instance.matchManger.playerMatch.homeBatFirst) {
				float runMargin = DataManager.instance.matchManger.playerMatch.awayRunsScored - DataManager.instance.matchManger.playerMatch.homeRunsScored;
				announce.text = country.getTeam(DataManager.instance.matchManger.playerMatch.awayTeamId).shortName + " won by " + runMargin + " runs";
			} else {
				float wicketMargin = 10f - DataManager.instance.matchManger.playerMatch.awayWicketsFallen;
				announce.text = country.getTeam(DataManager.instance.matchManger.playerMatch.awayTeamId).shortName + " won by " + wicketMargin + " wickets";
			}
		}
	}
	
	/// <summary>
	/// Fills the three report lines: runs with balls faced, bowling figures and fielding takes
	/// against chances.
	/// </summary>
	void setPlayerPeformace(){
		playerReport.SetActive(true);
		// For example, 45 off 30 shows "45(30)", a not-out shows "45*(30)", and "DNBt" is shown
		// when the player did not bat.
		if (DataManager.instance.matchManger.playerMatch.userPlayInfo.playerDidBat) {
			if (DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBatNotOut) {
				playerReport.transform.FindChild("batHolder").gameObject.transform.FindChild("BatVal").gameObject.GetComponent<Text>().text 
					= DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBatRun + "*(" + DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBatBall + ")";
			} else {
				playerReport.transform.FindChild("batHolder").gameObject.transform.FindChild("BatVal").gameObject.GetComponent<Text>().text
					 = DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBatRun + "(" + DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBatBall + ")";
			}	
		} else {
			playerReport.transform.FindChild("batHolder").gameObject.transform.FindChild("BatVal").gameObject.GetComponent<Text>().text ="DNBt";
		}
		
		// Balls bowled become overs.balls. For example, 22 balls give 3.4, so 2 wickets for 30
		// shows "2/30(3.4)", and "DNBl" is shown when the player did not bowl.
		int overs = DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBowlBall / 6;
		int balls = 0;
		if (DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBowlBall % 6 != 0) {
			balls = DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBowlBall - 6 * overs;
		}
		if (DataManager.instance.matchManger.playerMatch.userPlayInfo.playerDidBowl) {
			playerReport.transform.FindChild("bowlHolder").gameObject.transform.FindChild("BowlVal").gameObject.GetComponent<Text>().text 
				= DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBowlWicket + "/" + DataManager.instance.matchManger.playerMatch.userPlayInfo.playerBowlRun + "(" + overs + "." + balls + ")";
		} else {
			playerReport.transform.FindChild("bowlHolder").gameObject.transform.FindChild("BowlVal").gameObject.GetComponent<Text>().text = "DNBl";
		}
		
		// Takes over chances, counting catches and run-outs together. For example, 1 run-out plus
		// 1 catch from 3 chances shows "2/3".
		playerReport.transform.FindChild("fieldHolder").gameObject.transform.FindChild("FieldVal").gameObject.GetComponent<Text>().text = (DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingRunOut + DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingCatchTaken) 
			+ "/" + (DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingChances + DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingCatchChances);
	}
	
	/// <summary>
	/// Shows the career's player name; the label stays hidden on a non-user match because this runs
	/// only for the user's player.
	/// </summary>
	void setPlayername(){
		playerName.SetActive(true);
		playerName.GetComponent<Text>().text =DataManager.instance.playerCareer.name;
	}
	
	/// <summary>
	/// Shows current batting and bowling form with this match's change next to each heading.
	/// </summary>
	void setPlayerForms(){
		batVal = DataManager.instance.playerCareer.battingForm;
		bowlVal = DataManager.instance.playerCareer.bowlingForm;
		Text formLabel = batting.transform.FindChild ("Text").gameObject.GetComponent<Text> ();
		// Appends " (n%)" to the label's existing text, so it relies on running once per scene
		// load; a second call would add a second suffix.
		formLabel.text = formLabel.text + " (" + string.Format("{0:0}%",Mathf.Round (DataManager.instance.matchManger.playerMatch.formIncreasedBat ))+ ")";
		formLabel = bowling.transform.FindChild ("Text").gameObject.GetComponent<Text> ();
		formLabel.text = formLabel.text + " (" + string.Format("{0:0}%",Mathf.Round (DataManager.instance.matchManger.playerMatch.formIncreasedBowl ))+ ")";
		
		batting.transform.FindChild ("txtValue").gameObject.GetComponent<Text> ().text = string.Format("{0:0}%",Mathf.Round(batVal ));
		// Form is divided by 100 for the slider. For example, form 65 shows "65%" and sets the
		// slider to 0.65.
		batting.transform.FindChild ("Slider").gameObject.GetComponent<Slider>().value = batVal / 100f;
		bowling.transform.FindChild ("txtValue").gameObject.GetComponent<Text> ().text =   string.Format("{0:0}%",Mathf.Round(bowlVal ));
		bowling.transform.FindChild ("Slider").gameObject.GetComponent<Slider>().value = bowlVal / 100f;
		
	}
	
	/// <summary>
	/// Shows the earnings that Start credits just after this runs, using the same
	/// base-plus-fielding formula; a user who did not play sees "+0".
	/// </summary>
	void setPlayerMoney(){
		money.SetActive(true);
		if (DataManager.instance.playerCareer.playingNextMatch) {
			int moneyEarned = DataManager.instance.playerCareer.getMoneyMultiplier() * DataManager.instance.playerCareer.nationalLeagueEarningPerMatch;
			//If the throw skill > 39 then add run out earning
			if (DataManager.instance.playerCareer.throwSkill > 39f && DataManager.instance.playerCareer.throwSkill < 80f) {
				moneyEarned += DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingRunOut * 1;
			} else if (DataManager.instance.playerCareer.throwSkill > 79f) {
				moneyEarned += DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingRunOut * 2;
			}
			
			//If catch skill is greater than 39,add catch fielded earning
			if (DataManager.instance.playerCareer.catchSkill > 39f && DataManager.instance.playerCareer.catchSkill < 80f) {
				moneyEarned += DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingCatchTaken * 1;
			} else if (DataManager.instance.playerCareer.catchSkill > 79f) {
				moneyEarned += DataManager.instance.matchManger.playerMatch.userPlayInfo.playerFieldingCatchTaken * 2;
			}
			money.transform.FindChild ("amount").gameObject.GetComponent<Text> ().text = "+" + moneyEarned;
		}else{
			money.transform.FindChild ("amount").gameObject.GetComponent<Text> ().text = "+" + 0;

		}
		   

	}
	
	/// <summary>
	/// Shows the energy that Start subtracts, energyReducePerGame minus 30, as "-n"; a user who did
	/// not play sees "+0".
	/// </summary>
	void setPlayerEnergy(){
		if (DataManager.instance.playerCareer.playingNextMatch) {
						energy.transform.FindChild ("lossAmount").gameObject.GetComponent<Text> ().text = "-" + (DataManager.instance.playerCareer.energyReducePerGame - 30f);
				} else {
						energy.transform.FindChild ("lossAmount").gameObject.GetComponent<Text> ().text = "+" + 0;
				}
		
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/// <summary>
	/// Called to leave the summary; its two branches depend on whether PracticePlayed was already
	/// set.
	/// </summary>
	public void checkAll(){
		// First branch: marks practice as played, then advances the calendar. The save calls come
		// after the calendar updates so the saved data includes the new week.
		if (!DataManager.instance.calender.PracticePlayed) {
			DataManager.instance.calender.PracticePlayed = true;
			// The history flag is set once and never cleared here.
			if(!DataManager.instance.playerHistory.practicePlayed){
				DataManager.instance.playerHistory.practicePlayed=true;
			}
			DataManager.instance.achievements.checkForPageUnlock();		
			DataManager.instance.calender.setPlayersWeeklyMatches ();
			DataManager.instance.calender.increaseWeek ();
			DataManager.instance.calender.setPlayerMatchType ();
			DataManager.instance.setCarryOvers ();
			DataManager.instance.SavePlayerSeasonStats ();
			DataManager.instance.SavePlayerCareerStats ();
			DataManager.instance.SavePlayerHistoryStats();
			DataManager.instance.SaveCalender();
			DataManager.instance.SaveCountryManager();
			DataManager.instance.SaveInventory();
			DataManager.instance.SaveAchievements();
				
			Application.LoadLevel ("Home");
		} else {

			// Second branch: the full-screen ad is skipped once removeAds is set, and Standings
			// loads either way.
			if(!DataManager.instance.playerHistory.removeAds){
				CCAd.Instance.showBigAd();
			}
			Application.LoadLevel ("Standings");
		}
		
	}

	/// <summary>
	/// Wears every inventory item by 10 condition after a match the user played, once the career
	/// has any batting or bowling innings.
	/// </summary>
	private void decreaseItemConditions()
	{
		if (DataManager.instance.matchManger.playerMatch != null && DataManager.instance.playerCareer.playingNextMatch) {
			if (DataManager.instance.playerCareer.playerBatStats.innings > 0 || DataManager.instance.playerCareer.playerBowlStats.innings > 0) {
				for (int i = 0; i < DataManager.instance.inventory.inventoryItems.Count; i++) {
					InventoryItem item = (InventoryItem)DataManager.instance.inventory.inventoryItems[i];	
					// An item below 10 is left as it is, so condition never goes negative here.
					// For example, 25 goes to 15, then 5, then stays at 5.
					if(item.condition >=10f)
						item.condition -= 10f;
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the button sound and switches the music to the common background track.
	/// </summary>
	public void playButtonSound(){
		PlayListManager.getInstance().playButtonFX(0);
		PlayListManager.getInstance().playMusic (PlayListManager.MusicType.COMMON_BG);
	}
}
