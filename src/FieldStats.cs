/*
 * Serializable fielding tallies: catches and run-outs, each beside its count of chances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FieldStats {
	public int catchChances;
	public int catches;
	public int runOutChances;
	public int runOuts;
}
