// Stand-in for the platform SDK that gives the game its Facebook helper. It holds only the
// FacebookHelper stand-in and keeps no keys or tokens.
using UnityEngine;

public class CCSdk {

	static CCSdk instance = new CCSdk();

	public static CCSdk Instance {
		get { return instance; }
	}

	public FacebookHelper fb = new FacebookHelper();
}
