using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's cards and kit. A new career has the starting cards and no kit.
/// </summary>
[System.Serializable]
public class Inventory {
	public Cards cards = new Cards();
	public ArrayList inventoryItems = new ArrayList();
}
