/*
 * Builds the Standings scene by attaching Standings to the Canvas and filling its fields with the
 * objects created here: a header, an eight-row table, a scrolling fixture list built from one
 * template row, labelled buttons, the Facebook and rate-us panels, and the animated end panel.
 * Label and Clips both return the GameObject they were given or made, so one call can be wrapped
 * in the other and its result stored in a single line.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Standings and fixtures. Standings sits on the Canvas, so its buttons are clicked there, e.g.
	/// "click Canvas continuePressed"; the rate-us panel's buttons on Canvas/rateUsPanel. The
	/// end-of-competition panel waits off screen until its "active" clip brings it in.
	/// </summary>
	[Scene ("Standings")]
	public static class StandingsScene
	{
		/// <summary>
		/// Each table row and the header use these names for their text children, and headers holds
		/// the header caption for the column at the same index.
		/// </summary>
		static readonly string[] columns = { "pos", "team", "played", "win", "lose", "points", "nrr" };
		static readonly string[] headers = { "POS", "TEAM", "P", "W", "L", "PTS", "NRR" };

		public static void Build (Scene s)
		{
			GameObject canvas = s.UI ("Canvas");
			Standings screen = s.Add<Standings> (canvas);
			screen.leagueName = s.Text ("Canvas/leagueName").gameObject;

			screen.standingsHeader = s.UI ("Canvas/standingsHeader");
			// The loop is bounded by columns.Length but also indexes headers, so both arrays must
			// keep the same length and order.
			for (int i = 0; i < columns.Length; i++)
				s.Text ("Canvas/standingsHeader/" + columns [i], headers [i]);
			screen.teamRows = new GameObject[8];
			for (int r = 0; r < screen.teamRows.Length; r++) {
				// Rows are named row1 to row8 because the name uses r + 1.
				string row = "Canvas/table/row" + (r + 1);
				screen.teamRows [r] = s.UI (row);
				s.Image (row + "/bg");
				foreach (string column in columns)
					s.Text (row + "/texts/" + column);
			}

			screen.fixtureHeader = s.UI ("Canvas/fixtureHeader");
			s.Text ("Canvas/fixtureHeader/Text", "FIXTURES");
			screen.fixtureList = s.UI ("Canvas/fixtureList");
			s.Add<ScrollRect> (screen.fixtureList);
			ScrollableList list = s.Add<ScrollableList> (s.UI ("Canvas/fixtureList/Content"));
			// The template row is created with false, unlike the table rows, and its five texts
			// below are built under its path.
			list.itemPrefab = s.UI ("Canvas/fixtureList/Content/row", false);
			s.Text ("Canvas/fixtureList/Content/row/competition");
			s.Text ("Canvas/fixtureList/Content/row/home");
			s.Text ("Canvas/fixtureList/Content/row/vs", "vs");
			s.Text ("Canvas/fixtureList/Content/row/away");
			s.Text ("Canvas/fixtureList/Content/row/result");
			list.rowHeight = 80;

			screen.backBtn = Label (s, "Canvas/backBtn", "BACK");
			screen.standingsBtn = Label (s, "Canvas/standingsBtn", "STANDINGS");
			screen.fixtureBtn = Label (s, "Canvas/fixtureBtn", "FIXTURES");
			screen.continueBtn = Label (s, "Canvas/continueBtn", "CONTINUE");
			screen.startOfBtn = Label (s, "Canvas/startOfBtn", "START");
			screen.leagueEndResult = s.Text ("Canvas/leagueEndResult").gameObject;

			// Clips wraps the Label result, so this button gets an Animator with an Idle clip and
			// a "stay" clip on top of its Button and Text.
			screen.faceBookBtn = Clips (s, Label (s, "Canvas/faceBookBtn", "f"), "stay");
			screen.FbPanel = Clips (s, s.UI ("Canvas/FbPanel"), "Fb");
			Label (s, "Canvas/FbPanel/PostBtn", "POST");
			Label (s, "Canvas/FbPanel/InviteBtn", "INVITE");

			GameObject rate = s.UI ("Canvas/rateUsPanel", false);
			screen.rateUsPanel = s.Add<RateUsPanel> (rate);
			s.Text ("Canvas/rateUsPanel/Text", "Enjoying your career? Rate us!");
			Label (s, "Canvas/rateUsPanel/RateBtn", "RATE");
			Label (s, "Canvas/rateUsPanel/LaterBtn", "LATER");

			screen.endOf = Clips (s, s.Image ("Canvas/endOf").gameObject, "active", "stay");
			s.Text ("Canvas/endOf/Text", "CHAMPIONS");
			screen.winnerNameText = s.Text ("Canvas/endOf/winnerNameText").gameObject;
			// The banner is a child of endOf with its own active and deactive clips.
			screen.banner = Clips (s, s.Image ("Canvas/endOf/banner").gameObject, "active", "deactive");
			screen.bannerGlow = s.Image ("Canvas/endOf/banner/bannerGlow").gameObject;
			Label (s, "Canvas/endOf/continueBtn", "OK");
		}

		/// <summary>
		/// Creates a Button at path with a child Text named "Text" showing label, and returns the
		/// button's GameObject rather than the Text.
		/// </summary>
		static GameObject Label (Scene s, string path, string label)
		{
			GameObject button = s.Button (path).gameObject;
			s.Text (path + "/Text", label);
			return button;
		}

		// The first clip holds the panel where it waits; each trigger starts a short clip of the same
		// name, which then holds its last frame.
		static GameObject Clips (Scene s, GameObject go, params string[] triggers)
		{
			// Each trigger string is both the clip's name and its trigger, and clips here last
			// 0.3, against 0.4 in the other scenes.
			Animator a = s.Animator (go);
			a.AddClip ("Idle", 1, null, null, true);
			foreach (string t in triggers)
				a.AddClip (t, 0.3f, t);
			return go;
		}
	}
}
