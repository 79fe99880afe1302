namespace Host
{
	/// <summary>Part of the Match scene: the practice-match tutorial UI.</summary>
	public static class MatchTutorial
	{
		public static void Build (Scene s)
		{
		}
	}
}
