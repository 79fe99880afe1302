namespace Host
{
	/// <summary>
	/// The match scene, built in parts: the field and its players, the match flow, the pre-match card
	/// screen, and the UI of each minigame and of the tutorial.
	/// </summary>
	[Scene ("Match")]
	public static class MatchScene
	{
		public static void Build (Scene s)
		{
			MatchField.Build (s);
			MatchFlow.Build (s);
			MatchCards.Build (s);
			MatchBatting.Build (s);
			MatchBowling.Build (s);
			MatchFielding.Build (s);
			MatchTutorial.Build (s);
		}
	}
}
