using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Part of the Match scene: the bowling minigame. BowlMarker's 13 × 16 grid of trigger markers stands upright just
	/// in front of the striker's crease, where the delivered ball meets the batsman: columns run from the off side (+x)
	/// to the leg side, rows up from the ground, 0.15 m each. The outer two columns on either side lie beyond the wide
	/// lines (minHitPos, maxHitPos). The bowling camera stands behind the bowler's end and carries RoutineHitMarker,
	/// UIHitMarker and the camera clips, whose events reach RoutineHitMarker. A tap that meets no marker sends the ball at
	/// the no-ball spot, a waist-high full toss.
	/// </summary>
	public static class MatchBowling
	{
		const float GridZ = -8.84f;
		const float Cell = 0.15f;

		public static void Build (Scene s)
		{
			GameObject grid = s.Obj ("BowlMarkers", new Vector3 (0, 0, GridZ));
			BowlMarker bm = s.Add<BowlMarker> (grid);
			bm.hitMarkerContainer = grid;
			// Cell (0,0), the bottom off-side corner; BowlMarker copies it one cell to the leg side per column and one up per row.
			GameObject marker = s.Obj ("BowlMarkers/Marker", new Vector3 (7.5f * Cell, 0.5f * Cell, 0));
			Scene.Scale (marker, new Vector3 (Cell, Cell, 0.02f));
			s.Add<Renderer> (marker);
			s.Box (marker, new Vector3 (1, 1, 1), true);
			s.Add<HitMarkerCollision> (marker);
			bm.hitMarker = marker;
			bm.materialR = new Material { name = "MarkerRed" };
			bm.materialG = new Material { name = "MarkerGreen" };
			bm.materialY = new Material { name = "MarkerYellow" };
			// The share of red and green markers, in percent, for the ball's simulated result (-1 a wicket).
			bm.scoreToRGY = new BowlMarker.ScoreToRGY[] {
				Share (-1, 5, 10, 45, 55),
				Share (0, 10, 15, 35, 45),
				Share (1, 15, 20, 30, 35),
				Share (2, 20, 25, 25, 30),
				Share (4, 35, 40, 15, 20),
				Share (6, 40, 45, 10, 15)
			};
			// Rows and columns (inclusive), the weights the red and green markers are spread by, and the zone the AI
			// batsman plays into (degrees from straight down the ground towards the off side).
			bm.clusters = new BowlMarker.MarkerCluster[] {
				Cluster ("OffWide", 0, 0, 12, 1, 5, 5, 45, 135, false),
				Cluster ("LegWide", 0, 14, 12, 15, 5, 5, 225, 315, false),
				Cluster ("Stumps", 0, 6, 4, 9, 40, 5, -30, 30, true),
				Cluster ("OffSide", 0, 2, 4, 5, 25, 15, 20, 100, false),
				Cluster ("LegSide", 0, 10, 4, 13, 10, 30, 250, 340, false),
				Cluster ("Short", 5, 2, 8, 13, 20, 30, 240, 340, false),
				Cluster ("Bouncer", 9, 2, 12, 13, 15, 20, 120, 240, false)
			};

			GameObject area = s.Obj ("BowlArea", new Vector3 (0, 6.5f * Cell, GridZ + 0.05f), false);
			Scene.Scale (area, new Vector3 (16 * Cell, 13 * Cell, 0.01f));
			s.Add<Renderer> (area);
			BowlArea bowlArea = s.Add<BowlArea> (area);

			GameObject aim = s.Obj ("HitMarker", false);
			Scene.Scale (aim, new Vector3 (0.3f, 0.3f, 0.01f));
			s.Add<Renderer> (aim);
			s.Add<Renderer> (s.Obj ("HitMarker/RedBall"));
			Scene.Scale (s.Obj ("HitMarker/RedBall"), new Vector3 (0.2f, 0.2f, 1));

			GameObject cam = s.Obj ("CameraBowling", new Vector3 (0, 3.2f, 16));
			cam.transform.LookAt (new Vector3 (0, 1, GridZ));
			Camera camera = s.Camera (cam, 15);
			Animator anim = s.Animator (cam);
			anim.AddClip ("Idle", 1, null, null, true);
			// The camera comes round behind the bowler while he runs up, and is there as he reaches his stride.
			anim.AddClip ("Bowl", 3, "switchBowl", "Idle").Event (1, "eventAnimDelivery").Event (1, "onCameraAnimFinished");
			foreach (string shot in new[] { "ST1", "ST2", "ST3", "ST4", "ST5", "ST6", "BOF", "BOF1", "BTL", "BTF", "LOF", "LOF1", "LOF2", "LOM", "LOM1", "BOM", "BOM1" })
				anim.AddClip (shot, 2, "switchTo" + shot).Event (1, "onCameraAnimFinished");
			anim.AddClip ("Start", 1, "switchToStart", "Idle");

			RoutineHitMarker rhm = s.Add<RoutineHitMarker> (cam);
			UIHitMarker ui = s.Add<UIHitMarker> (cam);
			ui.HitMarker = aim;
			ui.minHitPos = s.Obj ("BowlMarkers/MinHitPos", new Vector3 (-0.9f, 0, 0)).transform;
			ui.maxHitPos = s.Obj ("BowlMarkers/MaxHitPos", new Vector3 (0.9f, 0, 0)).transform;
			rhm.uiHitMarker = ui;
			rhm.bowlArea = bowlArea;
			rhm.cameraView = camera;
			rhm.cameraContainer = cam;
			rhm.animCamera = anim;
			rhm.CameraRotate = s.Add<CameraAnimationManual> (cam);

			string c = "CanvasMinigame/Bowling/";
			rhm.textRun = s.Text (c + "TextRun");
			rhm.textRun.enabled = false;
			rhm.textDebugMarker = s.Text (c + "TextDebugMarker");
			rhm.textDebugMarker.enabled = false;
			rhm.textTapToStart = s.Text (c + "TextTapToStart", "Tap to start", false);

			s.Later (() => {
				s.Obj ("Field/NoBall").transform.position = new Vector3 (0, 1.1f, GridZ);
				rhm.routineSingleBall = s.Obj ("RoutineSingleBall").GetComponent<RoutineSingleBall> ();
				rhm.fielderAI = s.Obj ("Field").GetComponent<FielderAI> ();
				rhm.animBatsman1 = s.Obj ("Field/Batsman").GetComponent<Animator> ();
				rhm.cameraTopView = s.Obj ("CameraTop").GetComponent<Camera> ();
				rhm.boundary = s.Obj ("Field/Boundary").transform;
				rhm.fieldCenter = s.Obj ("Field/FieldCenter").transform;
				rhm.innerCircle = s.Obj ("Field/InnerCircle").transform;
				rhm.zeroCircle = s.Obj ("Field/ZeroCircle").transform;
			});
		}

		static BowlMarker.ScoreToRGY Share (int score, int rMin, int rMax, int gMin, int gMax)
		{
			return new BowlMarker.ScoreToRGY { autoSimScores = new[] { score }, rMin = rMin, rMax = rMax, gMin = gMin, gMax = gMax };
		}

		static BowlMarker.MarkerCluster Cluster (string name, int rBottom, int cBottom, int rTop, int cTop, int green, int red, int angleZone1, int angleZone2, bool bowledPossible)
		{
			return new BowlMarker.MarkerCluster {
				name = name, rBottom = rBottom, cBottom = cBottom, rTop = rTop, cTop = cTop, green = green, red = red,
				angleZone1 = angleZone1, angleZone2 = angleZone2, isBoldOutPossible = bowledPossible
			};
		}
	}
}
