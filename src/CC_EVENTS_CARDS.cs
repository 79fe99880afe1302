/*
 * Card event names, numbered 0 to 2 in declaration order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum CC_EVENTS_CARDS {
	CARD_TAP_DRAWER,
	MATCHCARD_SELECTION_BUTTON,
	SHOP_BUTTON_PRE_MATCH_SHOP
}
