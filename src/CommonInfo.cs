/*
 * Shares the field's transforms through a static Instance, which each construction overwrites, so
 * Instance is null until one exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The match field's shared places and players, for the minigames to read.
/// </summary>
public class CommonInfo : MonoBehaviour {

	private static CommonInfo instance;

	public Transform batPos;
	public Transform bowlPos;
	public Transform boundaryPos;
	/// <summary>
	/// FielderAI takes fieldCenter's height as the ground, and its flat distance to boundaryPos as
	/// the boundary radius.
	/// </summary>
	public Transform fieldCenter;
	public Transform innerCircle;
	public Transform midStump;
	public Transform noBall;
	public Transform strikeEndTarget;
	public Transform nonStrikeEndTarget;
	public Transform batsman;
	public Transform runner;
	public Transform bowler;
	public Transform wicketKeeper;
	public GameObject debugMarker;

	public enum ShotType { STRAIGHT, OFF, LEG }

	public CommonInfo() {
		instance = this;
	}

	public static CommonInfo Instance {
		get {
			return instance;
		}
	}
}
