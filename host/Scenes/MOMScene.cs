using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The man-of-the-match award: MOM sits on the Canvas and runs the whole screen by itself, the
	/// bonus first, then each gift, then the next scene.
	/// </summary>
	[Scene ("MOM")]
	public static class MOMScene
	{
		public static void Build (Scene s)
		{
			MOM screen = s.Add<MOM> (s.UI ("Canvas"));
			screen.fireworks = s.UI ("Canvas/fireworks");
			screen.par1 = s.UI ("Canvas/par1");
			screen.par2 = s.UI ("Canvas/par2");
			screen.par3 = s.UI ("Canvas/par3");

			screen.momImage = Clips (s, s.Image ("Canvas/momImage").gameObject, "active", "stay");
			s.Text ("Canvas/momImage/Text", "MAN OF THE MATCH");
			screen.reward = Clips (s, s.UI ("Canvas/reward"), "active", "deactive");
			s.Image ("Canvas/reward/Image").sprite = s.Sprite ("coin");
			s.Text ("Canvas/reward/Text");

			screen.gift = Clips (s, s.UI ("Canvas/gift"), "active", "stay", "deactive");
			screen.giftText = Clips (s, s.Text ("Canvas/gift/giftText").gameObject, "active", "stay", "deactive");
			screen.rewardGift = Clips (s, s.UI ("Canvas/gift/rewardGift"), "active", "stay", "active1", "stay1", "deactive");
			s.Image ("Canvas/gift/rewardGift/Image");
			s.Text ("Canvas/gift/rewardGift/Text");
			screen.coinImage = s.Sprite ("coin");
			screen.spImage = s.Sprite ("skill_point");
		}

		// Each trigger starts a short clip of the same name, which then holds its last frame.
		static GameObject Clips (Scene s, GameObject go, params string[] triggers)
		{
			Animator a = s.Animator (go);
			a.AddClip ("Idle", 1, null, null, true);
			foreach (string t in triggers)
				a.AddClip (t, 0.3f, t);
			return go;
		}
	}
}
