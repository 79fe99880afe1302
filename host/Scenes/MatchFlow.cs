using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Part of the Match scene: MatchSim with the minigames it starts, the match UI (narrative with the toss coin,
	/// run rates, batting objectives), the wagon replay of simulated balls with MiniMatchSystem, and the scene pieces:
	/// the ball's shadow, the jersey plates facing the wagon camera and the stadium's wall advert.
	/// </summary>
	public static class MatchFlow
	{
		public static void Build (Scene s)
		{
			MatchSim sim = s.Add<MatchSim> ("Matchsim");

			GameObject ui = s.UI ("CanvasMatch");
			s.Add<MatchSceneUIControllerScript> (ui);
			s.Add<TopNarrative> (s.Image ("CanvasMatch/TopNarrative").gameObject);
			sim.textNarrative = s.Text ("CanvasMatch/TopNarrative/Text");
			GameObject coin = s.Image ("CanvasMatch/TopNarrative/Coin", false).gameObject;
			s.Add<ContinuousSpin> (coin).speed = 720;
			sim.coin = coin;

			RunRatesDisplay rates = s.Add<RunRatesDisplay> (s.UI ("CanvasMatch/RunRates"));
			rates.textCurrentRate = s.Text ("CanvasMatch/RunRates/Current");
			rates.textRequiredRate = s.Text ("CanvasMatch/RunRates/Required");

			s.Add<MGObjectives> (s.UI ("CanvasMatch/Objectives"));
			sim.textObjectives = new Text[] { s.Text ("CanvasMatch/Objectives/Objective0"), s.Text ("CanvasMatch/Objectives/Objective1") };

			// The wagon replay: its camera looks over the field from behind the striker; the ball carries the
			// replay's trail and the canvas with the ball's score, and its shadow on the ground.
			GameObject wagon = s.Obj ("Wagon");
			RoutineWagon routineWagon = s.Add<RoutineWagon> (wagon);
			s.Add<MiniMatchSystem> (wagon);
			GameObject camera = s.Obj ("Wagon/Camera", new Vector3 (0, 45, -80));
			camera.transform.LookAt (Vector3.zero);
			s.Camera (camera);
			routineWagon.camera = camera.transform;
			GameObject ballCanvas = s.UI ("Field/Ball/CanvasWagon", false);
			routineWagon.ball2DCanvas = ballCanvas;
			routineWagon.textBallScore2D = s.Text ("Field/Ball/CanvasWagon/Score");
			TrailRenderer trail = s.Add<TrailRenderer> (s.Obj ("Field/Ball/TrailWagon", false));
			GameObject shadow = s.Obj ("Field/Ball/Shadow");
			s.Add<ShadowController> (shadow).shadowPlane = shadow.transform;
			s.Add<Renderer> (shadow);

			foreach (string player in new[] { "Field/Batsman", "Field/Runner" }) {
				GameObject plate = s.Obj (player + "/JerseyPlate", new Vector3 (0, 2.2f, 0));
				s.Add<JerseyFaceCamera> (plate);
				s.Add<Renderer> (plate);
			}

			GameObject stadium = s.Obj ("Stadium");
			CCStadiumWallAd ad = s.Add<CCStadiumWallAd> (stadium);
			ad.wallForAd = s.Obj ("Stadium/AdWall", new Vector3 (0, 1, 70));
			s.Add<Renderer> (ad.wallForAd);
			ad.texAds = new Texture[] { new Texture { name = "Ads/Ad0" }, new Texture { name = "Ads/Ad1" }, new Texture { name = "Ads/Ad2" } };

			s.Later (() => {
				Ball ball = s.Obj ("Field/Ball").GetComponent<Ball> ();
				ball.trailRenderWagon = trail;
				ball.canvasWagon = ballCanvas;
				sim.canvasMinigame = s.Obj ("CanvasMinigame");
				foreach (GameObject go in Engine.objects) {
					if (go.GetComponent<RoutinePlacement> () != null)
						sim.routinePlacement = go.GetComponent<RoutinePlacement> ();
					if (go.GetComponent<RoutineHitMarker> () != null)
						sim.routineHitMarker = go.GetComponent<RoutineHitMarker> ();
					if (go.GetComponent<RoutineFieldingThrow> () != null)
						sim.routineFieldingThrow = go.GetComponent<RoutineFieldingThrow> ();
					if (go.GetComponent<RoutineFieldingLongCatch> () != null)
						sim.routineFieldingLongCatch = go.GetComponent<RoutineFieldingLongCatch> ();
				}
			});
		}
	}
}
