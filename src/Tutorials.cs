using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorials : MonoBehaviour {
	public static Tutorials Instance { get { throw new System.NotImplementedException (); } }
	public IEnumerator showTutorial(TutorialResources.TutResType type) {
		throw new System.NotImplementedException ();
	}
	public IEnumerator showTutorialComplete(TutorialResources.TutResType type) {
		throw new System.NotImplementedException ();
	}
}
