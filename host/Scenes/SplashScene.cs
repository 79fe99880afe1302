using UnityEngine;

namespace Host
{
	/// <summary>The first scene: the Splash script applies the saved quality level and loads Start.</summary>
	[Scene ("Splash")]
	public static class SplashScene
	{
		public static void Build (Scene s)
		{
			s.Add<Splash> ("Splash");
			s.Image ("Canvas/Logo");
		}
	}
}
