// Stand-in for the Unity engine: Time, Input, Debug, Application, PlayerPrefs, Resources, Screen,
// QualitySettings, RenderSettings and the Inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static float delta;
		static float scale = 1;

		public static float deltaTime {
			get { return delta; }
		}

		public static float timeScale {
			get { return scale; }
			set { scale = value; }
		}

		public static float fixedDeltaTime {
			get { return Engine.FixedStep; }
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	// Mouse button 0 stands in for touch. The host sets the position and the button each frame.
	public static class Input
	{
		internal static Vector3 mouse;
		static bool held, down, up;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static Vector3 mousePosition {
			get { return mouse; }
		}

		/// <summary>
		/// Only button 0 can ever read as pressed, unlike Unity, which also reports the right and
		/// middle buttons. GetMouseButtonDown and GetMouseButtonUp work the same way.
		/// </summary>
		public static bool GetMouseButton (int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && up;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}

		internal static void SetButton (bool pressed)
		{
			if (pressed && !held)
				down = true;
			if (!pressed && held)
				up = true;
			held = pressed;
		}

		internal static void PressKey (KeyCode key)
		{
			keysDown.Add (key);
		}

		internal static void EndFrame ()
		{
			down = false;
			up = false;
			keysDown.Clear ();
		}

		internal static void Reset ()
		{
			held = false;
			EndFrame ();
			mouse = Vector3.zero;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Log ("" + message);
		}

		public static void LogError (object message)
		{
			Engine.Log ("Error: " + message);
		}

		public static void LogWarning (object message)
		{
			Engine.Log ("Warning: " + message);
		}
	}

	public static class Application
	{
		// The save folder comes from CC_DATA_PATH, so each test and run can keep its own.
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable ("CC_DATA_PATH");
				if (string.IsNullOrEmpty (path))
					path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "cricket-career");
				Directory.CreateDirectory (path);
				return path;
			}
		}

		// The level loads at the end of the frame, after the current scene's objects are ended.
		public static void LoadLevel (string name)
		{
			Engine.pendingLevel = name;
		}

		public static void Quit ()
		{
			Engine.Log ("Application.Quit");
			Engine.quitRequested = true;
		}
	}

	// Kept as key=value lines in a file in persistentDataPath.
	public static class PlayerPrefs
	{
		static string FilePath {
			get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		internal static Dictionary<string, string> Read ()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string> ();
			if (File.Exists (FilePath)) {
				foreach (string line in File.ReadAllLines (FilePath)) {
					int eq = line.IndexOf ('=');
					if (eq > 0)
						prefs [line.Substring (0, eq)] = line.Substring (eq + 1);
				}
			}
			return prefs;
		}

		internal static void Write (string key, string value)
		{
			Dictionary<string, string> prefs = Read ();
			prefs [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> kv in prefs)
				lines.Add (kv.Key + "=" + kv.Value);
			File.WriteAllLines (FilePath, lines);
		}

		public static string GetString (string key)
		{
			string value;
			return Read ().TryGetValue (key, out value) ? value : "";
		}

		public static void SetString (string key, string value)
		{
			Write (key, value);
		}

		public static int GetInt (string key, int defaultValue)
		{
			string value;
			int result;
			if (Read ().TryGetValue (key, out value) && int.TryParse (value, out result))
				return result;
			return defaultValue;
		}
	}

	// Missing art is a blank placeholder of the asked type, named after its path.
	public static class Resources
	{
		public static Object Load (string path)
		{
			// This overload always makes a new Texture, while Unity returns the asset at the path,
			// of whatever type it is, or null if there is none.
			return new Texture { name = path };
		}

		public static T Load<T> (string path) where T : Object, new()
		{
			T asset = new T ();
			asset.name = path;
			return asset;
		}
	}

	public static class Screen
	{
		internal static int w = 1280, h = 720;

		public static int width {
			get { return w; }
		}

		public static int height {
			get { return h; }
		}
	}

	public static class QualitySettings
	{
		internal static int level;

		/// <summary>
		/// Only records the index and logs it; applyExpensiveChanges is ignored, and no setting
		/// changes as it would in Unity.
		/// </summary>
		public static void SetQualityLevel (int index, bool applyExpensiveChanges)
		{
			level = index;
			Engine.Log ("QualitySettings: level " + index);
		}
	}

	public static class RenderSettings
	{
		internal static bool fogOn = true;

		public static bool fog {
			set { fogOn = value; }
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute (string tooltip)
		{
		}
	}
}
