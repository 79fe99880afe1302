namespace Host
{
	/// <summary>Part of the Match scene: the bowling minigame's markers and UI.</summary>
	public static class MatchBowling
	{
		public static void Build (Scene s)
		{
		}
	}
}
