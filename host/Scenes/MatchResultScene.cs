/*
 * Builds the result screen's object tree under one canvas and wires each piece into the
 * PlayerAttributeChange component on it. Build fills the component's fields group by group: team
 * logos and win sprites, the score panel, the announcement with its two background sprites, the
 * player's name, role and report, two form bars, earnings, energy and the continue button. Clips
 * and Form are the helpers that build repeated shapes. Several labels and value texts are made
 * without being stored in any field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The result screen. PlayerAttributeChange sits on the Canvas, so its continue button is clicked
	/// there: "click Canvas checkAll". The panels come in through their "active" clips.
	/// </summary>
	[Scene ("MatchResult")]
	public static class MatchResultScene
	{
		public static void Build (Scene s)
		{
			GameObject canvas = s.UI ("Canvas");
			PlayerAttributeChange screen = s.Add<PlayerAttributeChange> (canvas);

			screen.homeLogo = s.Image ("Canvas/homeLogo");
			screen.awayLogo = s.Image ("Canvas/awayLogo");
			screen.vsAnim = Clips (s, s.Text ("Canvas/vs", "VS").gameObject, "active");
			screen.homeResultBg = s.Image ("Canvas/homeResultBg");
			// Clips' animator is dropped here; the background keeps only its Image in a field, yet
			// still gets its Idle and active clips.
			Clips (s, screen.homeResultBg.gameObject, "active");
			screen.awayResultBg = s.Image ("Canvas/awayResultBg");
			Clips (s, screen.awayResultBg.gameObject, "active");
			// Only loaded as sprites here; no image is given them in this method.
			screen.homeWinSprite = s.Sprite ("home_win");
			screen.awayWinSprite = s.Sprite ("away_win");

			screen.result = s.UI ("Canvas/result");
			screen.resultPanel = Clips (s, screen.result, "active");
			s.Text ("Canvas/result/homeTeamResult");
			s.Text ("Canvas/result/awayTeamResult");
			screen.homeTeamOvers = s.Text ("Canvas/result/homeTeamOvers");
			screen.awayTeamOvers = s.Text ("Canvas/result/awayTeamOvers");
			s.Text ("Canvas/result/targetLabel", "TARGET");
			screen.target = s.Text ("Canvas/result/target");

			screen.announcementBg = s.Image ("Canvas/announcementBg");
			screen.redBg = s.Sprite ("announce_red");
			screen.purpleBg = s.Sprite ("announce_purple");
			screen.announce = s.Text ("Canvas/announcementBg/announce");
			screen.announceAnim = Clips (s, screen.announcementBg.gameObject, "active");
			screen.trophyAnim = Clips (s, s.Image ("Canvas/announcementBg/trophy").gameObject, "active");
			// The glow starts inactive, unlike the trophy beside it.
			screen.glow = s.Image ("Canvas/announcementBg/glow", false).gameObject;

			screen.playerName = s.Text ("Canvas/playerName").gameObject;
			screen.playerNameAnim = Clips (s, screen.playerName, "active");
			screen.textMOM = s.Text ("Canvas/textMOM", "MAN OF THE MATCH", false);
			screen.playerRoleAnimator = Clips (s, s.Image ("Canvas/playerRole").gameObject, "active");

			screen.playerReport = s.UI ("Canvas/playerReport");
			screen.playerReportAnim = Clips (s, screen.playerReport, "active");
			s.Text ("Canvas/playerReport/batHolder/Text", "BAT");
			s.Text ("Canvas/playerReport/batHolder/BatVal");
			s.Text ("Canvas/playerReport/bowlHolder/Text", "BOWL");
			s.Text ("Canvas/playerReport/bowlHolder/BowlVal");
			s.Text ("Canvas/playerReport/fieldHolder/Text", "FIELD");
			s.Text ("Canvas/playerReport/fieldHolder/FieldVal");

			// Only each form's root object is kept; its value text and slider are reached through
			// it, if at all.
			screen.batting = Form (s, "Canvas/batting", "BATTING FORM");
			screen.bowling = Form (s, "Canvas/bowling", "BOWLING FORM");

			screen.money = s.UI ("Canvas/money");
			screen.earningAnim = Clips (s, screen.money, "active");
			s.Text ("Canvas/money/Text", "EARNINGS");
			s.Text ("Canvas/money/amount");
			screen.energy = s.UI ("Canvas/energy");
			s.Text ("Canvas/energy/Text", "ENERGY");
			s.Text ("Canvas/energy/lossAmount");

			screen.btnContinue = s.Button ("Canvas/btnContinue").gameObject;
			s.Text ("Canvas/btnContinue/Text", "CONTINUE");
		}

		/// <summary>
		/// Makes a root with a caption text, an empty txtValue text and a slider, and returns the
		/// root.
		/// </summary>
		static GameObject Form (Scene s, string path, string label)
		{
			GameObject form = s.UI (path);
			s.Text (path + "/Text", label);
			s.Text (path + "/txtValue");
			s.Add<Slider> (s.UI (path + "/Slider"));
			return form;
		}

		// Each trigger starts a short clip of the same name, which then holds its last frame.
		static Animator Clips (Scene s, GameObject go, params string[] triggers)
		{
			Animator a = s.Animator (go);
			// Idle loops and is the resting state. For example, Clips (go, "active") yields Idle
			// (1 s, looping) and active (0.3 s, started by the "active" trigger).
			a.AddClip ("Idle", 1, null, null, true);
			foreach (string t in triggers)
				a.AddClip (t, 0.3f, t);
			return a;
		}
	}
}
