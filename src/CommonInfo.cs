using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CommonInfo : MonoBehaviour {
	public static CommonInfo Instance { get { throw new System.NotImplementedException (); } }
	public Transform batPos;
	public Transform bowlPos;
	public Transform boundaryPos;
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
}
