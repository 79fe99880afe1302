using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Gift {
	public string name;
	public int reward;
	public bool coin;
	public bool sp;
	public bool card;
	public Cards.ActiveCards cardName;
}
