using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Inventory {
	public Cards cards;
	public ArrayList inventoryItems;
}
