using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MatchSim : MonoBehaviour {

	private static MatchSim instance;

	public bool isTutorialOn;
	public bool isBattingGod;
	public bool noBall;
	public bool activeCardUse;
	public int strikeEndID;
	public UserPlayInfo userPlayInfo;
	public GameObject CanvasActiveCardMinigame;

	public MatchSim()
	{
		instance = this;
	}

	public static MatchSim Instance
	{
		get{
			return instance;
		}
	}

	private Cards.MatchCards matchCard;
	// Speed of the simulated balls, from AutoSimControl's mode.
	private float simSpeed = 1f;
	private static float[] simSpeeds = { 1f, 2f, 3f };

	void Awake()
	{
		// The practice match, played until its result screen sets PracticePlayed, is the tutorial.
		// Its batting starts in god mode, which TutorialV1.battingCompleteRoutine ends.
		isTutorialOn = !DataManager.instance.calender.PracticePlayed;
		isBattingGod = isTutorialOn;
	}

	//this function takes the match card the card screen holds now
	public void SetCard() {
		matchCard = page1Script.Instance.GetSelectedMatchCard ();
	}

	//this function applies the auto-sim mode to the speed of the simulated balls, or goes back to normal speed
	public void setSimSpeed(bool value) {
		if (value) {
			simSpeed = simSpeeds [AutoSimControl.Instance.mode];
		} else {
			simSpeed = 1f;
		}
		Debug.Log ("sim speed=" + simSpeed);
	}

	//this function uses up the chosen cards, puts them in effect for the match and closes the card screen
	public void onContinueCardSelection() {
		Cards.ActiveCards activeCard = Cards.ActiveCards.NONE;
		if (activeCardUse) {
			activeCard = page1Script.Instance.GetSelectedActiveCard ();
		}
		DataManager.instance.inventory.cards.useMatchCard (matchCard);
		DataManager.instance.inventory.cards.useActiveCard (activeCard);
		new CardEffect (matchCard, activeCard);
		page1Script.Instance.gameObject.SetActive (false);

		Routine routine = new Routine (this);
		routine.Flow = flowMatch (routine);
		routine.startRoutine ();
	}

	// The minigames, the canvas they share and the match UI.
	public RoutinePlacement routinePlacement;
	public RoutineHitMarker routineHitMarker;
	public RoutineFieldingThrow routineFieldingThrow;
	public RoutineFieldingLongCatch routineFieldingLongCatch;
	public GameObject canvasMinigame;
	public Text textNarrative;
	public GameObject coin;
	public Text[] textObjectives;

	float introTime = 2f;
	float tossTime = 1.5f;
	float announceTime = 1.5f;
	// A simulated delivery's time before its replay, at normal speed.
	float simBallTime = 0.5f;

	// Batting order positions, 0 to 10: a batsman opens, an all-rounder comes in at five and a bowler
	// at nine.
	static int[] battingPositions = { 0, 8, 4 };
	// The runs each role's batting objective asks for.
	static int[] objectiveRuns = { 30, 10, 20 };
	// Of the simulated wickets, the share in percent that are catches and run-outs; the rest are
	// bowled or leg before. Either chance falls to one of the ten fielders who are not bowling.
	static int catchShare = 55;
	static int runOutShare = 15;
	static int fielders = 10;

	Match match;
	Country country;
	int playerTeam;
	bool playerPlays;
	bool allTurns;
	int playerBatPosition;
	int playerRole;
	bool objectivesRecorded;
	// The best points of any other player of each side: a batsman's runs, or 20 for each wicket a
	// bowler takes. The player's own count the same way, with 10 for each chance he takes.
	Dictionary<int, int> bestOtherPoints = new Dictionary<int, int> ();

	/// <summary>
	/// The intro and the toss, both innings, then the result, which is stored in the player's match
	/// before the result screen loads.
	/// </summary>
	IEnumerator flowMatch(Routine r) {
		PlayerCareer career = DataManager.instance.playerCareer;
		match = DataManager.instance.matchManger.playerMatch;
		country = DataManager.instance.countryManager.getCountry (career.countryId);
		playerTeam = career.nationalTeamId;
		playerPlays = career.playingNextMatch;
		playerRole = career.playingRole;
		allTurns = matchCard == Cards.MatchCards.ALL_TURN_PLAY;
		// The practice match starts with the batting tutorial, so there the player opens.
		playerBatPosition = allTurns || isTutorialOn ? 0 : battingPositions [playerRole];

		userPlayInfo = new UserPlayInfo ();
		userPlayInfo.battingForm = formOfTheDay (career.battingForm);
		userPlayInfo.bowlingForm = formOfTheDay (career.bowlingForm);
		match.userPlayInfo = userPlayInfo;
		bestOtherPoints [match.homeTeamId] = 0;
		bestOtherPoints [match.awayTeamId] = 0;

		if (playerPlays) {
			MGObjectives.Instance.addObjective (MGObjectives.CCObjectTypes.Batting, new CCObjective ("Score " + objectiveRuns [playerRole] + " runs", objectiveRuns [playerRole], 0, 0, textObjectives [0]));
			MGObjectives.Instance.addObjective (MGObjectives.CCObjectTypes.Batting, new CCObjective ("Hit a six", 0, 0, 1, textObjectives [1]));
		}

		textNarrative.text = teamName (match.homeTeamId) + " v " + teamName (match.awayTeamId);
		AudioManagerTest.getInstance ().playIntroTeams ();
		yield return new WaitForSeconds (introTime);

		coin.SetActive (true);
		AudioManagerTest.getInstance ().playCoinToss ();
		yield return new WaitForSeconds (tossTime);
		if (isTutorialOn) {
			match.homeBatFirst = match.homeTeamId == playerTeam;
		} else {
			match.homeBatFirst = Random.Range (0, 100) < 50;
		}
		AudioManagerTest.getInstance ().playCoinToss2 ();
		coin.SetActive (false);
		int first = match.homeBatFirst ? match.homeTeamId : match.awayTeamId;
		int second = match.homeBatFirst ? match.awayTeamId : match.homeTeamId;
		textNarrative.text = teamName (first) + " bat first";
		AudioManagerTest.getInstance ().playIntroAnnounce ();
		yield return new WaitForSeconds (announceTime);

		yield return r.runFlow (flowInnings (r.SubRoutine, 0, first, second));
		yield return r.runFlow (flowInnings (r.SubRoutine, 1, second, first));

		setMatchResult (first, second);
		Time.timeScale = 1f;
		Application.LoadLevel ("MatchResult");
	}

	/// <summary>
	/// One innings, ball by ball, until its last ball, the tenth wicket or, in the chase, the target.
	/// Batsmen are batting order positions: the openers 0 and 1, then each new batsman takes the
	/// place of the one out. Strike changes on odd runs and at the end of each over.
	/// </summary>
	IEnumerator flowInnings(Routine r, int innings, int battingTeam, int bowlingTeam) {
		bool playerBats = playerPlays && battingTeam == playerTeam;
		bool playerFields = playerPlays && bowlingTeam == playerTeam;
		int target = innings == 0 ? 0 : (int)runsOf (bowlingTeam) + 1;
		int runs = 0, wickets = 0, balls = 0;
		int striker = 0, nonStriker = 1, nextBatsman = 2;
		int[] batsmanRuns = new int[11];
		int[] bowlerWickets = new int[5];
		// Runs the player has given away in the over he is bowling.
		int overRuns = 0;
		if (playerBats && playerBatPosition <= 1) {
			userPlayInfo.playerDidBat = true;
			userPlayInfo.playerBatNotOut = true;
		}

		CommonInfo.Instance.batsman.GetComponent<Batsman> ().setJersey (jerseyPath (battingTeam));
		CommonInfo.Instance.runner.GetComponent<Batsman> ().setJersey (jerseyPath (battingTeam));
		RoutineSingleBall.Instance.updateJersey (jerseyPath (bowlingTeam));
		textNarrative.text = innings == 0 ? teamName (battingTeam) + " batting" : teamName (battingTeam) + " need " + target + " to win";
		AudioManagerTest.getInstance ().playTransition (innings);
		AudioManagerTest.getInstance ().inningsStart ();
		yield return new WaitForSeconds (announceTime);

		while (balls < match.totalBallsToSim && wickets < 10 && (target == 0 || runs < target)) {
			int over = balls / 6;
			if (balls % 6 == 0) {
				overRuns = 0;
			}
			// With All Turn Play the player takes strike on every ball while he is in.
			if (playerBats && allTurns && nonStriker == playerBatPosition) {
				nonStriker = striker;
				striker = playerBatPosition;
			}
			strikeEndID = striker;
			bool playerBowls = playerFields && playerRole != 0 && (allTurns || (over % 2 == 0 && over / 2 < match.totalBallsToSim / 30));
			int autoSimScore = simulateBall (battingTeam, bowlingTeam);
			int batRuns;
			int extras = 0;
			string how;
			bool replay = false;

			if (playerBats && striker == playerBatPosition) {
				showMinigame (true);
				noBall = false;
				yield return r.runFlow (routinePlacement.Flow (r.SubRoutine, autoSimScore, canvasMinigame));
				batRuns = routinePlacement.runLastBall;
				// No dismissal counts while the tutorial keeps the batsman in, nor a miss under the
				// Not Out card.
				if (batRuns == -1 && (isBattingGod || (routinePlacement.missed && CardEffect.Instance.getActiveCardEffect (Cards.ActiveCards.NOTOUT_BATTING)))) {
					batRuns = 0;
				}
				userPlayInfo.playerBatBall++;
				if (batRuns > 0) {
					userPlayInfo.playerBatRun += batRuns;
				}
				if (batRuns == 4) {
					userPlayInfo.playerBat4++;
				} else if (batRuns == 6) {
					userPlayInfo.playerBat6++;
				}
				how = "batting minigame, simulated " + autoSimScore;
			} else if (playerBowls) {
				showMinigame (true);
				yield return r.runFlow (routineHitMarker.Flow (r.SubRoutine, autoSimScore, canvasMinigame));
				batRuns = routineHitMarker.runLastBall;
				// A no-ball's declaration has already added its one run, and gets no batsman out. A
				// wide is the one run its declaration gives, and the batsmen do not run it.
				if (routineHitMarker.noBall) {
					extras = 1;
					batRuns = Mathf.Max (0, batRuns - 1);
				} else if (routineHitMarker.wideBall) {
					extras = batRuns;
					batRuns = 0;
				}
				userPlayInfo.playerDidBowl = true;
				if (extras == 0) {
					userPlayInfo.playerBowlBall++;
				}
				if (batRuns == -1) {
					userPlayInfo.playerBowlWicket++;
				} else {
					userPlayInfo.playerBowlRun += batRuns + extras;
					overRuns += batRuns + extras;
				}
				how = "bowling minigame, simulated " + autoSimScore;
			} else if (playerFields && autoSimScore == -1 && Random.Range (0, 100) < catchShare + runOutShare && Random.Range (0, fielders) == 0) {
				// The chance falls to the player: a catch he drops is a dot ball, and a run-out he
				// misses leaves the run the batsmen were taking.
				if (Random.Range (0, catchShare + runOutShare) < catchShare) {
					showMinigame (false);
					yield return r.runFlow (routineFieldingLongCatch.Flow (r.SubRoutine, RoutineFieldingLongCatch.CatchingGameMode.FIELDER, canvasMinigame));
					userPlayInfo.playerFieldingCatchChances++;
					batRuns = routineFieldingLongCatch.caughtOut ? -1 : 0;
					if (batRuns == -1) {
						userPlayInfo.playerFieldingCatchTaken++;
					}
					how = "catch minigame";
				} else {
					showMinigame (false);
					yield return r.runFlow (routineFieldingThrow.Flow (r.SubRoutine, canvasMinigame));
					userPlayInfo.playerFieldingChances++;
					batRuns = routineFieldingThrow.totalWicket >= 1 ? -1 : 1;
					if (batRuns == -1) {
						userPlayInfo.playerFieldingRunOut++;
					}
					how = "run-out minigame";
				}
			} else {
				Time.timeScale = simSpeed;
				yield return new WaitForSeconds (simBallTime);
				AudioManagerTest.getInstance ().playBallWhip ();
				batRuns = autoSimScore;
				how = "simulated";
				replay = true;
				if (batRuns == -1) {
					bowlerWickets [over % bowlerWickets.Length]++;
				}
			}

			string result;
			if (batRuns == -1) {
				result = "W";
				wickets++;
				if (playerBats && striker == playerBatPosition) {
					userPlayInfo.playerBatNotOut = false;
					recordObjectives ();
				}
				if (wickets < 10) {
					striker = nextBatsman++;
					if (playerBats && striker == playerBatPosition) {
						userPlayInfo.playerDidBat = true;
						userPlayInfo.playerBatNotOut = true;
					}
				}
			} else {
				result = "" + (batRuns + extras) + (extras == 0 ? "" : routineHitMarker.noBall ? " no-ball" : " wide");
				runs += batRuns + extras;
				batsmanRuns [striker] += batRuns;
				if (batRuns % 2 == 1) {
					swap (ref striker, ref nonStriker);
				}
			}
			if (extras == 0) {
				balls++;
			}
			setScore (battingTeam, runs, wickets, balls);
			textNarrative.text = teamName (battingTeam) + " " + runs + "/" + wickets + " (" + balls / 6 + "." + balls % 6 + ")";
			if (target > 0) {
				textNarrative.text += " need " + (target - runs) + " off " + (match.totalBallsToSim - balls);
			}
			Debug.Log ("Ball " + over + "." + (balls - over * 6) + " " + teamName (battingTeam) + ": " + result + " (#" + strikeEndID + " facing, " + how + ") " + runs + "/" + wickets);

			if (extras == 0 && balls % 6 == 0) {
				if (playerBowls && overRuns == 0) {
					userPlayInfo.playerBowlM++;
				}
				swap (ref striker, ref nonStriker);
			}
			// A simulated ball is replayed once its result is in the score, and the replay shows the
			// run rates.
			if (replay) {
				yield return r.runFlow (RoutineWagon.Instance.flowWagon (r.SubRoutine, autoSimScore, false, false));
			} else {
				RunRatesDisplay.Instance.updateRunRates ();
			}
		}

		Time.timeScale = 1f;
		if (playerBats) {
			recordObjectives ();
		}
		for (int i = 0; i < batsmanRuns.Length; i++) {
			if (!(playerBats && i == playerBatPosition)) {
				bestOtherPoints [battingTeam] = Mathf.Max (bestOtherPoints [battingTeam], batsmanRuns [i]);
			}
		}
		for (int i = 0; i < bowlerWickets.Length; i++) {
			bestOtherPoints [bowlingTeam] = Mathf.Max (bestOtherPoints [bowlingTeam], bowlerWickets [i] * 20);
		}
		Debug.Log ("Innings " + (innings + 1) + ": " + teamName (battingTeam) + " " + runs + "/" + wickets + " in " + balls + " balls");
		AudioManagerTest.getInstance ().inningsEnd ();
	}

	/// <summary>
	/// The side batting second wins by passing the target, otherwise the side batting first.
	/// The player is man of the match when his side won and his points beat every teammate's. His
	/// forms move with his batting against 20 runs, and his bowling by 3 for each wicket against an
	/// economy of 8, at most 10 either way; the practice match changes nothing.
	/// </summary>
	void setMatchResult(int first, int second) {
		int winner = runsOf (second) > runsOf (first) ? second : first;
		int loser = winner == first ? second : first;
		match.isHomeWinner = winner == match.homeTeamId;

		int points = userPlayInfo.playerBatRun + userPlayInfo.playerBowlWicket * 20 + (userPlayInfo.playerFieldingCatchTaken + userPlayInfo.playerFieldingRunOut) * 10;
		userPlayInfo.isManOfTheMatch = playerPlays && winner == playerTeam && points > bestOtherPoints [playerTeam];
		match.playerManofTheMatch = userPlayInfo.isManOfTheMatch;

		match.formIncreasedBat = 0;
		match.formIncreasedBowl = 0;
		if (!isTutorialOn) {
			PlayerCareer career = DataManager.instance.playerCareer;
			if (userPlayInfo.playerDidBat) {
				float change = (userPlayInfo.playerBatRun - 20) / 4f;
				Utility.boundValueMinMax (ref change, -10f, 10f);
				float form = career.battingForm + change;
				Utility.boundValueMinMax (ref form, 0f, 100f);
				match.formIncreasedBat = form - career.battingForm;
				career.battingForm = form;
			}
			if (userPlayInfo.playerDidBowl) {
				float economy = userPlayInfo.playerBowlRun * 6f / Mathf.Max (1, userPlayInfo.playerBowlBall);
				float change = userPlayInfo.playerBowlWicket * 3f + 8f - economy;
				Utility.boundValueMinMax (ref change, -10f, 10f);
				float form = career.bowlingForm + change;
				Utility.boundValueMinMax (ref form, 0f, 100f);
				match.formIncreasedBowl = form - career.bowlingForm;
				career.bowlingForm = form;
			}
		}

		match.matchPlayed = true;
		match.setMatchResult ();
		// The net run rates move as they do for the week's other matches: by the winner's runs per
		// ball less the loser's.
		float rate = runsOf (winner) / ballsOf (winner) - runsOf (loser) / ballsOf (loser);
		if (DataManager.instance.calender.leagueMatch) {
			country.getTeam (winner).netRunRate += rate;
			country.getTeam (loser).netRunRate -= rate;
		} else if (DataManager.instance.calender.tournamentMatch) {
			country.getTeam (winner).tNetRunRate += rate;
			country.getTeam (loser).tNetRunRate -= rate;
		}
	}

	/// <summary>
	/// A ball of the two sides as the simulation sees it: the batting side's rating against the
	/// bowling side's, with the player's form of the day lifting or lowering his own side. An edge
	/// of 30 makes a wicket 3% likely against 8% at -30, and shifts dot balls into boundaries.
	/// </summary>
	int simulateBall(int battingTeam, int bowlingTeam) {
		float edge = country.getTeam (battingTeam).rating - country.getTeam (bowlingTeam).rating;
		if (playerPlays && battingTeam == playerTeam) {
			edge += (userPlayInfo.battingForm - 50f) * 0.2f;
		} else if (playerPlays && bowlingTeam == playerTeam) {
			edge -= (userPlayInfo.bowlingForm - 50f) * 0.2f;
		}
		Utility.boundValueMinMax (ref edge, -30f, 30f);
		Dictionary<object, float> density = new Dictionary<object, float> ();
		density.Add (-1, Utility.range (-30f, 30f, 8f, 3f, edge));
		density.Add (0, 36f - edge * 0.3f);
		density.Add (1, 34f);
		density.Add (2, 10f);
		density.Add (3, 2f);
		density.Add (4, 10f + edge * 0.2f);
		density.Add (6, 4f + edge * 0.1f);
		return (int)Utility.chooseFromDensity (density);
	}

	// The match's form is the career form moved by up to 10 either way.
	float formOfTheDay(float careerForm) {
		float form = careerForm + Random.Range (-10f, 10f);
		Utility.boundValueMinMax (ref form, 0f, 100f);
		return form;
	}

	//this function shows the minigame canvas at normal speed, with the ball's own trail in place of the replay's; the active card's canvas only for batting and bowling
	void showMinigame(bool activeCard) {
		Time.timeScale = 1f;
		Ball.Instance.trailRender.gameObject.SetActive (true);
		Ball.Instance.trailRenderWagon.gameObject.SetActive (false);
		Ball.Instance.canvasWagon.SetActive (false);
		canvasMinigame.SetActive (true);
		MinigameUIManager.Instance.gameObject.SetActive (true);
		CanvasActiveCardMinigame.SetActive (activeCard && activeCardUse);
		AudioManagerTest.getInstance ().playMinigameStartSound ();
	}

	// The batting objectives are checked once per match, when the player is out or his side's innings ends.
	void recordObjectives() {
		if (!objectivesRecorded) {
			objectivesRecorded = true;
			MGObjectives.Instance.recordUserBatScore ();
		}
	}

	void setScore(int team, int runs, int wickets, int balls) {
		if (team == match.homeTeamId) {
			match.homeRunsScored = runs;
			match.HomeRunsWicketsFallen = wickets;
			match.homeOversPlayed = balls;
		} else {
			match.awayRunsScored = runs;
			match.awayWicketsFallen = wickets;
			match.awayOversPlayed = balls;
		}
	}

	float runsOf(int team) {
		return team == match.homeTeamId ? match.homeRunsScored : match.awayRunsScored;
	}

	float ballsOf(int team) {
		return Mathf.Max (1f, team == match.homeTeamId ? match.homeOversPlayed : match.awayOversPlayed);
	}

	string teamName(int team) {
		return country.getTeam (team).shortName;
	}

	string jerseyPath(int team) {
		return "Jerseys/" + country.getTeam (team).shortName;
	}

	static void swap(ref int a, ref int b) {
		int t = a;
		a = b;
		b = t;
	}
	[System.Serializable]
	public class UserPlayInfo {
		public float battingForm;
		public float bowlingForm;
		public bool isManOfTheMatch;
		public bool playerDidBat;
		public bool playerDidBowl;
		public bool playerBatNotOut;
		public int playerBatRun;
		public int playerBatBall;
		public int playerBat4;
		public int playerBat6;
		public int playerBowlBall;
		public int playerBowlRun;
		public int playerBowlWicket;
		public int playerBowlM;
		public int playerFieldingCatchChances;
		public int playerFieldingCatchTaken;
		public int playerFieldingChances;
		public int playerFieldingRunOut;
	}
}
