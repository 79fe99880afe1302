namespace Host
{
	/// <summary>Part of the Match scene: the pre-match card screen.</summary>
	public static class MatchCards
	{
		public static void Build (Scene s)
		{
		}
	}
}
