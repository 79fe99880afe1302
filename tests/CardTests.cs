/*
 * Exercises the match card screen, the auto-sim button and the card multipliers. The first two
 * tests start the Home scene, load Match through the harness, and drive buttons by object path and
 * handler name, checking texts, counts and flags. The last test builds CardEffect objects directly
 * and reads them through CardEffect.Instance. Because Dispose puts NONE cards back, every test
 * leaves no card in force.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class CardTests : IDisposable
	{
		/// <summary>
		/// Scene paths under the pre-match card panel; the test sets playingRole to 1 before
		/// loading Match and then works through the bowler's match card panel.
		/// </summary>
		const string Screen = "CanvasCards/MatchPreUIPanel";
		const string MatchPanel = Screen + "/CardPanel/MatchCardPanelBowler";
		const string AutoSim = "CanvasAutoSim/AutoSimButton";

		// The cards chosen here stay in effect for whichever test runs next.
		public void Dispose ()
		{
			new CardEffect (Cards.MatchCards.NONE, Cards.ActiveCards.NONE);
		}

		static string Text (Harness h, string path)
		{
			return h.game.Find<Text> (path).text;
		}

		[Fact]
		public void BowlerPicksCardsAndContinueUsesThemUpForTheMatch ()
		{
			using (Harness h = new Harness ()) {
				h.game.Start ("Home");
				Cards cards = DataManager.instance.inventory.cards;
				DataManager.instance.playerCareer.playingRole = 1;
				// The time scale is set before the scene loads so that the check after Continue
				// shows Continue leaves it at 0.5 rather than resetting it.
				Time.timeScale = 0.5f;
				h.game.LoadScene ("Match");

				// The card slots take no click until they have slid in.
				h.game.Click (Screen + "/MatchCard", "MatchCardButtonAction");
				Assert.True (h.Logged ("MatchCard is not interactable"));
				// After 0.6 seconds the slots have slid in, so the same click now opens the match
				// card panel.
				h.game.Wait (0.6f);
				h.game.Click (Screen + "/MatchCard", "MatchCardButtonAction");
				// Each card shows how many are owned; AllTurnPlay has 0, and the click on it is
				// refused as not interactable.
				Assert.Equal ("2", Text (h, MatchPanel + "/GreenIncrease/CountBg/Count"));
				Assert.Equal ("0", Text (h, MatchPanel + "/AllTurnPlay/CountBg/Count"));
				h.game.Click (MatchPanel + "/AllTurnPlay", "MatchCardSelectButton7Action");
				Assert.True (h.Logged ("AllTurnPlay is not interactable"));

				// Choosing a card fills the description panel with its name and text; None hides
				// the panel again. RedDecrease is picked last, so it is the match card Continue
				// uses.
				h.game.Click (MatchPanel + "/GreenIncrease", "MatchCardSelectButton4Action");
				Assert.Equal (cards.getMatchCardName (Cards.MatchCards.GREEN_INCREASE_BOWLING), Text (h, Screen + "/Description/DescriptionPanel/Header"));
				Assert.Equal (cards.getMatchCardDescription (Cards.MatchCards.GREEN_INCREASE_BOWLING), Text (h, Screen + "/Description/DescriptionPanel/Description"));
				h.game.Click (MatchPanel + "/None", "MatchCardSelectButtonNoneAction");
				Assert.False (h.game.Find (Screen + "/Description/DescriptionPanel").activeSelf);
				Assert.Equal (cards.getMatchCardName (Cards.MatchCards.NONE), Text (h, Screen + "/MatchCard/Name"));
				h.game.Click (MatchPanel + "/RedDecrease", "MatchCardSelectButton5Action");

				h.game.Click (Screen + "/ActiveCard", "ActiveCardButtonAction");
				h.game.Click (Screen + "/CardPanel/ActiveCardPanelBowler/PerfectAccuracy", "ActiveCardSelectButton4Action");
				Assert.Equal (cards.getActiveCardName (Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING), Text (h, Screen + "/ActiveCard/Picture/Name"));

				// Continue hides the panel and uses up only the final picks: RedDecrease ends at 1
				// and the active card at 0, while GreenIncrease, replaced before Continue, stays
				// at 2.
				h.game.Click (Screen + "/ContinueButton", "ContinueButtonAction");
				Assert.Equal (0.5f, Time.timeScale);
				Assert.False (h.game.Find (Screen).activeSelf);
				Assert.Equal (1, cards.getMatchCardCount (Cards.MatchCards.RED_DECREASE_BOWLING));
				Assert.Equal (2, cards.getMatchCardCount (Cards.MatchCards.GREEN_INCREASE_BOWLING));
				Assert.Equal (0, cards.getActiveCardCount (Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING));
				Assert.True (CardEffect.Instance.getMatchCardEffect (Cards.MatchCards.RED_DECREASE_BOWLING) < 1);
				Assert.True (CardEffect.Instance.getActiveCardEffect (Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING));
			}
		}

		[Fact]
		public void AutoSimShowsOnlyOnceBoughtAndCyclesTheSpeed ()
		{
			using (Harness h = new Harness ()) {
				h.game.Start ("Home");
				h.game.LoadScene ("Match");
				h.game.Frames (1);
				Assert.False (h.game.Find (AutoSim).activeSelf);

				DataManager.instance.playerHistory.autosimPurchased = true;
				h.game.LoadScene ("Match");
				h.game.Frames (1);
				AutoSimControl control = h.game.Find<AutoSimControl> (AutoSim);
				// Starting from mode 0, each click moves the mode on by one and wraps after 2, so
				// three clicks give 1, 2, then 0. Each time the button shows spriteSim[mode], and
				// the last log line is the speed, mode + 1.
				foreach (int mode in new[] { 1, 2, 0 }) {
					h.game.Click (AutoSim, "changeMode");
					Assert.Equal (mode, control.mode);
					Assert.Same (control.spriteSim [mode], h.game.Find<Image> (AutoSim).image);
					Assert.Equal ("sim speed=" + (mode + 1), h.game.log [h.game.log.Count - 1]);
				}
				DataManager.instance.playerHistory.autosimPurchased = false;
			}
		}

		[Fact]
		public void OnlyTheChosenCardsTakeEffect ()
		{
			// With any one match card chosen, every other card's multiplier is exactly 1.
			foreach (Cards.MatchCards chosen in Enum.GetValues (typeof(Cards.MatchCards))) {
				new CardEffect (chosen, Cards.ActiveCards.NONE);
				foreach (Cards.MatchCards asked in Enum.GetValues (typeof(Cards.MatchCards))) {
					if (asked != chosen)
						Assert.Equal (1f, CardEffect.Instance.getMatchCardEffect (asked));
				}
			}
			// The boosts and the green card raise what they multiply; the ball speed and red cards lower it.
			Cards.MatchCards[] raising = { Cards.MatchCards.CV_BOOST_BATTING, Cards.MatchCards.POWER_BOOST_BATTING, Cards.MatchCards.GREEN_INCREASE_BOWLING, Cards.MatchCards.CV_BOOST_BOWLING };
			foreach (Cards.MatchCards card in raising) {
				new CardEffect (card, Cards.ActiveCards.NONE);
				Assert.True (CardEffect.Instance.getMatchCardEffect (card) > 1);
			}
			foreach (Cards.MatchCards card in new[] { Cards.MatchCards.CONTACT_BALL_SPEED_BATTING, Cards.MatchCards.RED_DECREASE_BOWLING }) {
				new CardEffect (card, Cards.ActiveCards.NONE);
				Assert.True (CardEffect.Instance.getMatchCardEffect (card) < 1);
			}

			// Active cards are on or off: only the chosen one reports true.
			new CardEffect (Cards.MatchCards.NONE, Cards.ActiveCards.SWING_BOOST_BOWLING);
			foreach (Cards.ActiveCards asked in Enum.GetValues (typeof(Cards.ActiveCards)))
				Assert.Equal (asked == Cards.ActiveCards.SWING_BOOST_BOWLING, CardEffect.Instance.getActiveCardEffect (asked));
		}
	}
}
