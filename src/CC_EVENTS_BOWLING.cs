/*
 * Bowling event names, numbered 0 to 4 in declaration order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum CC_EVENTS_BOWLING {
	AI_HIT_TYPE,
	BALL_HITS_MARKER,
	BOWLING,
	BOWLING_BALL_SCORE,
	SWING
}
