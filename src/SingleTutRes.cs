/*
 * Holds one tutorial text, read through getText, and a completed flag that only SetComplete sets.
 */
using UnityEngine;

public class SingleTutRes {

	public bool completed;
	string infoText;

	public SingleTutRes(string text)
	{
		infoText = text;
		completed = false;
	}

	public void SetComplete()
	{
		completed = true;
	}

	public string getText()
	{
		return infoText;
	}
}
