using UnityEngine;

public class AnimFinishHandler : MonoBehaviour {
	public GameObject receiver;
	public string callbackFunc;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Called as an animation event. It forwards to callbackFunc on receiver and is skipped when
	/// receiver is null.
	/// </summary>
	public void animFinished()
	{
		if (receiver != null) {
			receiver.SendMessage (callbackFunc);
		}
	}
}
