using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Plays Unity's part: builds the scenes, runs the frames and turns typed commands into the player's
	/// touches, keys and button clicks. It holds no game logic.
	/// </summary>
	public class Game
	{
		public readonly List<string> log = new List<string> ();
		public string sceneName;
		readonly Action<string> print;

		public Game (Action<string> print = null)
		{
			this.print = print ?? (line => { });
			Engine.Reset ();
			Engine.output = Print;
			Engine.sceneLoader = Build;
		}

		void Print (string line)
		{
			log.Add (line);
			print (line);
		}

		public bool quit {
			get { return Engine.quitRequested; }
		}

		// Builds the named scene at once, as the first scene of a run, after the objects that persist.
		public void Start (string scene)
		{
			Engine.UnloadScene ();
			if (!Engine.objects.Exists (go => go.persistent))
				Persistent.Build (new Scene ());
			Build (scene);
		}

		void Build (string scene)
		{
			sceneName = scene;
			Print ("Scene loaded: " + scene);
			Action<Scene> build;
			if (Scenes.all.TryGetValue (scene, out build)) {
				Scene s = new Scene ();
				build (s);
				s.Link ();
			} else
				Print ("(" + scene + " is not part of this project)");
			Engine.SceneBuilt ();
			// As in Unity, the new scene's scripts start before any input reaches them.
			Engine.RunStarts ();
		}

		public void Frames (int count)
		{
			for (int i = 0; i < count && !quit; i++)
				Engine.Frame ();
		}

		public void Wait (float seconds)
		{
			Frames (Math.Max (1, (int)Math.Round (seconds * 60)));
		}

		// The object at a hierarchy path such as "Canvas/Menu/PlayBtn", active or not.
		public GameObject Find (string path)
		{
			string[] parts = path.Split (new[] { '/' }, 2);
			foreach (GameObject go in Engine.objects) {
				if (go.transform.parent == null && go.name == parts [0]) {
					if (parts.Length == 1)
						return go;
					Transform t = go.transform.FindChild (parts [1]);
					if (t != null)
						return t.gameObject;
				}
			}
			return null;
		}

		public T Find<T> (string path)
		{
			GameObject go = Find (path);
			return go == null ? default(T) : go.GetComponent<T> ();
		}

		public void Tap (float x, float y)
		{
			Input.mouse = new Vector3 (x, y, 0);
			Input.SetButton (true);
			Frames (1);
			Input.SetButton (false);
			Frames (1);
		}

		public void Drag (float x1, float y1, float x2, float y2, float seconds)
		{
			int steps = Math.Max (1, (int)Math.Round (seconds * 60));
			Input.mouse = new Vector3 (x1, y1, 0);
			Input.SetButton (true);
			Frames (1);
			for (int i = 1; i <= steps; i++) {
				float t = (float)i / steps;
				Input.mouse = new Vector3 (x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, 0);
				if (i == steps)
					Input.SetButton (false);
				Frames (1);
			}
		}

		public void Hold (float x, float y, float seconds)
		{
			Input.mouse = new Vector3 (x, y, 0);
			Input.SetButton (true);
			Frames (Math.Max (1, (int)Math.Round (seconds * 60)));
			Input.SetButton (false);
			Frames (1);
		}

		public void Key (string key)
		{
			Input.PressKey ((KeyCode)Enum.Parse (typeof(KeyCode), key));
			Frames (1);
		}

		// A button's onClick: the public method on a script of the object at that path, or else of its
		// nearest parent that has it (a button wired to the script of the panel that holds it).
		public void Click (string path, string method, params string[] args)
		{
			GameObject go = Find (path);
			if (go == null || !go.activeInHierarchy) {
				Print ("click: " + path + " is not on screen");
				return;
			}
			Selectable button = go.GetComponent<Selectable> ();
			if (button != null && (!button.isInteractable || !button.isEnabled)) {
				Print ("click: " + path + " is not interactable");
				return;
			}
			List<Component> scripts = new List<Component> ();
			for (Transform t = go.transform; t != null; t = t.parent)
				scripts.AddRange (t.gameObject.components);
			foreach (Component c in scripts) {
				MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance);
				if (m == null || m.GetParameters ().Length != args.Length)
					continue;
				object[] values = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
					values [i] = Convert.ChangeType (args [i], m.GetParameters () [i].ParameterType, CultureInfo.InvariantCulture);
				Engine.Guard (() => m.Invoke (c, values), c.GetType ().Name + "." + method);
				Frames (1);
				return;
			}
			Print ("click: no " + method + " on " + path);
		}

		public void LoadScene (string scene)
		{
			Application.LoadLevel (scene);
			Frames (1);
		}

		// The renderers the minigames ask the player to watch, and the camera that each is seen through.
		static readonly Dictionary<string, string> watched = new Dictionary<string, string> {
			{ "BowlMarkers", "CameraBowling" },
			{ "HitMarker", "CameraBowling" },
			{ "RunOut/MarkerParent/ThrowMarker", "CameraBatting/MainCamera" },
			{ "CameraBatting/MainCamera/PlacementCanvas/Ball3D", "CameraBatting/MainCamera/Ball3DCamera" }
		};

		// Active texts, images, buttons, watched renderers and the animators' triggered states under a path
		// (or the whole scene), one per line.
		public List<string> Show (string path = null)
		{
			List<string> lines = new List<string> ();
			if (path != null) {
				GameObject go = Find (path);
				if (go != null)
					Describe (go, path, lines);
			} else {
				foreach (GameObject go in Engine.objects.ToArray ()) {
					if (go.transform.parent == null)
						Describe (go, go.name, lines);
				}
			}
			return lines;
		}

		void Describe (GameObject go, string path, List<string> lines)
		{
			if (!go.activeInHierarchy)
				return;
			Text text = go.GetComponent<Text> ();
			if (text != null && text.isEnabled)
				lines.Add (path + ": \"" + text.text.Replace ("\n", "\\n") + "\"");
			Image image = go.GetComponent<Image> ();
			if (image != null && image.isEnabled)
				lines.Add (path + ": image " + (image.image == null ? "-" : image.image.name) + (image.fill < 1 ? " fill " + image.fill.ToString ("0.00", CultureInfo.InvariantCulture) : ""));
			Selectable button = go.GetComponent<Selectable> ();
			if (button is Button)
				lines.Add (path + ": button" + (button.isInteractable && button.isEnabled ? "" : " (disabled)"));
			else if (button is Slider)
				lines.Add (path + ": slider " + ((Slider)button).sliderValue.ToString ("0.00", CultureInfo.InvariantCulture));
			Animator animator = go.GetComponent<Animator> ();
			if (animator != null && animator.current != null && animator.current.trigger != null)
				lines.Add (path + ": animator " + animator.current.state);
			Renderer renderer = go.GetComponent<Renderer> ();
			foreach (KeyValuePair<string, string> w in watched) {
				if (renderer != null && (path == w.Key || path.StartsWith (w.Key + "/")))
					lines.Add (path + ": " + Watched (renderer, Find<Camera> (w.Value)));
			}
			foreach (Transform child in go.transform.children.ToArray ())
				Describe (child.gameObject, path + "/" + child.gameObject.name, lines);
		}

		// A watched renderer's material, its hidden state, its scale and, while its camera is on, its screen point.
		static string Watched (Renderer renderer, Camera camera)
		{
			Vector3 scale = renderer.transform.localScale;
			string line = "renderer " + (renderer.assigned == null ? "-" : renderer.assigned.name) + (renderer.enabled ? "" : " (hidden)")
				+ " size " + string.Format (CultureInfo.InvariantCulture, "{0:0.00} {1:0.00} {2:0.00}", scale.x, scale.y, scale.z);
			if (camera == null || !camera.isEnabled || !camera.gameObject.activeInHierarchy)
				return line;
			Vector3 point = camera.WorldToScreenPoint (renderer.transform.position);
			return point.z > 0 ? line + string.Format (CultureInfo.InvariantCulture, " at {0:0} {1:0}", point.x, point.y) : line;
		}

		// One typed command; false once the game should end.
		public bool Run (string line)
		{
			string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w [0].StartsWith ("#"))
				return true;
			try {
				switch (w [0]) {
				case "click":
					Click (w [1], w [2], w.Length > 3 ? w [3..] : new string[0]);
					break;
				case "tap":
					Tap (F (w [1]), F (w [2]));
					break;
				case "drag":
					Drag (F (w [1]), F (w [2]), F (w [3]), F (w [4]), w.Length > 5 ? F (w [5]) : 0.25f);
					break;
				case "hold":
					Hold (F (w [1]), F (w [2]), F (w [3]));
					break;
				case "key":
					Key (w [1]);
					break;
				case "wait":
					Wait (F (w [1]));
					break;
				case "show":
					foreach (string s in Show (w.Length > 1 ? w [1] : null))
						Print (s);
					break;
				case "scene":
					LoadScene (w [1]);
					break;
				case "quit":
					return false;
				default:
					Print ("unknown command: " + w [0]);
					break;
				}
			} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
				Print ("bad command: " + line + " (" + e.Message + ")");
			}
			return !quit;
		}

		static float F (string s)
		{
			return float.Parse (s, CultureInfo.InvariantCulture);
		}
	}
}
