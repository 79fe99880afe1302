/*
 * Plays a reward celebration: fireworks, an image reveal and a money amount, then each queued gift
 * in turn if there are any, and finally pays the money and moves to another scene. Start resets
 * the time scale, copies the queued gifts into the gifts list and launches the showAnimation
 * coroutine. showAnimation hands over either to showGifts or straight to continueClicked, and
 * showGifts also ends in continueClicked. The shown amount and the amount added in continueClicked
 * are both getMoneyMultiplier() * 2, read at two different moments. continueClicked ends by
 * loading the Achievement, YearEndStatistic or Home scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MOM : MonoBehaviour {

	/// <summary>
	/// reward shows the money gain through its child named "Text"; momImage is driven only through
	/// its Animator triggers.
	/// </summary>
	public GameObject reward, momImage;
	public GameObject par1, par2, par3, fireworks;
	public GameObject gift;
	/// <summary>
	/// giftText shows the gift's name; rewardGift shows its amount in child "Text" and its icon in
	/// child "Image", both found by name each time they are set.
	/// </summary>
	public GameObject giftText, rewardGift;
	/// <summary>
	/// Icons for coin and sp gifts; card gifts load their icon from Resources instead.
	/// </summary>
	public Sprite coinImage, spImage;

	/// <summary>
	/// Gifts to show, filled from MOMGifts in Start; showGifts casts each element to Gift.
	/// </summary>
	ArrayList gifts;
	/// <summary>
	/// False until showGifts has shown the last gift; it is that loop's only exit condition.
	/// </summary>
	bool giftShown;
	// Use this for initialization
	void Start () {
		// WaitForSeconds counts scaled time, so a time scale of 0 left by an earlier scene would
		// stall every coroutine here.
		Time.timeScale = 1f;
		par1.SetActive (false);
		par2.SetActive (false);
		par3.SetActive (false);
		fireworks.SetActive (false);

		// Must exist before checkForGifts fills it and before showAnimation reads its Count.
		gifts = new ArrayList ();
		checkForGifts ();

		StartCoroutine (showAnimation ());
	}
	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Adds each item of MOMGifts.getMOMGifts() to gifts in order; an empty result adds nothing,
	/// which later sends showAnimation straight to continueClicked.
	/// </summary>
	private void checkForGifts()
	{
		ArrayList momGifts = MOMGifts.getMOMGifts ();

		if (momGifts.Count > 0) {
			for (int i = 0; i < momGifts.Count; i++) {

				gifts.Add (momGifts [i]);
			}

		}
	}

	/// <summary>
	/// Runs the reveal as timed steps totalling 2.0 + 0.4 + 0.4 + 1.0 + 0.4 = 4.2 s, then branches:
	/// showGifts when gifts has items, otherwise continueClicked at once.
	/// </summary>
	IEnumerator showAnimation()
	{
		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_CHEER);
		// Same formula that continueClicked adds to the player's money, e.g. a multiplier of 50
		// reads "+100".
		reward.transform.FindChild ("Text").gameObject.GetComponent<Text> ().text = "+" + DataManager.instance.playerCareer.getMoneyMultiplier () * 2;
		fireworks.SetActive (true);

		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_FIRE_WORKS);
		yield return new WaitForSeconds (2.0f);

		momImage.GetComponent<Animator> ().SetTrigger ("active");
		yield return new WaitForSeconds (0.4f);
		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_IMPACT);
		momImage.GetComponent<Animator> ().SetTrigger ("stay");
		par2.SetActive (true);
		par3.SetActive (true);

		yield return new WaitForSeconds (0.4f);

		reward.GetComponent<Animator> ().SetTrigger ("active");
		PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_GAIN_DISPLAY);
		yield return new WaitForSeconds (1.0f);

		reward.GetComponent<Animator> ().SetTrigger ("deactive");
		yield return new WaitForSeconds (0.4f);
		// Effects are switched off before the gift panel or the next scene takes over.
		fireworks.SetActive (false);
		par2.SetActive (false);
		par3.SetActive (false);

		if (gifts.Count > 0) {


			StartCoroutine (showGifts (gifts));
		} else {
			
			continueClicked ();
		}
	}

	/// <summary>
	/// Shows gifts one at a time from index 0; it is only started when the list has at least one
	/// item, so the first cast has an element to read. Each pass waits 0.2 + 0.1 + 0.2 + 0.1 + 2.5
	/// + 0.3 = 3.4 s, so three gifts take about 10.2 s before the saves.
	/// </summary>
	IEnumerator showGifts(ArrayList gifts)
	{
		int giftIndex = 0;
		gift.GetComponent<Animator> ().SetTrigger ("active");

		yield return new WaitForSeconds (0.1f);
		gift.GetComponent<Animator> ().SetTrigger ("stay");
		while (!giftShown) {
			Gift aGift = (Gift)gifts [giftIndex];

			rewardGift.transform.FindChild ("Text").gameObject.GetComponent <Text>().text = ("+"+aGift.reward.ToString ());
			giftText.GetComponent<Text> ().text = aGift.name;
			// Icon choice is checked as coin, then sp, then card; a gift with none of these flags
			// keeps whatever sprite the Image already shows.
			if (aGift.coin) {
				rewardGift.transform.FindChild ("Image").gameObject.GetComponent<Image>().sprite = coinImage;
			} else if(aGift.sp) {
				rewardGift.transform.FindChild ("Image").gameObject.GetComponent<Image>().sprite = spImage;
			}else if(aGift.card) {
				
				// Only these three batting and three bowling active cards get an icon: the card
				// name is appended to the matching Resources folder path. Any other card name
				// leaves the previous sprite in place.
				if(aGift.cardName.Equals (Cards.ActiveCards.CONTACT_BOOST_BATTING) ||
					aGift.cardName.Equals (Cards.ActiveCards.GAP_FINDER_BATTING) || aGift.cardName.Equals (Cards.ActiveCards.NOTOUT_BATTING)) {
					rewardGift.transform.FindChild ("Image").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Shop/ShopCard/Battingcards/ActiveCard/"+aGift.cardName);
				} else if(aGift.cardName.Equals (Cards.ActiveCards.NO_BOUNDARIES_BOWLING) ||
					aGift.cardName.Equals (Cards.ActiveCards.PERFECT_ACCURACY_METER_BOWLING) || aGift.cardName.Equals (Cards.ActiveCards.SWING_BOOST_BOWLING)) {
					rewardGift.transform.FindChild ("Image").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Shop/ShopCard/Bowlingcards/ActiveCard/"+aGift.cardName);
				}

			}

			yield return new WaitForSeconds (0.2f);

			giftText.GetComponent<Animator> ().SetTrigger ("active");
			yield return new WaitForSeconds (0.1f);
			PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_CHEER);
			giftText.GetComponent<Animator> ().SetTrigger ("stay");
			yield return new WaitForSeconds (0.2f);

			// Card gifts use their own active1/stay1 triggers on the same Animator.
			if(aGift.card) {
				rewardGift.GetComponent<Animator> ().SetTrigger ("active1");
			}else {
				rewardGift.GetComponent<Animator> ().SetTrigger ("active");
			}
			yield return new WaitForSeconds (0.1f);
			PlayListManager.getInstance ().playFX (PlayListManager.SoundFXType.FX_GAIN_DISPLAY);

			if(aGift.card) {
				rewardGift.GetComponent<Animator> ().SetTrigger ("stay1");

			}else {
				rewardGift.GetComponent<Animator> ().SetTrigger ("stay");

			}
			yield return new WaitForSeconds (2.5f);

			giftText.GetComponent<Animator> ().SetTrigger ("deactive");
			rewardGift.GetComponent<Animator> ().SetTrigger ("deactive");

			giftIndex++;

			// Reaching Count sets giftShown, so the loop exits after this pass's final 0.3 s wait.
			if (giftIndex == gifts.Count) {
				giftShown = true;
			}

			yield return new WaitForSeconds (0.3f);
		} 


		// Season, history and career stats are saved once after all gifts, before the panel
		// closes.
		DataManager.instance.SavePlayerSeasonStats ();
		DataManager.instance.SavePlayerHistoryStats ();
		DataManager.instance.SavePlayerCareerStats ();

		yield return new WaitForSeconds (0.5f);
		gift.GetComponent<Animator> ().SetTrigger ("deactive");

		yield return new WaitForSeconds (1.0f);
		continueClicked ();


	}

	/// <summary>
	/// Pays the reward and moves the game on. It selects achievement type 2 and adds
	/// getMoneyMultiplier() * 2 money, then asks that type to check for unlocks. Any entry equal to
	/// 1 in newUnlockedAchievements counts as an unlock; a null array counts as none.
	/// </summary>
	public void continueClicked()
	{
		DataManager.instance.objectiveCompleteVal = 1;
		DataManager.instance.selectedAch = 2;
        DataManager.instance.playerCareer.increaseMoney(DataManager.instance.playerCareer.getMoneyMultiplier() * 2);
		CC.Achievement momAchievement = (CC.Achievement)DataManager.instance.achievements.listOfAchievementTypes[DataManager.instance.selectedAch];
		momAchievement.checkForAchievementsUnlocked ();
		bool isAchieved = false;
		if (momAchievement.newUnlockedAchievements != null) {
			for (int i = 0; i < momAchievement.newUnlockedAchievements.Length; i++) {

				if (momAchievement.newUnlockedAchievements [i] == 1) {
					isAchieved = true;
					DataManager.instance.achUnlocked = true;
				} 

			}
		}

		// With an unlock only the Achievement scene loads: the calendar steps and saves below are
		// not run on this path.
		if (isAchieved) {
			Application.LoadLevel ("Achievement");
		} else {
			DataManager.instance.achievements.checkForPageUnlock ();
			
			// Calendar order here: weekly matches are set, the week is increased, then the match
			// type is set.
			DataManager.instance.calender.setPlayersWeeklyMatches ();
			DataManager.instance.calender.increaseWeek ();
			DataManager.instance.calender.setPlayerMatchType ();
			
			// Every save runs after the calendar has moved, so the stored calendar is the advanced
			// one.
			DataManager.instance.setCarryOvers ();
			DataManager.instance.SavePlayerSeasonStats ();
			DataManager.instance.SavePlayerCareerStats ();
			DataManager.instance.SavePlayerHistoryStats ();
			DataManager.instance.SaveCalender ();
			DataManager.instance.SaveCountryManager ();
			DataManager.instance.SaveInventory ();
			DataManager.instance.SaveAchievements ();
			// Read after increaseWeek has run; true loads YearEndStatistic, false loads Home.
			if (DataManager.instance.calender.yearChanged) {
				Application.LoadLevel ("YearEndStatistic");
			} else {
				Application.LoadLevel ("Home");
			}
		}
	}
}
