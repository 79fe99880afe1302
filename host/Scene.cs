/*
 * Finds the scene builders and gives them a small kit for making objects. The static constructor
 * of Scenes scans this assembly for classes marked with SceneAttribute and maps each name to a
 * call of that class's public static Build(Scene). Game.Build runs the mapped call with a fresh
 * Scene, then calls Link. A builder makes objects by slash path through Obj and UI, attaches
 * components with Add, and queues Later actions. Link runs those actions once every part has been
 * built, so a part can reach objects that another part makes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>Names the scene that a static Build(Scene) method makes.</summary>
	[AttributeUsage (AttributeTargets.Class)]
	public class SceneAttribute : Attribute
	{
		public readonly string name;

		public SceneAttribute (string name)
		{
			this.name = name;
		}
	}

	public static class Scenes
	{
		public static readonly Dictionary<string, Action<Scene>> all = new Dictionary<string, Action<Scene>> ();

		static Scenes ()
		{
			// The Build method is looked up once, here. Each later load of the scene reuses it.
			foreach (Type t in typeof(Scenes).Assembly.GetTypes ()) {
				SceneAttribute a = t.GetCustomAttribute<SceneAttribute> ();
				if (a != null) {
					MethodInfo build = t.GetMethod ("Build", BindingFlags.Public | BindingFlags.Static);
					// If two classes carry the same name, the one scanned last replaces the other.
					all [a.name] = s => build.Invoke (null, new object[] { s });
				}
			}
		}
	}

	/// <summary>
	/// The scene data Unity would load: objects with their hierarchy names and child order, components
	/// made through their own constructors, Inspector values, clips, colliders and tags. Awake and
	/// OnEnable run once the whole scene is built.
	/// </summary>
	public class Scene
	{
		/// <summary>
		/// The actions run in the order they were queued.
		/// </summary>
		readonly List<Action> later = new List<Action> ();

		/// <summary>Runs once every part of the scene is built, to link objects that other parts make.</summary>
		public void Later (Action link)
		{
			later.Add (link);
		}

		internal void Link ()
		{
			foreach (Action a in later)
				a ();
		}

		/// <summary>
		/// A top-level object that already exists is reused. This lets several builders that name
		/// the same root, such as "Field" or "CanvasMinigame", share one object. Persistent objects
		/// are skipped, so a scene never hangs its objects under them. The rect flag only matters
		/// when a new object is made.
		/// </summary>
		GameObject Root (string name, bool rect)
		{
			foreach (GameObject go in Engine.objects) {
				if (go.transform.parent == null && go.name == name && !go.persistent)
					return go;
			}
			return new GameObject (name, rect);
		}

		/// <summary>
		/// Each missing segment of the path is made with the given rect flag. For example,
		/// UI("Canvas/Menu/PlayBtn") with only Canvas present makes both Menu and PlayBtn as UI
		/// objects.
		/// </summary>
		GameObject Make (string path, bool rect, bool active)
		{
			string[] parts = path.Split ('/');
			GameObject go = Root (parts [0], rect);
			for (int i = 1; i < parts.Length; i++) {
				Transform child = go.transform.FindChild (parts [i]);
				if (child == null) {
					GameObject made = new GameObject (parts [i], rect);
					// Both links are set: the parent link serves Game.Click's walk up the tree,
					// and the child list serves FindChild and Describe.
					made.transform.parentTransform = go.transform;
					go.transform.children.Add (made.transform);
					child = made.transform;
				}
				go = child.gameObject;
			}
			// Only the last object of the path is switched off; parents made along the way stay
			// active. A later call with active true does not switch back on an object that an
			// earlier call turned off.
			if (!active)
				go.activeSelf = false;
			return go;
		}

		/// <summary>A world object; missing parents along the path are made too.</summary>
		public GameObject Obj (string path, bool active = true)
		{
			return Make (path, false, active);
		}

		public GameObject Obj (string path, Vector3 localPosition, bool active = true)
		{
			GameObject go = Make (path, false, active);
			go.transform.localPos = localPosition;
			return go;
		}

		/// <summary>A UI object, whose transform is a RectTransform.</summary>
		public GameObject UI (string path, bool active = true)
		{
			return Make (path, true, active);
		}

		public T Add<T> (GameObject go) where T : Component
		{
			// The second argument lets a non-public parameterless constructor run as well, so each
			// component starts through its own constructor.
			T c = (T)Activator.CreateInstance (typeof(T), true);
			go.Attach (c);
			return c;
		}

		public T Add<T> (string path, bool active = true) where T : Component
		{
			return Add<T> (Obj (path, active));
		}

		public Text Text (string path, string text = "", bool active = true)
		{
			Text t = Add<Text> (UI (path, active));
			t.text = text;
			return t;
		}

		public Image Image (string path, bool active = true)
		{
			return Add<Image> (UI (path, active));
		}

		public Button Button (string path, bool active = true)
		{
			GameObject go = UI (path, active);
			// The Image goes on before the Button, so every button also shows up in Show as an
			// image.
			Add<Image> (go);
			return Add<Button> (go);
		}

		public Sprite Sprite (string name)
		{
			return new Sprite { name = name };
		}

		public Animator Animator (GameObject go)
		{
			return Add<Animator> (go);
		}

		public AudioSource Audio (GameObject go, float clipLength, bool loop = false)
		{
			AudioSource a = Add<AudioSource> (go);
			a.clipLength = clipLength;
			a.loop = loop;
			return a;
		}

		public SphereCollider Sphere (GameObject go, float radius)
		{
			SphereCollider c = Add<SphereCollider> (go);
			c.sphereRadius = radius;
			return c;
		}

		public Collider Box (GameObject go, Vector3 size, bool trigger = false)
		{
			BoxCollider c = Add<BoxCollider> (go);
			c.size = size;
			c.isTrigger = trigger;
			return c;
		}

		public Collider Capsule (GameObject go, float radius, float height)
		{
			CapsuleCollider c = Add<CapsuleCollider> (go);
			c.capsuleRadius = radius;
			c.height = height;
			return c;
		}

		public Rigidbody Body (GameObject go, bool kinematic = false, bool gravity = true, float mass = 1)
		{
			Rigidbody rb = Add<Rigidbody> (go);
			rb.kinematic = kinematic;
			rb.gravity = gravity;
			rb.bodyMass = mass;
			return rb;
		}

		public Camera Camera (GameObject go, float fieldOfView = 60)
		{
			Camera c = Add<Camera> (go);
			c.fieldOfView = fieldOfView;
			return c;
		}

		public static void Tag (GameObject go, string tag)
		{
			go.tagName = tag;
		}

		public static void Layer (GameObject go, int layer)
		{
			go.layer = layer;
		}

		/// <summary>
		/// Each layer sets its own bit, so Mask(5) gives 32 and Mask(0, 3) gives 9. A repeated
		/// layer changes nothing.
		/// </summary>
		public static LayerMask Mask (params int[] layers)
		{
			LayerMask m = new LayerMask ();
			foreach (int l in layers)
				m.value |= 1 << l;
			return m;
		}

		public static void Scale (GameObject go, Vector3 localScale)
		{
			go.transform.scale = localScale;
		}
	}
}
