using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InventoryItem {
	public float condition;
}
