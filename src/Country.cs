using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Country {
	public Team getTeam(int teamId) {
		throw new System.NotImplementedException ();
	}
	public string getTeamName(int teamId) {
		throw new System.NotImplementedException ();
	}
}
