using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Part of the Match scene: the pitch, stumps, batsmen, bowlers, ball, fielders, boundary, cameras and the illustration rig.
	/// Metres, y up, the field centre at the origin. The striker bats at -z and the bowler runs in from +z; +x is the off
	/// side of the right-handed striker. The pitch is 20.12 m, the rope 65 m from the centre.
	/// </summary>
	public static class MatchField
	{
		// The layer UIContact's ray finds the shot's target on.
		public const int HitLayer = 8;

		public static void Build (Scene s)
		{
			GameObject field = s.Obj ("Field");
			CommonInfo info = s.Add<CommonInfo> (field);
			FielderAI fielderAI = s.Add<FielderAI> (field);
			s.Add<CCUtility> (field);

			// The ground, its top at y 0: the ball bounces off it and rolls, slowed by the friction FielderAI reckons with.
			Collider ground = s.Box (s.Obj ("Field/Ground"), new Vector3 (160, 10, 160));
			ground.center = new Vector3 (0, -5, 0);
			ground.bounciness = 0.5f;
			ground.friction = 0.05f;
			Scene.Scale (s.Obj ("Field/Pitch", new Vector3 (0, 0, 0)), new Vector3 (3.05f, 0.02f, 20.12f));
			info.fieldCenter = s.Obj ("Field/FieldCenter", Vector3.zero).transform;
			info.boundaryPos = s.Obj ("Field/Boundary", new Vector3 (0, 0, 65)).transform;
			info.innerCircle = s.Obj ("Field/InnerCircle", new Vector3 (0, 0, 27.4f)).transform;
			s.Obj ("Field/ZeroCircle", new Vector3 (0, 0, 13.7f));
			info.batPos = s.Obj ("Field/BatPos", new Vector3 (0, 0.5f, -8.84f)).transform;
			info.bowlPos = s.Obj ("Field/BowlPos", new Vector3 (0, 0, 6)).transform;
			info.noBall = s.Obj ("Field/NoBall", new Vector3 (0, 0, 8.84f)).transform;
			info.strikeEndTarget = s.Obj ("Field/StrikeEndTarget", new Vector3 (-0.8f, 0, -9.3f)).transform;
			info.nonStrikeEndTarget = s.Obj ("Field/NonStrikeEndTarget", new Vector3 (0.35f, 0, 9.3f)).transform;
			info.debugMarker = s.Obj ("Field/DebugMarker", false);

			// Everything UIContact's ray can end on: the ground and a wall and roof round the field.
			GameObject hit = s.Obj ("Field/HitLayer", new Vector3 (0, 20, 0));
			s.Box (hit, new Vector3 (160, 40, 160), true);
			Scene.Layer (hit, HitLayer);

			// The striker's stumps carry the bodies the ball can knock over; the other end's are only seen.
			GameObject stumps = s.Obj ("Field/Stumps", new Vector3 (0, 0, -10.06f));
			s.Add<CollisionStump> (stumps);
			string[] names = { "Leg", "Middle", "Off" };
			for (int i = 0; i < 3; i++) {
				GameObject st = s.Obj ("Field/Stumps/" + names [i], new Vector3 (-0.114f + 0.114f * i, 0.355f, 0));
				Stump stump = s.Add<Stump> (st);
				stump.enableOnGround = true;
				s.Body (st, false, false, 0.3f);
				s.Box (st, new Vector3 (0.04f, 0.71f, 0.04f));
				if (i == 1)
					info.midStump = st.transform;
			}
			for (int i = 0; i < 3; i++)
				s.Obj ("Field/NonStrikerStumps/" + names [i], new Vector3 (0.114f - 0.114f * i, 0.355f, 10.06f));

			GameObject ball = s.Obj ("Field/Ball", new Vector3 (0, 0.036f, 9));
			Ball b = s.Add<Ball> (ball);
			s.Body (ball, false, true, 0.16f);
			s.Sphere (ball, 0.036f);
			b.trailRender = s.Add<TrailRenderer> (s.Obj ("Field/Ball/Trail"));
			b.pitchPhysicsMaterial = new PhysicMaterial ();

			// Batsmen
			GameObject striker = Player (s, "Field/Batsman", new Vector3 (0.35f, 0, -9.2f), 90);
			Batsman bs = s.Add<Batsman> (striker);
			bs.animBatsman = s.Animator (striker);
			bs.renderers = new Renderer[] { s.Add<Renderer> (s.Obj ("Field/Batsman/Body")) };
			bs.speed = 7;
			bs.stoppingDistance = 0.1f;
			info.batsman = striker.transform;

			GameObject runner = Player (s, "Field/Runner", new Vector3 (-0.8f, 0, 9.3f), 180);
			Batsman br = s.Add<Batsman> (runner);
			br.isStrikeEnd = false;
			br.animBatsman = s.Animator (runner);
			br.renderers = new Renderer[] { s.Add<Renderer> (s.Obj ("Field/Runner/Body")) };
			br.speed = 7;
			br.stoppingDistance = 0.1f;
			info.runner = runner.transform;

			// The bowler in the field, and the one who bowls: the two swap at the release and after the ball. The AI's
			// deliveries pitch on a length outside the off stump, and go on past it.
			Transform pitchPoint = s.Obj ("Field/BowlPitchPointAI", new Vector3 (0.45f, 0.036f, -4.5f)).transform;
			GameObject bowlerGo = Player (s, "Field/Bowler", new Vector3 (0.6f, 0, 9.6f), 180);
			Bowler fieldBowler = s.Add<Bowler> (bowlerGo);
			FielderBody (s, bowlerGo);
			fieldBowler.ball = ball;
			fieldBowler.bowlPos = info.bowlPos;
			fieldBowler.bowlPitchPointAI = pitchPoint;
			fieldBowler.renderers = new Renderer[] { s.Add<Renderer> (s.Obj ("Field/Bowler/Body")) };
			info.bowler = bowlerGo.transform;

			GameObject delivery = Player (s, "Field/BowlerDelivery", new Vector3 (0.6f, 0, 9.6f), 180);
			delivery.activeSelf = false;
			Bowler deliveryBowler = s.Add<Bowler> (delivery);
			deliveryBowler.ball = ball;
			deliveryBowler.bowlPos = info.bowlPos;
			deliveryBowler.bowlPitchPointAI = pitchPoint;
			deliveryBowler.bowlerBall = s.Obj ("Field/BowlerDelivery/BowlerBall", new Vector3 (-0.2f, 2.1f, 0.6f));
			deliveryBowler.renderers = new Renderer[] { s.Add<Renderer> (s.Obj ("Field/BowlerDelivery/Body")) };
			Animator bowlAnim = s.Animator (delivery);
			bowlAnim.AddClip ("Idle", 1, null, null, true);
			// Bowler.waitForAnim waits once for the run-up and once for the release.
			bowlAnim.AddClip ("RunUp", 2, "switchDeliveryFull", "Delivery").Event (1, "eventAnimDelivery");
			bowlAnim.AddClip ("Delivery", 1, null, "Idle").Event (0.45f, "eventAnimDelivery").Event (0.95f, "onFinishedBowlAnim");
			deliveryBowler.animBowler = bowlAnim;

			RoutineSingleBall single = s.Add<RoutineSingleBall> ("RoutineSingleBall");
			single.bowler = fieldBowler;
			single.bowlerBallDelivery = delivery;

			// The fielders, the wicketkeeper standing back, all facing the striker.
			info.wicketKeeper = Fielder (s, "WicketKeeper", 0, -22).transform;
			Fielder (s, "Slip", 3, -21);
			Fielder (s, "Point", 24, -9);
			Fielder (s, "Cover", 22, 8);
			Fielder (s, "MidOff", 10, 24);
			Fielder (s, "MidOn", -10, 24);
			Fielder (s, "MidWicket", -23, 6);
			Fielder (s, "SquareLeg", -25, -10);
			Fielder (s, "ThirdMan", 35, -50);
			Fielder (s, "DeepMidWicket", -40, 45);

			GameObject markers = s.Obj ("Field/FielderMarkers");
			s.Add<FielderMarker> (markers);
			for (int i = 0; i < 11; i++)
				s.Add<Renderer> (s.Obj ("Field/FielderMarkers/Marker" + i, false));

			// The batting camera turns about the striker; the placement surface and the contact ball ride with it.
			GameObject container = s.Obj ("CameraBatting", new Vector3 (0, 0, -8.84f));
			s.Add<CameraAnimationManual> (container);
			GameObject main = s.Obj ("CameraBatting/MainCamera", new Vector3 (0, 2, -6));
			s.Camera (main);
			s.Animator (main);
			GameObject canvas = s.Obj ("CameraBatting/MainCamera/PlacementCanvas", new Vector3 (0, 0, 3));
			s.Box (canvas, new Vector3 (10, 6, 0.02f), true);
			Scene.Tag (canvas, "CanvasPlacement");
			Scene.Layer (canvas, 5);
			s.Camera (s.Obj ("CameraBatting/MainCamera/Ball3DCamera"));
			GameObject ball3D = s.Obj ("CameraBatting/MainCamera/PlacementCanvas/Ball3D", false);
			s.Sphere (ball3D, 0.4f);
			s.Body (ball3D, true, false, 1);
			s.Add<Renderer> (ball3D);
			// One flight per animNum, in the placement surface's space: from far up the pitch, through the point of
			// contact at 85% of the clip, on towards the batsman. That point is where ContactListener puts the ball, on
			// the surface at 30% of the screen's height. ContactListener ends the ball at 97% of the clip or as it leaves
			// the screen. The harder ones are quicker and come in from further to the side.
			Animator ball3DAnim = s.Animator (ball3D);
			ball3DAnim.AddClip ("Idle", 1, "switchIdle", null, true);
			Vector3 contact = new Vector3 (0, -0.69f, 0);
			for (int n = 1; n <= 6; n++) {
				Vector3 far = new Vector3 ((n % 2 == 0 ? -0.4f : 0.4f) * (n - 1), -1.2f, 6);
				ball3DAnim.AddClip ("Ball" + n, 0.45f - 0.01f * n, "animNum=" + n).Move (far, contact + (contact - far) * (0.15f / 0.85f));
			}

			GameObject top = s.Obj ("CameraTop", new Vector3 (0, 80, 0));
			top.transform.localRotation = Quaternion.Euler (90, 0, 0);
			s.Camera (top);

			// Shared by the minigames: MatchSim shows it for a minigame, each minigame hides it after its ball.
			s.UI ("CanvasMinigame", false);
			s.Add<MinigameUIManager> (s.UI ("CanvasMinigame/MinigameUI"));
			GameObject activeCard = s.UI ("CanvasActiveCardMinigame", false);
			s.Later (() => s.Obj ("Matchsim").GetComponent<MatchSim> ().CanvasActiveCardMinigame = activeCard);

			Illustration (s);
			Audio (s);
		}

		static GameObject Player (Scene s, string path, Vector3 position, float heading)
		{
			GameObject go = s.Obj (path, position);
			go.transform.localRotation = Quaternion.Euler (0, heading, 0);
			return go;
		}

		// A fielder's capsule reaches 2.2 m up. His kinematic body takes the ball's touch without turning it.
		static void FielderBody (Scene s, GameObject go)
		{
			s.Add<Fielder> (go);
			NavMeshAgent agent = s.Add<NavMeshAgent> (go);
			agent.agentSpeed = 6.5f;
			agent.agentAcceleration = 10;
			agent.stopping = 0.1f;
			s.Body (go, true, false);
			Collider c = s.Capsule (go, 0.5f, 2.2f);
			c.center = new Vector3 (0, 1.1f, 0);
		}

		static GameObject Fielder (Scene s, string name, float x, float z)
		{
			GameObject go = s.Obj ("Field/Fielders/" + name, new Vector3 (x, 0, z));
			go.transform.LookAt (new Vector3 (0, 0, -8.84f));
			FielderBody (s, go);
			s.Add<Renderer> (s.Obj ("Field/Fielders/" + name + "/Body"));
			return go;
		}

		// The illustration after a ball: its own camera with a background, a character and a text. The text holder's
		// clip ends with AnimFinishHandler passing animFinished on to IllustrationScript.
		static void Illustration (Scene s)
		{
			GameObject root = s.UI ("Illustration");
			IllustrationScript ill = s.Add<IllustrationScript> (root);
			ill.renderCamera = s.Camera (s.UI ("Illustration/RenderCamera"));
			string cam = "Illustration/RenderCamera/";

			GameObject bg = s.UI (cam + "BG");
			s.Add<Image> (bg);
			ill.bgAnimator = s.Animator (bg);
			ill.bgAnimator.AddClip ("Idle", 1, null, null, true);
			ill.bgAnimator.AddClip ("Positive", 1, "positive", "Idle");
			ill.bgAnimator.AddClip ("Negative", 1, "negative", "Idle");
			ill.bgAnim = s.Add<Animation> (bg);
			ill.bgColors = new Color[] { new Color (0.1f, 0.4f, 0.9f, 1), new Color (0.9f, 0.5f, 0.1f, 1), new Color (0.2f, 0.7f, 0.3f, 1), new Color (0.7f, 0.2f, 0.6f, 1) };
			ill.circle = s.Image (cam + "BG/Circle").gameObject;
			ill.bg2Panel = s.Image (cam + "BG/BG2Panel").gameObject;
			ill.horizontalBG = s.Image (cam + "HorizontalBG");
			ill.verticalBG = s.Image (cam + "VerticalBG");

			GameObject character = s.UI (cam + "Character");
			ill.characterAnim = s.Add<Animation> (character);
			foreach (string clip in new[] { "CharacterTransition", "CenterSplash", "UpToDown", "RightToLeft", "LeftToRight" })
				ill.characterAnim.AddClip (clip, 2);
			string ch = cam + "Character/";
			ill.charCatch = s.Image (ch + "CharCatch").gameObject;
			ill.charRunOut = s.Image (ch + "CharRunOut").gameObject;
			ill.charFour = s.Image (ch + "CharFour").gameObject;
			ill.charSix = s.Image (ch + "CharSix").gameObject;
			ill.charCentury = s.Image (ch + "CharCentury").gameObject;
			ill.charHalfCentury = s.Image (ch + "CharHalfCentury").gameObject;
			ill.charMissField = s.Image (ch + "CharMissField").gameObject;
			ill.charCatchMiss = s.Image (ch + "CharCatchMiss").gameObject;
			ill.charRunOutMiss = s.Image (ch + "CharRunOutMiss").gameObject;
			ill.charPlayerOut = s.Image (ch + "CharPlayerOut").gameObject;
			ill.charHattrick = s.Image (ch + "CharHattrick").gameObject;
			ill.charBowled = s.Image (ch + "CharBowled").gameObject;
			ill.charNoBall = s.Image (ch + "CharNoBall").gameObject;
			ill.charWicket5 = s.Image (ch + "CharWicket5").gameObject;
			ill.charWicket10 = s.Image (ch + "CharWicket10").gameObject;
			ill.charBowledPlayer = s.Image (ch + "CharBowledPlayer").gameObject;

			GameObject holder = s.UI (cam + "TextHolder");
			ill.textHolderAnim = s.Add<Animation> (holder);
			ill.textHolderAnim.AddClip ("TextHolderAnimation", 2.5f).Event (1, "animFinished");
			AnimFinishHandler finish = s.Add<AnimFinishHandler> (holder);
			finish.receiver = root;
			finish.callbackFunc = "animFinished";
			string tx = cam + "TextHolder/";
			ill.fourText = s.Text (tx + "FourText", "FOUR!").gameObject;
			ill.sixText = s.Text (tx + "SixText", "SIX!").gameObject;
			ill.outText = s.Text (tx + "OutText", "OUT!").gameObject;
			ill.missText = s.Text (tx + "MissText", "MISSED!").gameObject;
			ill.centuryText = s.Text (tx + "CenturyText", "CENTURY!").gameObject;
			ill.halfCenturyText = s.Text (tx + "HalfCenturyText", "HALF CENTURY!").gameObject;
			ill.hattrickText = s.Text (tx + "HattrickText", "HAT-TRICK!").gameObject;
			ill.noBallText = s.Text (tx + "NoBallText", "NO BALL!").gameObject;
			ill.wick5Text = s.Text (tx + "Wick5Text", "5 WICKETS!").gameObject;
			ill.wick10Text = s.Text (tx + "Wick10Text", "10 WICKETS!").gameObject;
			ill.run150Text = s.Text (tx + "Run150Text", "150 RUNS!").gameObject;
			ill.bowledOutText = s.Text (tx + "BowledOutText", "BOWLED!").gameObject;
			ill.caughtOutText = s.Text (tx + "CaughtOutText", "CAUGHT!").gameObject;
			ill.safeText = s.Text (tx + "SafeText", "SAFE!").gameObject;

			ill.centerParticle = s.Add<ParticleSystem> (s.UI (cam + "CenterParticle"));
			ill.fireWork = s.Add<ParticleSystem> (s.UI (cam + "FireWork"));
			ill.particles = new ParticleSystem[] { ill.centerParticle, ill.fireWork };
		}

		// AudioManagerTest and its sources, with their clip lengths in seconds.
		static void Audio (Scene s)
		{
			GameObject root = s.Obj ("AudioManager");
			AudioManagerTest a = s.Add<AudioManagerTest> (root);
			System.Func<string, float, AudioSource> src = (name, length) => s.Audio (s.Obj ("AudioManager/" + name), length);
			a.crowdAmbient = s.Audio (s.Obj ("AudioManager/CrowdAmbient"), 30, true);
			a.run_blop = src ("RunBlop", 0.3f);
			a.bat_hit = src ("BatHitMenu", 0.4f);
			a.menu_bg_music = src ("MenuBGMusic", 60);
			a.introTeams = src ("IntroTeams", 4);
			a.coinToss = src ("CoinToss", 1.2f);
			a.coinToss2 = src ("CoinToss2", 1.2f);
			a.introAnnounce = src ("IntroAnnounce", 3);
			a.ballWhip = src ("BallWhip", 0.5f);
			a.booo = src ("Booo", 2.5f);
			a.clap = src ("Clap", 2);
			a.celebration = src ("Celebration", 3);
			a.outSound = src ("OutSound", 1.5f);
			a.heartBeat = s.Audio (s.Obj ("AudioManager/HeartBeat"), 1, true);
			a.applauses = new AudioSource[] { src ("Applause0", 3), src ("Applause1", 3.5f) };
			a.illustrationStartSounds = new AudioSource[] { src ("IllustrationStart0", 1.5f), src ("IllustrationStart1", 1.5f) };
			a.minigameStartFX = src ("MinigameStart", 1);
			a.transitions = new AudioSource[] { src ("Transition0", 1), src ("Transition1", 1) };
			a.descents = new AudioSource[] { src ("Descent0", 1.5f), src ("Descent1", 1.5f) };
			a.playerRun = src ("PlayerRun", 2);
			a.ballThrow = src ("BallThrow", 0.4f);
			a.runDisplay = src ("RunDisplay", 0.6f);
			a.boundary = src ("Boundary", 2);
			a.stumpBreak = src ("StumpBreak", 0.8f);
			a.catchTaken = src ("CatchTaken", 1);
			a.batHit = src ("BatHit", 0.4f);
			a.interract = src ("Interract", 0.3f);
			a.captainEntry = src ("CaptainEntry", 2);
			a.commentryEntry = src ("CommentryEntry", 3);
			a.achievementUnlock = src ("AchievementUnlock", 1.5f);
			a.batMiss = src ("BatMiss", 0.4f);
		}
	}
}
