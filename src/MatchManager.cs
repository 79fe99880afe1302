/*
 * Holds the player's match and the other matches; both stay null until their setters store the
 * given references.
 */
using UnityEngine;

[System.Serializable]
public class MatchManager
{
	public Match playerMatch;
	public Match[] otherMatches;

	public MatchManager()
	{
		this.playerMatch = null;
		this.otherMatches = null;
	}

	public void setPlayerMatch(Match playerMatch)
	{
		this.playerMatch = playerMatch;

	}

	public void setOtherMatches(Match[] otherMatches)
	{
		this.otherMatches = otherMatches;
	}
}
