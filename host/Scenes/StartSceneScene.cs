/*
 * Builds the Start scene by attaching StartScene to the Canvas and handing it the logos, five menu
 * buttons, the settings drawer with its button images and on/off sprites, the quality canvas, and
 * the Facebook, tutorial and pop-up panels. The Canvas itself also gets an Animator with active
 * and deactive clips. Each menu button plays an intro clip and then "stay", and every helper
 * returns the GameObject it built so the result can be stored directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The main menu. StartScene sits on the Canvas, so its button handlers are clicked there, e.g.
	/// "click Canvas playClicked". The corner sound button carries its own SoundController.
	/// </summary>
	[Scene ("Start")]
	public static class StartSceneScene
	{
		public static void Build (Scene s)
		{
			GameObject canvas = s.UI ("Canvas");
			StartScene menu = s.Add<StartScene> (canvas);
			menu.theCanvas = canvas;
			// The returned canvas is discarded because theCanvas already points to it.
			Clips (s, canvas, "active", "deactive");

			// Each logo's intro trigger has the same name as the logo.
			menu.Logo1 = Clips (s, s.Image ("Canvas/Logo1").gameObject, "Logo1", "stay");
			menu.Logo2 = Clips (s, s.Image ("Canvas/Logo2").gameObject, "Logo2", "stay");
			menu.Logo3 = Clips (s, s.Image ("Canvas/Logo3").gameObject, "Logo3", "stay");

			// PlayBtn and ContinueBtn share the Btn1Trigger clip name, and the other three menu
			// buttons share Button2Trigger.
			menu.PlayBtn = MenuButton (s, "Canvas/PlayBtn", "PLAY", "Btn1Trigger");
			menu.ContinueBtn = MenuButton (s, "Canvas/ContinueBtn", "CONTINUE", "Btn1Trigger");
			// continueButton and ContinueBtn end up pointing to the same GameObject.
			menu.continueButton = menu.ContinueBtn;
			menu.OptionBtn = MenuButton (s, "Canvas/OptionBtn", "OPTIONS", "Button2Trigger");
			menu.AchievementBtn = MenuButton (s, "Canvas/AchievementBtn", "ACHIEVEMENTS", "Button2Trigger");
			menu.faceBookBtn = MenuButton (s, "Canvas/FaceBookBtn", "f", "Button2Trigger");
			menu.arrow = Clips (s, s.Image ("Canvas/OptionBtn/Arrow").gameObject, "active", "deactive");

			// The options drawer slides in and out; its buttons stay on screen.
			menu.settings = Clips (s, s.UI ("Canvas/Settings"), "active", "deactive");
			// These sprites are looked up by name, and sound_on and sound_off are looked up again
			// further down for the corner SoundController.
			menu.musicOnSprite = s.Sprite ("music_on");
			menu.musicOffSprite = s.Sprite ("music_off");
			menu.soundOnSprite = s.Sprite ("sound_on");
			menu.soundOffSprite = s.Sprite ("sound_off");
			// musicBtn and soundBtn hold the buttons' Image components rather than their
			// GameObjects, which matches the sprite fields above.
			menu.musicBtn = s.Button ("Canvas/Settings/MusicBtn").GetComponent<Image> ();
			menu.soundBtn = s.Button ("Canvas/Settings/SoundBtn").GetComponent<Image> ();
			Label (s, "Canvas/Settings/QualityBtn", "QUALITY");
			Label (s, "Canvas/Settings/TutorialBtn", "HOW TO PLAY");
			Label (s, "Canvas/Settings/CreditsBtn", "CREDITS");

			// This is a root object outside the Canvas, created with false like the tutorial
			// panel.
			menu.CanvasQualitySettings = s.UI ("CanvasQualitySettings", false);
			s.Text ("CanvasQualitySettings/Title", "QUALITY");

			menu.FbPanel = Clips (s, s.UI ("Canvas/FbPanel"), "Fb");
			Label (s, "Canvas/FbPanel/PostBtn", "POST");
			Label (s, "Canvas/FbPanel/InviteBtn", "INVITE");

			menu.tutorialUI = s.UI ("Canvas/TutorialUI", false);
			s.Text ("Canvas/TutorialUI/Text", "Play your matches week by week through the league and the tournament.");
			menu.tutorialCloseBtn = Label (s, "Canvas/TutorialUI/CloseBtn", "X");

			menu.popUp = s.UI ("Canvas/PopUp");
			menu.popUpText = s.Text ("Canvas/PopUp/Text").gameObject;
			menu.popUpBtnL = Label (s, "Canvas/PopUp/YesBtn", "YES");
			menu.popUpBtnR = Label (s, "Canvas/PopUp/NoBtn", "NO");
			menu.popUpBtnM = Label (s, "Canvas/PopUp/OkBtn", "OK");

			// This is a separate button from Canvas/Settings/SoundBtn.
			GameObject soundButton = s.Button ("Canvas/SoundButton").gameObject;
			SoundController sound = s.Add<SoundController> (soundButton);
			sound.onImage = s.Sprite ("sound_on");
			sound.offImage = s.Sprite ("sound_off");
		}

		/// <summary>
		/// Builds a labelled button, then gives it an Idle clip, its intro trigger and "stay".
		/// </summary>
		static GameObject MenuButton (Scene s, string path, string label, string introTrigger)
		{
			return Clips (s, Label (s, path, label), introTrigger, "stay");
		}

		static GameObject Label (Scene s, string path, string label)
		{
			GameObject button = s.Button (path).gameObject;
			s.Text (path + "/Text", label);
			return button;
		}

		// Each trigger starts a short clip of the same name, which then holds its last frame.
		static GameObject Clips (Scene s, GameObject go, params string[] triggers)
		{
			// Trigger clips here last 0.4.
			Animator a = s.Animator (go);
			a.AddClip ("Idle", 1, null, null, true);
			foreach (string t in triggers)
				a.AddClip (t, 0.4f, t);
			return go;
		}
	}
}
