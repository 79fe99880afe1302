using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Part of the Match scene: the pre-match card screen (page1Script on CanvasCards/MatchPreUIPanel), its
	/// six card panels in CardPanel, the card shop canvas and the auto-sim button. A card button's onClick
	/// is the handler of its card on the panel that holds it (e.g. MatchCardPanelBowler/GreenIncrease goes
	/// to MatchCardSelectButton4Action), and the None button's is the panel's None handler.
	/// </summary>
	public static class MatchCards
	{
		const string Root = "CanvasCards/MatchPreUIPanel";
		const string Panels = Root + "/CardPanel";

		public static void Build (Scene s)
		{
			GameObject screen = s.UI (Root);
			page1Script page = s.Add<page1Script> (screen);

			// The two card slots slide in and stop in "Normal State", which enables their buttons; a
			// slot's trigger moves it aside for the card panel. Child 2 is the "in use" mark.
			page.MatchCard = Slot (s, Root + "/MatchCard", "MatchCardTrigger");
			s.Text (Root + "/MatchCard/Name", "Match Card");
			s.Text (Root + "/MatchCard/Label", "MATCH CARD");
			s.Animator (s.Image (Root + "/MatchCard/InUse").gameObject).AddClip ("Glow", 1, null, null, true);
			page.ActiveCard = Slot (s, Root + "/ActiveCard", "ActiveCardTrigger");
			s.Text (Root + "/ActiveCard/Label", "ACTIVE CARD");
			s.Image (Root + "/ActiveCard/Picture");
			s.Image (Root + "/ActiveCard/Picture/CountBg");
			s.Text (Root + "/ActiveCard/Picture/CountBg/Count");
			s.Text (Root + "/ActiveCard/Picture/Name", "Active Card");
			s.Image (Root + "/ActiveCard/InUse");
			page.MatchCardButton = page.MatchCard;
			page.ActiveCardButton = page.ActiveCard;

			GameObject description = s.Image (Root + "/Description/DescriptionPanel", false).gameObject;
			s.Text (Root + "/Description/DescriptionPanel/Description");
			s.Text (Root + "/Description/DescriptionPanel/Header");

			page.CardPanel = s.UI (Panels);
			s.Animator (page.CardPanel).AddClip ("Hidden", 1, null, null, true);
			page.CardPanel.GetComponent<Animator> ().AddClip ("CardPanelIn", 0.3f, "CardPanelTrigger");
			s.Button (Root + "/ShopButton");
			s.Button (Root + "/ContinueButton");

			GameObject sim = s.Obj ("Matchsim");
			page.MatchCardPanelBatsman = MatchPanel (s, "MatchCardPanelBatsman", page, description, sim, "CvBoost", "PowerBoost", "BallSpeed", "AllTurnPlay");
			page.MatchCardPanelBowler = MatchPanel (s, "MatchCardPanelBowler", page, description, sim, "GreenIncrease", "RedDecrease", "CvBoostBowling", "AllTurnPlay");
			page.MatchCardPanel = MatchPanel (s, "MatchCardPanel", page, description, sim, "CvBoost", "PowerBoost", "BallSpeed", "GreenIncrease", "RedDecrease", "CvBoostBowling", "AllTurnPlay");
			page.ActiveCardPanelBatsman = ActivePanel (s, "ActiveCardPanelBatsman", page, description, sim, "NotOut", "GapFinder", "ContactBoost");
			page.ActiveCardPanelBowler = ActivePanel (s, "ActiveCardPanelBowler", page, description, sim, "PerfectAccuracy", "SwingBoost", "NoBoundaries");
			page.ActiveCardPanel = ActivePanel (s, "ActiveCardPanel", page, description, sim, "NotOut", "GapFinder", "ContactBoost", "PerfectAccuracy", "SwingBoost", "NoBoundaries");

			// The shop: the batting cards page and the bowling cards page, match cards then active cards.
			page.ShopCardCanvas = s.UI ("ShopCardCanvas", false);
			s.Add<ShopCardScript> (s.UI ("ShopCardCanvas/ShopCards"));
			ShopPage (s, "BattingCards", "CvBoost", "PowerBoost", "BallSpeed", "AllTurnPlay", "NotOut", "GapFinder", "ContactBoost");
			ShopPage (s, "BowlingCards", "GreenIncrease", "RedDecrease", "CvBoostBowling", "AllTurnPlay", "PerfectAccuracy", "SwingBoost", "NoBoundaries");

			Button auto = s.Button ("CanvasAutoSim/AutoSimButton");
			AutoSimControl control = s.Add<AutoSimControl> (auto.gameObject);
			control.spriteSim = new[] { s.Sprite ("AutoSim1x"), s.Sprite ("AutoSim2x"), s.Sprite ("AutoSim3x") };
			control.btn = auto;
			auto.GetComponent<Image> ().sprite = control.spriteSim [0];
		}

		static GameObject Slot (Scene s, string path, string trigger)
		{
			Button slot = s.Button (path);
			slot.enabled = false;
			Animator a = s.Animator (slot.gameObject);
			a.AddClip ("SlideIn", 0.5f, null, "Normal State");
			a.AddClip ("Normal State", 1, null, null, true);
			a.AddClip ("Aside", 0.3f, trigger);
			return slot.gameObject;
		}

		// A panel starts hidden, so its Awake reads the counts when page1Script opens it for the role.
		static GameObject MatchPanel (Scene s, string name, page1Script page, GameObject description, GameObject sim, params string[] cards)
		{
			MatchCadSelection m = s.Add<MatchCadSelection> (s.UI (Panels + "/" + name, false));
			m.MatchCard = page.MatchCard.GetComponent<Image> ();
			m.descriptionPanel = description;
			m.MatchPreUIPanel = page.gameObject;
			m.Matchsim = sim;
			m.ButtonSprite1 = s.Sprite ("CV_BOOST_BATTING");
			m.ButtonSprite2 = s.Sprite ("POWER_BOOST_BATTING");
			m.ButtonSprite3 = s.Sprite ("CONTACT_BALL_SPEED_BATTING");
			m.ButtonSprite4 = s.Sprite ("GREEN_INCREASE_BOWLING");
			m.ButtonSprite5 = s.Sprite ("RED_DECREASE_BOWLING");
			m.ButtonSprite6 = s.Sprite ("CV_BOOST_BOWLING");
			m.ButtonSprite7 = s.Sprite ("ALL_TURN_PLAY");
			m.ButtonSpriteNone = s.Sprite ("MatchCard");
			Cards (s, Panels + "/" + name, cards);
			return m.gameObject;
		}

		static GameObject ActivePanel (Scene s, string name, page1Script page, GameObject description, GameObject sim, params string[] cards)
		{
			ActiveCardSelection a = s.Add<ActiveCardSelection> (s.UI (Panels + "/" + name, false));
			a.activeCard = page.ActiveCard;
			a.descriptionPanel = description;
			a.MatchPreUIPanel = page.gameObject;
			a.Matchsim = sim;
			a.ButtonSprite1 = s.Sprite ("NOTOUT_BATTING");
			a.ButtonSprite2 = s.Sprite ("GAP_FINDER_BATTING");
			a.ButtonSprite3 = s.Sprite ("CONTACT_BOOST_BATTING");
			a.ButtonSprite4 = s.Sprite ("PERFECT_ACCURACY_METER_BOWLING");
			a.ButtonSprite5 = s.Sprite ("SWING_BOOST_BOWLING");
			a.ButtonSprite6 = s.Sprite ("NO_BOUNDARIES_BOWLING");
			a.ButtonSprite7 = s.Sprite ("ActiveCard");
			Cards (s, Panels + "/" + name, cards);
			return a.gameObject;
		}

		static void Cards (Scene s, string panel, string[] cards)
		{
			foreach (string card in cards) {
				s.Button (panel + "/" + card);
				s.Image (panel + "/" + card + "/CountBg");
				s.Text (panel + "/" + card + "/CountBg/Count");
			}
			s.Button (panel + "/None");
		}

		static void ShopPage (Scene s, string page, params string[] cards)
		{
			foreach (string card in cards) {
				s.Button ("ShopCardCanvas/ShopCards/" + page + "/" + card);
				s.Text ("ShopCardCanvas/ShopCards/" + page + "/" + card + "/Count");
			}
		}
	}
}
