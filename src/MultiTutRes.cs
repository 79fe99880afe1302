/*
 * Holds a set of tutorial texts and a completed flag that SetComplete sets.
 */
using UnityEngine;

public class MultiTutRes {

	public bool completed;
	string[] infoTexts;

	public MultiTutRes(string[] texts)
	{
		infoTexts = texts;
		completed = false;
	}

	public void SetComplete()
	{
		completed = true;
	}
}
