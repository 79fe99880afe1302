/*
 * Run-out event names, numbered 0 to 4 in declaration order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum CC_EVENTS_RUNOUT {
	BATSMAN_SAFE,
	MARKER_REVOLUTION,
	RUNOUT,
	RUN_OUT_ACCURACY,
	RUN_OUT_RESULT
}
