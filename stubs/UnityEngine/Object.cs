// Stand-in for the Unity engine: Object, Component, Behaviour, MonoBehaviour and GameObject.
// It holds the members the game's scripts use and the lifecycle they rely on; the host builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName;
		internal bool destroyed;

		public string name {
			get {
				Component c = this as Component;
				return c != null && c.owner != null ? c.owner.objectName : objectName;
			}
			set { objectName = value; }
		}

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		// As in Unity, an object whose scene has ended compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aGone = !a, bGone = !b;
			if (aGone || bGone)
				return aGone && bGone;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return (T[])FindObjectsOfType (typeof(T));
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType (c) && (!(c is Behaviour) || ((Behaviour)c).enabled))
						found.Add (c);
				}
			}
			Array result = Array.CreateInstance (type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue (found [i], i);
			return (Object[])result;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject clone = Engine.Clone (source, position, rotation);
			if (original is Component)
				return clone.components [source.components.IndexOf ((Component)original)];
			return clone;
		}

		public override string ToString ()
		{
			return objectName + " (" + GetType ().Name + ")";
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public string tag {
			get { return owner.tag; }
		}

		public Rigidbody rigidbody {
			get { return owner.GetComponent<Rigidbody> (); }
		}

		public T GetComponent<T> ()
		{
			return owner.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			owner.CollectInChildren (found, false);
			return found.ToArray ();
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && owner != null && owner.activeInHierarchy && mb.awoken) {
					if (value) {
						mb.Send ("OnEnable");
						Engine.QueueStart (mb);
					} else {
						mb.Send ("OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal Action update;
		internal bool updateLooked;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartCoroutine (this, routine);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			MethodInfo m = Engine.FindMethod (GetType (), methodName, 0);
			return Engine.StartCoroutine (this, (IEnumerator)m.Invoke (this, null));
		}

		// Calls a message method (private or public, found by name) if this script has one.
		internal bool Send (string message, params object[] args)
		{
			MethodInfo m = Engine.FindMethod (GetType (), message, args.Length);
			if (m == null)
				return false;
			Engine.Guard (() => m.Invoke (this, args.Length == 0 ? null : args), GetType ().Name + "." + message);
			return true;
		}

		internal void RunUpdate ()
		{
			if (!updateLooked) {
				updateLooked = true;
				MethodInfo m = Engine.FindMethod (GetType (), "Update", 0);
				if (m != null)
					update = (Action)Delegate.CreateDelegate (typeof(Action), this, m);
			}
			if (update != null)
				Engine.Guard (update, GetType ().Name + ".Update");
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		internal string tagName = "Untagged";
		internal int layer;
		internal bool persistent;
		Transform trans;

		/// <summary>
		/// Unlike Unity, whose public constructors let scripts create a GameObject, this one is
		/// internal. Only the stub engine builds objects, each starting with a Transform, or a
		/// RectTransform when rect is set, as its first component.
		/// </summary>
		internal GameObject (string name, bool rect)
		{
			objectName = name;
			trans = rect ? new RectTransform () : new Transform ();
			Attach (trans);
			Engine.objects.Add (this);
		}

		internal void Attach (Component c)
		{
			c.owner = this;
			c.objectName = objectName;
			components.Add (c);
		}

		public Transform transform {
			get { return trans; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		/// <summary>
		/// Read-only in this stub, while Unity lets scripts set a tag. The value is kept in
		/// tagName, which starts as Untagged.
		/// </summary>
		public string tag {
			get { return tagName; }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer> (); }
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			bool wasActive = activeInHierarchy;
			if (!value)
				Engine.Deactivating (this, wasActive);
			activeSelf = value;
			if (value && activeInHierarchy)
				Engine.Activated (this);
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public T GetComponentInChildren<T> ()
		{
			List<T> found = new List<T> ();
			CollectInChildren (found, false);
			return found.Count > 0 ? found [0] : default(T);
		}

		internal void CollectInChildren<T> (List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components) {
				if (c is T)
					found.Add ((T)(object)c);
			}
			foreach (Transform child in trans.children)
				child.gameObject.CollectInChildren (found, includeInactive);
		}

		public void SendMessage (string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.Send (methodName))
					received = true;
			}
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + objectName);
		}
	}
}
