namespace Host
{
	/// <summary>Part of the Match scene: the pitch, stumps, batsmen, bowlers, ball, fielders, boundary, cameras and the illustration rig.</summary>
	public static class MatchField
	{
		public static void Build (Scene s)
		{
		}
	}
}
