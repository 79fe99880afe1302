using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's figures for the current year.
/// </summary>
[System.Serializable]
public class PlayerSeason : PlayerStats {
}
