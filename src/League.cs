using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class League {
	public string name;
	public int weekNumber;
	public int endWeek;
	public ArrayList standings;
	public void setStandings() {
		throw new System.NotImplementedException ();
	}
	public void updateWeek() {
		throw new System.NotImplementedException ();
	}
}
