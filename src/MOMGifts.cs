using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MOMGifts {
	public static ArrayList getMOMGifts() {
		throw new System.NotImplementedException ();
	}
}
