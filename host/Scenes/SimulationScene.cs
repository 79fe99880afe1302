using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The week's other matches: a panel per match down the screen. Match1, Match2 and a second Match2
	/// on the third panel each reveal one result on their panel's nowPlaying strip (dots, a filling slider, the winner's name, the cup
	/// going to the winning side and that side's glow); the panels below make room and come back;
	/// Match3's panel flashes at the end. OtherMatchesReveal on the Canvas starts them in turn.
	/// </summary>
	[Scene ("Simulation")]
	public static class SimulationScene
	{
		public static void Build (Scene s)
		{
			GameObject canvas = s.UI ("Canvas");
			OtherMatchesReveal reveal = s.Add<OtherMatchesReveal> (canvas);

			GameObject panel1 = s.UI ("Canvas/Match1");
			Match1 match1 = s.Add<Match1> (panel1);
			GameObject panel2 = Clips (s, s.UI ("Canvas/Match2"), "down", "up");
			Match2 match2 = s.Add<Match2> (panel2);
			GameObject panel3 = Clips (s, s.UI ("Canvas/Match3"), "down", "up");
			Match3 match3 = s.Add<Match3> (panel3);
			// The player's own match, last on the screen.
			GameObject panel4 = Clips (s, s.UI ("Canvas/Match4"), "down", "up", "pos2Down", "pos2", "pos1");

			match1.nowPlaying = NowPlaying (s, "Canvas/Match1");
			match1.cup = Cup (s, "Canvas/Match1");
			match1.homeGlow = Glow (s, "Canvas/Match1/homeGlow");
			match1.awayGlow = Glow (s, "Canvas/Match1/awayGlow");
			match1.match2 = panel2;
			match1.match3 = panel3;
			match1.match4 = panel4;

			match2.nowPlaying = NowPlaying (s, "Canvas/Match2");
			match2.cup = Cup (s, "Canvas/Match2");
			match2.homeGlow = Glow (s, "Canvas/Match2/homeGlow");
			match2.awayGlow = Glow (s, "Canvas/Match2/awayGlow");
			match2.match3 = panel3;

			Match2 thirdMatch = s.Add<Match2> (panel3);
			thirdMatch.nowPlaying = NowPlaying (s, "Canvas/Match3");
			thirdMatch.cup = Cup (s, "Canvas/Match3");
			thirdMatch.homeGlow = Glow (s, "Canvas/Match3/homeGlow");
			thirdMatch.awayGlow = Glow (s, "Canvas/Match3/awayGlow");
			thirdMatch.match3 = panel4;

			match3.flash = Clips (s, s.Image ("Canvas/Match3/flash").gameObject, "active", "deactive");
			match3.flash2 = Clips (s, s.Image ("Canvas/Match3/flash2").gameObject, "active", "deactive");

			reveal.match1 = match1;
			reveal.match2 = match2;
			reveal.thirdMatch = thirdMatch;
			reveal.match3 = match3;
		}

		// The strip moves to the middle of its panel for the reveal, then off to the right. The
		// scripts find its children by these names.
		static GameObject NowPlaying (Scene s, string panel)
		{
			GameObject nowPlaying = Clips (s, s.UI (panel + "/nowPlaying"), "middle", "right");
			s.Image (panel + "/nowPlaying/bg");
			s.Image (panel + "/nowPlaying/slider");
			Clips (s, s.Text (panel + "/nowPlaying/Text").gameObject, "active", "deactive");
			Clips (s, s.Text (panel + "/nowPlaying/Text2").gameObject, "active", "deactive");
			Clips (s, s.Text (panel + "/nowPlaying/txt", "Playing").gameObject, "active", "deactive");
			Clips (s, s.Text (panel + "/nowPlaying/winner").gameObject, "active");
			return nowPlaying;
		}

		static GameObject Cup (Scene s, string panel)
		{
			return Clips (s, s.Image (panel + "/cup").gameObject, "active", "go_home", "go_away");
		}

		static GameObject Glow (Scene s, string path)
		{
			GameObject glow = Clips (s, s.Image (path).gameObject, "active");
			// The glow pulses until the scene ends.
			glow.GetComponent<Animator> ().AddClip ("glow", 1, "glow", null, true);
			return glow;
		}

		// Each trigger starts a short clip of the same name, which then holds its last frame.
		static GameObject Clips (Scene s, GameObject go, params string[] triggers)
		{
			Animator a = s.Animator (go);
			a.AddClip ("Idle", 1, null, null, true);
			foreach (string t in triggers)
				a.AddClip (t, 0.4f, t);
			return go;
		}
	}
}
