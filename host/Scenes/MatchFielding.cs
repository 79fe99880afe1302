using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Part of the Match scene: the run-out and catch minigames. RoutineFieldingThrow and UIFieldingThrow sit on RunOut,
	/// with the throw marker lying round the striker's stumps; RoutineFieldingLongCatch and UIFieldingLongCatch on Catch,
	/// with the catch meter and the "Catch it!" button under the minigame canvas. Both turn the batting camera. The
	/// fielders get their throw clips here: the release event at 55% of the throw, and the success clip.
	/// </summary>
	public static class MatchFielding
	{
		public static void Build (Scene s)
		{
			GameObject runOut = s.Obj ("RunOut");
			RoutineFieldingThrow rt = s.Add<RoutineFieldingThrow> (runOut);
			UIFieldingThrow ut = s.Add<UIFieldingThrow> (runOut);
			rt.uiFieldingThrow = ut;
			s.Obj ("RunOut/MarkerParent", new Vector3 (0, 0.01f, -10.06f));
			GameObject marker = s.Obj ("RunOut/MarkerParent/ThrowMarker", false);
			Scene.Scale (marker, new Vector3 (0.7f, 0.01f, 0.7f));
			s.Add<Renderer> (marker);
			ut.throwMarker = marker;

			string c = "CanvasMinigame/RunOut/";
			rt.textRun = s.Text (c + "TextRun");
			rt.textRun.enabled = false;
			rt.textTapToStart = s.Text (c + "TextTapToStart", "Tap to start", false);
			// UIFieldingThrow's other meter types (0 to 2); the throw itself uses the marker.
			ut.meterLoft = MeterBar (s, c + "MeterLoft", false);
			ut.meterAccuracy = MeterBar (s, c + "MeterAccuracy", false);
			ut.meterTimer = MeterBar (s, c + "MeterTimer", true);
			GameObject slider = s.UI (c + "Slider", false);
			s.Add<Slider> (slider);
			ut.slider = s.Add<SliderMeter> (slider);
			GameObject meterNew = s.UI (c + "MeterNew", false);
			s.Add<Slider> (meterNew);
			ut.meterNew = s.Add<MeterNew> (meterNew);
			ut.meterNew.speedUpBase = 120;
			ut.meterNew.speedDownBase = 160;

			GameObject catchGo = s.Obj ("Catch");
			RoutineFieldingLongCatch rc = s.Add<RoutineFieldingLongCatch> (catchGo);
			UIFieldingLongCatch uc = s.Add<UIFieldingLongCatch> (catchGo);
			rc.uiFieldingLongCatch = uc;
			string k = "CanvasMinigame/Catch/";
			rc.textRun = s.Text (k + "TextRun");
			rc.textRun.enabled = false;
			rc.textTapToStart = s.Text (k + "TextTapToStart", "Tap to start", false);
			// Clicked, it calls resetToOriginalTime on Catch and ends the pause before the camera swing does.
			rc.CatchItButton = s.Button (k + "CatchIt", false).gameObject;
			GameObject meter = s.UI (k + "CircularMeter", false);
			uc.circularMeter = s.Add<CircularOneTimeMeter> (meter);
			s.Image (k + "CircularMeter/Ring").fillAmount = 0;
			s.Image (k + "CircularMeter/Marker");
			uc.circularMeter.scatterEffect = s.Image (k + "ScatterEffect", false).gameObject;
			// Its button calls catchTutorialButtonPress on Catch.
			rc.catchTutorialPanel = s.Image (k + "CatchTutorialPanel").gameObject;
			s.Button (k + "CatchTutorialPanel/Continue");

			s.Later (() => {
				GameObject container = s.Obj ("CameraBatting");
				Camera main = s.Obj ("CameraBatting/MainCamera").GetComponent<Camera> ();
				RoutineSingleBall single = s.Obj ("RoutineSingleBall").GetComponent<RoutineSingleBall> ();
				FielderAI fielderAI = s.Obj ("Field").GetComponent<FielderAI> ();
				Camera top = s.Obj ("CameraTop").GetComponent<Camera> ();

				rt.routineSingleBall = single;
				rt.fielderAI = fielderAI;
				rt.cameraTopView = top;
				rt.cameraView = main;
				rt.cameraContainer = container;
				rt.CameraRotate = container.GetComponent<CameraAnimationManual> ();
				rt.animCamera = main.GetComponent<Animator> ();
				rt.boundary = s.Obj ("Field/Boundary").transform;
				rt.fieldCenter = s.Obj ("Field/FieldCenter").transform;
				rt.innerCircle = s.Obj ("Field/InnerCircle").transform;
				rt.zeroCircle = s.Obj ("Field/ZeroCircle").transform;

				rc.routineSingleBall = single;
				rc.fielderAI = fielderAI;
				rc.cameraTopView = top;
				rc.cameraView = main;
				rc.cameraContainer = container;
				rc.CameraRotate = container.GetComponent<CameraAnimationManual> ();
				rc.animCamera = main.GetComponent<Animator> ();
				rc.boundary = rt.boundary;
				rc.fieldCenter = rt.fieldCenter;
				rc.innerCircle = rt.innerCircle;
				rc.zeroCircle = rt.zeroCircle;

				Transform fielders = s.Obj ("Field/Fielders").transform;
				for (int i = 0; i < fielders.childCount; i++) {
					GameObject f = fielders.GetChild (i).gameObject;
					Animator a = f.GetComponent<Animator> () ?? s.Animator (f);
					a.AddClip ("Idle", 1, null, null, true);
					a.AddClip ("Throw", 0.8f, "switchThrow", "Idle").Event (0.55f, "eventAnimThrow");
					a.AddClip ("ThrowSuccess", 1.5f, "switchThrowSuccess", "Idle");
				}
			});
		}

		// A bar meter, shown as a fill; a timer fills once and ignores taps.
		static Meter MeterBar (Scene s, string path, bool isTimer)
		{
			GameObject go = s.UI (path, false);
			s.Add<Image> (go).fillAmount = 0;
			Meter m = s.Add<Meter> (go);
			m.isTimer = isTimer;
			// The timer gives both taps three seconds.
			if (isTimer)
				m.speed = 100 / 3f;
			return m;
		}
	}
}
