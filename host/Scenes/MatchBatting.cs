namespace Host
{
	/// <summary>Part of the Match scene: the batting minigame's UI.</summary>
	public static class MatchBatting
	{
		public static void Build (Scene s)
		{
		}
	}
}
