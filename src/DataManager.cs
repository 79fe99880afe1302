using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Holds the career and saves it. It lives on an object kept across scene loads, so every scene
/// reads the same career through DataManager.instance. Each part is saved in its own file in
/// Application.persistentDataPath; the career itself is playerInfo.dat.
/// </summary>
public class DataManager : MonoBehaviour {
	public static DataManager instance;
	public Calender calender;
	public CountryManager countryManager;
	public MatchManager matchManger;
	public PlayerCareer playerCareer;
	public PlayerHistory playerHistory;
	public PlayerSeason playerSeason;
	public Inventory inventory;
	public AchievementManager achievements;
	public EventManager eventManager;
	public bool achUnlocked;
	public bool goingToStandingsFromHome;
	public bool startSceneTransitions;
	public bool QualityCurrentSceneStart;
	public int objectiveCompleteVal;
	public int selectedAch;

	/// <summary>
	/// The game starts with a new career, and the main menu plays its intro once.
	/// </summary>
	public DataManager() {
		instance = this;
		startSceneTransitions = true;
		resetDataManger();
	}

	/// <summary>
	/// Puts a new career in memory. The parts are made in this order because each later one reads
	/// the earlier ones through DataManager.instance: the calendar's competitions and its first
	/// match need the countries, the player and the match manager.
	/// </summary>
	public void resetDataManger() {
		countryManager = new CountryManager();
		matchManger = new MatchManager();
		playerCareer = new PlayerCareer();
		playerHistory = new PlayerHistory();
		playerSeason = new PlayerSeason();
		inventory = new Inventory();
		achievements = new AchievementManager();
		eventManager = new EventManager();
		calender = new Calender();
		achUnlocked = false;
		goingToStandingsFromHome = false;
		objectiveCompleteVal = 0;
		selectedAch = 0;
	}

	/// <summary>
	/// Runs after the calendar has moved on. In the first week of a new year the player's season
	/// figures and every team's league and tournament records start again; the teams' ratings carry
	/// over, and the tournament rating starts from the league rating.
	/// </summary>
	public void setCarryOvers() {
		if (calender.yearChanged) {
			playerSeason = new PlayerSeason();
			foreach (Country country in countryManager.countries) {
				for (int teamId = 0; country.getTeam(teamId) != null; teamId++) {
					Team team = country.getTeam(teamId);
					team.matches = 0;
					team.win = 0;
					team.lose = 0;
					team.points = 0;
					team.netRunRate = 0;
					team.tMatches = 0;
					team.tWin = 0;
					team.tLose = 0;
					team.tPoints = 0;
					team.tNetRunRate = 0;
					team.tRating = team.rating;
				}
			}
		}
	}

	void save(string fileName, object data) {
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/" + fileName);
		bf.Serialize(file, data);
		file.Close();
	}

	// null when the part was never saved, so the part in memory is kept.
	object load(string fileName) {
		string path = Application.persistentDataPath + "/" + fileName;
		if (!File.Exists(path)) {
			return null;
		}
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Open(path, FileMode.Open);
		object data = bf.Deserialize(file);
		file.Close();
		return data;
	}

	public void LoadAchievements() {
		achievements = (AchievementManager)load("achievements.dat") ?? achievements;
	}

	public void LoadCalender() {
		calender = (Calender)load("calender.dat") ?? calender;
	}

	public void LoadCountryManager() {
		countryManager = (CountryManager)load("countryManager.dat") ?? countryManager;
	}

	public void LoadInventory() {
		inventory = (Inventory)load("inventory.dat") ?? inventory;
	}

	public void LoadPlayerCareerStats() {
		playerCareer = (PlayerCareer)load("playerInfo.dat") ?? playerCareer;
	}

	public void LoadPlayerHistoryStats() {
		playerHistory = (PlayerHistory)load("playerHistory.dat") ?? playerHistory;
	}

	public void LoadPlayerSeasonStats() {
		playerSeason = (PlayerSeason)load("playerSeason.dat") ?? playerSeason;
	}

	public void SaveAchievements() {
		save("achievements.dat", achievements);
	}

	public void SaveCalender() {
		save("calender.dat", calender);
	}

	public void SaveCountryManager() {
		save("countryManager.dat", countryManager);
	}

	public void SaveInventory() {
		save("inventory.dat", inventory);
	}

	public void SavePlayerCareerStats() {
		save("playerInfo.dat", playerCareer);
	}

	public void SavePlayerHistoryStats() {
		save("playerHistory.dat", playerHistory);
	}

	public void SavePlayerSeasonStats() {
		save("playerSeason.dat", playerSeason);
	}
}
