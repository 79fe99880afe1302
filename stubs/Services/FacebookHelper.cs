// Stand-in for Facebook sharing (a post and an app invite). It only logs each call through
// Debug.Log; nothing is posted and no account is used.
using UnityEngine;

public class FacebookHelper {

	public void PostInFB() {
		Debug.Log("Facebook: post");
	}

	public void AppRequestFB() {
		Debug.Log("Facebook: app request");
	}
}
