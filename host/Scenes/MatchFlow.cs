namespace Host
{
	/// <summary>Part of the Match scene: MatchSim, the match sounds, the wagon replay, run rates and the scene pieces.</summary>
	public static class MatchFlow
	{
		public static void Build (Scene s)
		{
			s.Add<MatchSim> ("Matchsim");
		}
	}
}
