// Stand-in for the ads service that shows the full-screen ad between screens. It only logs each
// call through Debug.Log; no ad is shown and nothing is kept.
using UnityEngine;

public class CCAd {

	static CCAd instance = new CCAd();

	public static CCAd Instance {
		get { return instance; }
	}

	public void showBigAd() {
		Debug.Log("Ad: big ad");
	}
}
