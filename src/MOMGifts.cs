using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The gifts a man-of-the-match award brings besides the bonus that MOM pays: the sponsor's prize
/// of one match fee and a skill point with every award, and with every third award an active card
/// for the player's role. Each gift is credited to the career as it is handed out.
/// </summary>
public class MOMGifts {

	static readonly Cards.ActiveCards[] battingCards = { Cards.ActiveCards.NOTOUT_BATTING, Cards.ActiveCards.GAP_FINDER_BATTING, Cards.ActiveCards.CONTACT_BOOST_BATTING };
	static readonly Cards.ActiveCards[] bowlingCards = { Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING, Cards.ActiveCards.SWING_BOOST_BOWLING, Cards.ActiveCards.NO_BOUNDARIES_BOWLING };

	public static ArrayList getMOMGifts() {
		PlayerCareer career = DataManager.instance.playerCareer;
		ArrayList gifts = new ArrayList();

		Gift prize = new Gift();
		prize.name = "Sponsor's Prize";
		prize.coin = true;
		prize.reward = career.nationalLeagueEarningPerMatch;
		career.increaseMoney(prize.reward);
		gifts.Add(prize);

		Gift skillPoint = new Gift();
		skillPoint.name = "Skill Point";
		skillPoint.sp = true;
		skillPoint.reward = 1;
		career.skillPoints += skillPoint.reward;
		gifts.Add(skillPoint);

		// career.mom already counts this award.
		if (career.mom > 0 && career.mom % 3 == 0) {
			ArrayList cards = new ArrayList();
			// 0 batsman, 1 bowler, 2 all-rounder, who may get either kind.
			if (career.playingRole != 1) {
				cards.AddRange(battingCards);
			}
			if (career.playingRole != 0) {
				cards.AddRange(bowlingCards);
			}
			Gift card = new Gift();
			card.card = true;
			card.cardName = (Cards.ActiveCards)cards[Random.Range(0, cards.Count)];
			card.name = DataManager.instance.inventory.cards.getActiveCardName(card.cardName) + " Card";
			card.reward = 1;
			DataManager.instance.inventory.cards.addActiveCard(card.cardName);
			gifts.Add(card);
		}
		return gifts;
	}
}
