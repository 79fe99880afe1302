/*
 * Builds the batting minigame in two steps. First it makes the objects this part owns, under
 * "Batting" and "CanvasMinigame/Batting/", and hands the placement and contact listeners to
 * UIContact. The timer, the tap prompt and both panels start inactive. Then a Later action runs
 * after the rest of the Match scene has been built. It fetches the cameras, the fielders, the
 * field markers and the batsman from there by path. Obj reuses these objects rather than making
 * new ones.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Part of the Match scene: the batting minigame's UI. RoutinePlacement runs the ball; under the minigame canvas,
	/// PlacementListener takes the shot's direction on the placement surface and ContactListener the swipe through
	/// the contact ball, both driven by UIContact.
	/// </summary>
	public static class MatchBatting
	{
		public static void Build (Scene s)
		{
			GameObject batting = s.Obj ("Batting");
			RoutinePlacement rp = s.Add<RoutinePlacement> (batting);
			rp.uiPlacement = s.Add<UIPlacement> (batting);
			UIContact ui = s.Add<UIContact> (s.Obj ("Batting/UIContact"));
			rp.uiContact = ui;

			string c = "CanvasMinigame/Batting/";
			rp.textRun = s.Text (c + "TextRun");
			// The text object stays active but its component is off, so Show lists nothing for it
			// until the component is enabled.
			rp.textRun.enabled = false;
			rp.sliderTimer = s.Add<Slider> (s.UI (c + "SliderTimer", false));
			rp.textTapToStart = s.Text (c + "TextTapToStart", "Tap to start", false);

			GameObject placement = s.UI (c + "Placement", false);
			PlacementListener pl = s.Add<PlacementListener> (placement);
			// The panel's Image is switched off, so Show prints no image line for it.
			s.Add<Image> (placement).enabled = false;
			GameObject flash = s.UI (c + "Placement/WhiteFlash");
			s.Add<Image> (flash);
			pl.whiteFlash = s.Animator (flash);
			pl.whiteFlash.AddClip ("Idle", 1, null, null, true);
			// The Flash trigger plays a 0.3-second clip, which then returns to Idle.
			pl.whiteFlash.AddClip ("Flash", 0.3f, "Flash", "Idle");
			pl.targetObject = s.Obj ("PlacementTarget", false);
			ui.placementListener = pl;

			GameObject contact = s.UI (c + "Contact", false);
			ContactListener cl = s.Add<ContactListener> (contact);
			s.Add<Image> (contact);
			CircleCollider2D circle = s.Add<CircleCollider2D> (contact);
			circle.circleRadius = 20;
			cl.trail = s.Image (c + "Contact/Trail", false).gameObject;
			cl.line = s.Image (c + "Contact/Line", false).gameObject;
			cl.canvas = s.UI ("CanvasMinigame").transform;
			// There is one source, with a single target. Both start inactive.
			cl.sourceTargetPairs = new ContactListener.ContactSourceTarget[] {
				new ContactListener.ContactSourceTarget {
					source = s.UI (c + "Contact/Source", false).transform,
					destinations = new Transform[] { s.UI (c + "Contact/Target", false).transform }
				}
			};
			cl.listEasyBalls = new int[] { 1, 2 };
			cl.listEasyBalls2 = new int[] { 2, 3 };
			cl.listMediumBalls = new int[] { 3, 4, 5 };
			cl.listHardBalls = new int[] { 4, 5, 6 };
			// The mask holds layer 5 only, so its value is 32.
			cl.layerMask = Scene.Mask (5);
			ui.contactListener = cl;
			ui.HitLayer = Scene.Mask (MatchField.HitLayer);

			// This waits for Link because the objects fetched here are made by other parts of the
			// Match scene.
			s.Later (() => {
				RoutineSingleBall single = s.Obj ("RoutineSingleBall").GetComponent<RoutineSingleBall> ();
				GameObject container = s.Obj ("CameraBatting");
				Camera main = s.Obj ("CameraBatting/MainCamera").GetComponent<Camera> ();
				rp.routineSingleBall = single;
				rp.fielderAI = s.Obj ("Field").GetComponent<FielderAI> ();
				rp.cameraTopView = s.Obj ("CameraTop").GetComponent<Camera> ();
				rp.cameraBatsmanView = main;
				rp.cameraBattingContainer = container;
				rp.CameraRotate = container.GetComponent<CameraAnimationManual> ();
				rp.animCamera = main.GetComponent<Animator> ();
				rp.boundary = s.Obj ("Field/Boundary").transform;
				rp.fieldCenter = s.Obj ("Field/FieldCenter").transform;
				rp.innerCircle = s.Obj ("Field/InnerCircle").transform;
				rp.zeroCircle = s.Obj ("Field/ZeroCircle").transform;
				rp.animBatsman1 = s.Obj ("Field/Batsman").GetComponent<Animator> ();
				ui.cameraMain = main;
				pl.cameraMain = main;
				cl.cameraMain = main;
				cl.viewCamera = main;
				cl.cameraBall3D = s.Obj ("CameraBatting/MainCamera/Ball3DCamera").GetComponent<Camera> ();
				// This path is one of Game's watched renderers, so show reports Ball3D's screen
				// point as seen through Ball3DCamera.
				GameObject ball3D = s.Obj ("CameraBatting/MainCamera/PlacementCanvas/Ball3D");
				cl.ball3D = ball3D.transform;
				cl.AnimatorBall3D = ball3D.GetComponent<Animator> ();
			});
		}
	}
}
