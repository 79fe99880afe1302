using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Records kept across careers: the purchases, whether the practice match was ever played, and
/// all-time figures.
/// </summary>
[System.Serializable]
public class PlayerHistory : PlayerStats {
	public bool autosimPurchased;
	public bool practicePlayed;
	public bool removeAds;
	public int countBatting;
}
