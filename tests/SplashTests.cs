/*
 * Writes a PlayerPrefs.txt with Quality=2, starts Splash, and checks that the quality level
 * applies after one frame and that Start loads between 0.4 s and 0.6 s.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SplashTests
	{
		[Fact]
		public void SplashAppliesTheSavedQualityAndLoadsStart ()
		{
			using (Harness h = new Harness ()) {
				File.WriteAllText (Path.Combine (h.folder, "PlayerPrefs.txt"), "Quality=2\n");
				h.game.Start ("Splash");
				h.game.Frames (1);
				Assert.Equal (2, QualitySettings.level);
				h.game.Wait (0.4f);
				Assert.Equal ("Splash", h.game.sceneName);
				h.game.Wait (0.2f);
				Assert.Equal ("Start", h.game.sceneName);
			}
		}
	}
}
