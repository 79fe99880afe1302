namespace Host
{
	/// <summary>Part of the Match scene: the run-out and catch minigames' UI.</summary>
	public static class MatchFielding
	{
		public static void Build (Scene s)
		{
		}
	}
}
