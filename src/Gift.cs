using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One gift of a man-of-the-match award: coins, skill points or an active card. reward is the
/// amount shown, and cardName names the card of a card gift.
/// </summary>
public class Gift {
	public string name;
	public int reward;
	public bool coin;
	public bool sp;
	public bool card;
	public Cards.ActiveCards cardName;
}
