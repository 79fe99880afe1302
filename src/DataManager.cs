using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DataManager {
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
	public void resetDataManger() {
		throw new System.NotImplementedException ();
	}
	public void setCarryOvers() {
		throw new System.NotImplementedException ();
	}
	public void LoadAchievements() {
		throw new System.NotImplementedException ();
	}
	public void LoadCalender() {
		throw new System.NotImplementedException ();
	}
	public void LoadCountryManager() {
		throw new System.NotImplementedException ();
	}
	public void LoadInventory() {
		throw new System.NotImplementedException ();
	}
	public void LoadPlayerCareerStats() {
		throw new System.NotImplementedException ();
	}
	public void LoadPlayerHistoryStats() {
		throw new System.NotImplementedException ();
	}
	public void LoadPlayerSeasonStats() {
		throw new System.NotImplementedException ();
	}
	public void SaveAchievements() {
		throw new System.NotImplementedException ();
	}
	public void SaveCalender() {
		throw new System.NotImplementedException ();
	}
	public void SaveCountryManager() {
		throw new System.NotImplementedException ();
	}
	public void SaveInventory() {
		throw new System.NotImplementedException ();
	}
	public void SavePlayerCareerStats() {
		throw new System.NotImplementedException ();
	}
	public void SavePlayerHistoryStats() {
		throw new System.NotImplementedException ();
	}
	public void SavePlayerSeasonStats() {
		throw new System.NotImplementedException ();
	}
}
