/*
 * Catch event names, numbered 0 to 2 in declaration order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum CC_EVENTS_CATCH {
	CATCH,
	RESULT,
	TRAVEL_TIME
}
