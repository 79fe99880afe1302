using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A piece of kit. Its condition starts at 100 and wears down with the matches it is used in.
/// </summary>
[System.Serializable]
public class InventoryItem {
	public float condition = 100f;
}
