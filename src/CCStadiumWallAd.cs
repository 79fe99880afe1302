using UnityEngine;

public class CCStadiumWallAd : MonoBehaviour {
	public GameObject wallForAd;
	public Texture[] texAds;
	// Use this for initialization
	void Start () {
		// One texture is chosen once, and every array entry is equally likely.
		wallForAd.renderer.material.SetTexture("_MainTex",texAds[Random.Range(0,texAds.Length)]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
