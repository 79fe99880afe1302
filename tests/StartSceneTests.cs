/*
 * Tests the Start scene's Continue button visibility and action, the confirmation shown when Play
 * would overwrite a save, and the sound and music toggles. Prefs writes the harness's
 * PlayerPrefs.txt before a scene starts. SaveCareer writes a whole career through DataManager's
 * save methods and is shared with SimulationTests. It renames the in-memory career afterwards, so
 * a test can tell whether Continue really reloaded from disk.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class StartSceneTests
	{
		static void Prefs (Harness h, string text)
		{
			File.WriteAllText (Path.Combine (h.folder, "PlayerPrefs.txt"), text);
		}

		// The career is saved the way the end of a week saves it, then changed in memory only.
		internal static void SaveCareer (string name)
		{
			DataManager d = DataManager.instance;
			d.playerCareer.name = name;
			d.calender.PracticePlayed = true;
			d.calender.setPlayersWeeklyMatches ();
			d.calender.increaseWeek ();
			d.calender.setPlayerMatchType ();
			d.SavePlayerSeasonStats ();
			d.SavePlayerCareerStats ();
			d.SavePlayerHistoryStats ();
			d.SaveCalender ();
			d.SaveCountryManager ();
			d.SaveInventory ();
			d.SaveAchievements ();
			// Only the in-memory name changes, so reading back "Saved Player" after Continue
			// proves the name came from the file.
			d.playerCareer.name = "Not saved";
		}

		[Fact]
		public void ContinueLoadsTheSavedCareerEntersItsWeekAndGoesHome ()
		{
			using (Harness h = new Harness ()) {
				h.game.Start ("Splash");
				// The save is written while Splash is still showing, before Start loads at one
				// second, so Start finds it.
				SaveCareer ("Saved Player");
				h.game.Wait (1);
				Assert.Equal ("Start", h.game.sceneName);
				Assert.True (h.game.Find ("Canvas/ContinueBtn").activeSelf);

				h.game.Click ("Canvas", "continueClicked");
				Assert.Equal ("Home", h.game.sceneName);
				Calender c = DataManager.instance.calender;
				Assert.Equal ("Saved Player", DataManager.instance.playerCareer.name);
				Assert.Equal (2, c.weekNumber);
				Assert.True (c.leagueMatch);
				Assert.Equal (1, c.playerCurrentLeague.weekNumber);
				Assert.NotNull (DataManager.instance.matchManger.playerMatch);
				// Continue also writes an analytics line, which the harness captures in its log.
				Assert.True (h.Logged ("Analytics: STARTSCENE_BUTTON_CONTINUE"));
			}
		}

		[Fact]
		public void ContinueShowsOnlyForASaveWhoseCareerIsNotOver ()
		{
			using (Harness h = new Harness ()) {
				h.game.Start ("Start");
				h.game.Frames (1);
				// With no save present, Continue stays hidden.
				Assert.False (h.game.Find ("Canvas/ContinueBtn").activeSelf);

				// A save in the last allowed year still shows Continue. Moving one year past it
				// and resaving only the calendar hides Continue again.
				DataManager.instance.calender.yearNumber = DataManager.instance.calender.maxYearNumber;
				SaveCareer ("Last Year");
				h.game.LoadScene ("Start");
				h.game.Frames (1);
				Assert.True (h.game.Find ("Canvas/ContinueBtn").activeSelf);

				DataManager.instance.calender.yearNumber = DataManager.instance.calender.maxYearNumber + 1;
				DataManager.instance.SaveCalender ();
				h.game.LoadScene ("Start");
				h.game.Frames (1);
				Assert.False (h.game.Find ("Canvas/ContinueBtn").activeSelf);
			}
		}

		[Fact]
		public void PlayOverASaveAsksFirst ()
		{
			using (Harness h = new Harness ()) {
				h.game.Start ("Splash");
				SaveCareer ("Saved Player");
				h.game.Wait (1);
				h.game.Click ("Canvas", "playClicked");
				Assert.True (h.game.Find ("Canvas/PopUp").activeSelf);
				Assert.True (h.game.Find ("Canvas/PopUp/YesBtn").activeSelf);
				// Yes without Ok marks the popup as a confirmation. No closes it and stays on
				// Start, while Yes moves on to PlayerInfo.
				Assert.False (h.game.Find ("Canvas/PopUp/OkBtn").activeSelf);
				h.game.Click ("Canvas", "noClicked");
				Assert.False (h.game.Find ("Canvas/PopUp").activeSelf);
				Assert.Equal ("Start", h.game.sceneName);

				h.game.Click ("Canvas", "playClicked");
				h.game.Click ("Canvas", "yesClicked");
				Assert.Equal ("PlayerInfo", h.game.sceneName);
			}
		}

		[Fact]
		public void SoundButtonFlipsTheStateAndStopsOrPlaysTheMusic ()
		{
			using (Harness h = new Harness ()) {
				// Both prefs start On, so the background music is already playing when the button
				// is first checked.
				Prefs (h, "soundState=On\nmusicState=On\n");
				h.game.Start ("Start");
				h.game.Frames (1);
				AudioSource music = h.game.Find<AudioSource> ("PlayListManager/CommonBG");
				Image button = h.game.Find<Image> ("Canvas/SoundButton");
				Assert.True (music.isPlaying);
				Assert.Equal ("sound_on", button.image.name);

				h.game.Click ("Canvas/SoundButton", "changeSoundState");
				Assert.Equal ("sound_off", button.image.name);
				Assert.Equal ("Off", PlayerPrefs.GetString ("soundState"));
				Assert.False (PlayListManager.getInstance ().soundActive);
				// The SoundButton stops the music as well as the sound, unlike the menu's
				// soundClicked below.
				Assert.False (music.isPlaying);

				h.game.Click ("Canvas/SoundButton", "changeSoundState");
				Assert.Equal ("sound_on", button.image.name);
				Assert.Equal ("On", PlayerPrefs.GetString ("soundState"));
				Assert.True (PlayListManager.getInstance ().soundActive);
				Assert.True (music.isPlaying);
			}
		}

		[Fact]
		public void MenuTogglesKeepSpritePrefAndPlaylistInStep ()
		{
			using (Harness h = new Harness ()) {
				Prefs (h, "soundState=On\nmusicState=On\n");
				h.game.Start ("Start");
				h.game.Frames (1);
				AudioSource music = h.game.Find<AudioSource> ("PlayListManager/CommonBG");
				Image musicBtn = h.game.Find<Image> ("Canvas/Settings/MusicBtn");
				Image soundBtn = h.game.Find<Image> ("Canvas/Settings/SoundBtn");

				// Sound off from the menu leaves the music playing.
				h.game.Click ("Canvas", "soundClicked");
				Assert.Equal ("sound_off", soundBtn.image.name);
				Assert.Equal ("Off", PlayerPrefs.GetString ("soundState"));
				Assert.False (PlayListManager.getInstance ().soundActive);
				Assert.True (music.isPlaying);

				h.game.Click ("Canvas", "musicClicked");
				Assert.Equal ("music_off", musicBtn.image.name);
				// Music off is stored under its own pref, separate from the sound state.
				Assert.Equal ("Off", PlayerPrefs.GetString ("musicState"));
				Assert.False (PlayListManager.getInstance ().musicActive);
				Assert.False (music.isPlaying);

				h.game.Click ("Canvas", "musicClicked");
				Assert.Equal ("music_on", musicBtn.image.name);
				Assert.True (PlayListManager.getInstance ().musicActive);
				Assert.True (music.isPlaying);

				// Escape on the Start scene quits the game.
				h.game.Key ("Escape");
				Assert.True (h.game.quit);
			}
		}
	}
}
