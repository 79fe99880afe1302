// Stand-in for the Unity engine: the player loop. The host builds scenes and calls Frame once per
// frame; scripts see Unity's order of Awake, OnEnable, Start, Update, coroutines and physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal bool stopped;
		internal object waitingFor;
		internal int waitFrame;
		internal double waitUntil;
		internal readonly List<Coroutine> waiters = new List<Coroutine> ();
	}

	internal static class Engine
	{
		/// <summary>
		/// Each frame advances by this fixed sixtieth of a second, scaled by timeScale, whereas
		/// Unity's deltaTime follows the real time each frame took.
		/// </summary>
		internal const float FrameTime = 1f / 60f;
		internal const float FixedStep = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		internal static int frame;
		internal static double time;
		static float fixedAccumulator;

		// Set by the host: prints log lines and builds the scene that LoadLevel names.
		internal static Action<string> output = Console.WriteLine;
		internal static Action<string> sceneLoader;
		internal static string pendingLevel;
		internal static bool quitRequested;

		internal static void Log (string line)
		{
			output (line);
		}

		internal static void Guard (Action action, string where)
		{
			try {
				action ();
			} catch (TargetInvocationException e) {
				LogException (e.InnerException, where);
			} catch (Exception e) {
				LogException (e, where);
			}
		}

		static void LogException (Exception e, string where)
		{
			Log ("Exception in " + where + ": " + e);
		}

		internal static MethodInfo FindMethod (Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (methods.TryGetValue (key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters ().Length == parameters) {
						found = m;
						break;
					}
				}
			}
			methods [key] = found;
			return found;
		}

		// ---- lifecycle ----

		internal static void QueueStart (MonoBehaviour mb)
		{
			if (!mb.started && !pendingStart.Contains (mb))
				pendingStart.Add (mb);
		}

		static IEnumerable<MonoBehaviour> Scripts (GameObject root)
		{
			foreach (Component c in root.components.ToArray ()) {
				if (c is MonoBehaviour)
					yield return (MonoBehaviour)c;
			}
			foreach (Transform child in root.transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) {
					foreach (MonoBehaviour mb in Scripts (child.gameObject))
						yield return mb;
				}
			}
		}

		// Awake (once) and OnEnable for every script that has just become active in the hierarchy.
		internal static void Activated (GameObject root, bool onlyNew = false)
		{
			foreach (MonoBehaviour mb in Scripts (root)) {
				if (mb.destroyed || !mb.gameObject.activeInHierarchy || (onlyNew && mb.awoken))
					continue;
				if (!mb.awoken) {
					mb.awoken = true;
					mb.Send ("Awake");
				}
				if (mb.isEnabled) {
					mb.Send ("OnEnable");
					QueueStart (mb);
				}
			}
		}

		// OnDisable for the scripts that leave the hierarchy, and their coroutines stop, as in Unity.
		internal static void Deactivating (GameObject root, bool wasActive)
		{
			if (!wasActive)
				return;
			foreach (MonoBehaviour mb in Scripts (root)) {
				StopCoroutines (mb);
				if (mb.awoken && mb.isEnabled)
					mb.Send ("OnDisable");
			}
		}

		static void StopCoroutines (MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (co.owner == mb) {
					co.stopped = true;
					coroutines.Remove (co);
				}
			}
		}

		// Called by the host once a scene's objects are built and their fields filled.
		internal static void SceneBuilt ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null && go.activeInHierarchy)
					Activated (go, true);
			}
		}

		internal static void UnloadScene ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				if (go.persistent || (go.transform.parent != null && go.transform.root ().gameObject.persistent))
					continue;
				if (go.transform.parent == null)
					Deactivating (go, go.activeInHierarchy);
			}
			objects.RemoveAll (go => {
				if (go.persistent || go.transform.root ().gameObject.persistent)
					return false;
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
				return true;
			});
			pendingStart.RemoveAll (mb => mb.destroyed);
			coroutines.RemoveAll (co => co.owner.destroyed);
			Physics.Reset ();
		}

		internal static void Reset ()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear ();
			coroutines.Clear ();
			pendingStart.Clear ();
			frame = 0;
			time = 0;
			fixedAccumulator = 0;
			pendingLevel = null;
			quitRequested = false;
			Time.timeScale = 1;
			Physics.gravity = new Vector3 (0, -9.81f, 0);
			Input.Reset ();
		}

		// Start for the scripts that have not had it, as before a frame's Updates and input.
		internal static void RunStarts ()
		{
			while (pendingStart.Count > 0) {
				MonoBehaviour mb = pendingStart [0];
				pendingStart.RemoveAt (0);
				if (mb.destroyed || mb.started || !mb.isEnabled || !mb.gameObject.activeInHierarchy)
					continue;
				mb.started = true;
				mb.Send ("Start");
			}
		}

		// ---- one frame ----

		internal static void Frame ()
		{
			frame++;
			float dt = FrameTime * Time.timeScale;
			Time.delta = dt;
			time += dt;

			fixedAccumulator += dt;
			while (fixedAccumulator >= FixedStep) {
				fixedAccumulator -= FixedStep;
				Physics.Step (FixedStep);
				Resume (co => co.waitingFor is WaitForFixedUpdate);
			}

			RunStarts ();
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.started && mb.isEnabled && go.activeInHierarchy)
						mb.RunUpdate ();
				}
			}

			Resume (co => !(co.waitingFor is YieldInstruction) && co.waitFrame < frame);
			Resume (co => co.waitingFor is WaitForSeconds && time >= co.waitUntil);

			foreach (GameObject go in objects.ToArray ()) {
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray ()) {
					if (c is Animator)
						((Animator)c).Advance ();
					else if (c is Animation)
						((Animation)c).Advance ();
					else if (c is AudioSource)
						((AudioSource)c).Advance ();
				}
			}

			Resume (co => co.waitingFor is WaitForEndOfFrame && co.waitFrame < frame);
			Input.EndFrame ();

			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				UnloadScene ();
				sceneLoader (level);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine ();
			co.routine = routine;
			co.owner = owner;
			coroutines.Add (co);
			Step (co);
			return co;
		}

		static void Resume (Predicate<Coroutine> ready)
		{
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (!co.done && !co.stopped && !(co.waitingFor is Coroutine) && ready (co))
					Step (co);
			}
		}

		// Runs the coroutine up to its next yield, then records what it waits for.
		static void Step (Coroutine co)
		{
			while (true) {
				bool more = false;
				try {
					more = co.routine.MoveNext ();
				} catch (Exception e) {
					LogException (e, co.owner.GetType ().Name + " coroutine");
					co.stopped = true;
					coroutines.Remove (co);
					return;
				}
				if (co.stopped)
					return;
				if (!more) {
					co.done = true;
					coroutines.Remove (co);
					foreach (Coroutine waiter in co.waiters.ToArray ()) {
						if (!waiter.stopped) {
							waiter.waitingFor = null;
							Step (waiter);
						}
					}
					return;
				}
				object current = co.routine.Current;
				co.waitingFor = current;
				co.waitFrame = frame;
				if (current is WaitForSeconds)
					co.waitUntil = time + ((WaitForSeconds)current).seconds - 1e-6;
				Coroutine child = current as Coroutine;
				if (child == null && current is IEnumerator)
					child = StartCoroutine (co.owner, (IEnumerator)current);
				if (child != null) {
					if (child.done)
						continue;
					co.waitingFor = child;
					child.waiters.Add (co);
				}
				return;
			}
		}

		// ---- Instantiate ----

		internal static GameObject Clone (GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject clone = CloneTree (source, null, map);
			foreach (Object copy in map.Values) {
				if (copy is Component && !(copy is Transform))
					Remap ((Component)copy, map);
			}
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (clone.activeInHierarchy)
				Activated (clone);
			return clone;
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (source.name, source.transform is RectTransform);
			go.activeSelf = source.activeSelf;
			go.tagName = source.tagName;
			go.layer = source.layer;
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.localPos = source.transform.localPos;
			go.transform.localRot = source.transform.localRot;
			go.transform.scale = source.transform.scale;
			if (parent != null) {
				go.transform.parentTransform = parent;
				parent.children.Add (go.transform);
			}
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component copy = (Component)Activator.CreateInstance (c.GetType (), true);
				CopyFields (c, copy);
				go.Attach (copy);
				map [c] = copy;
			}
			foreach (Transform child in source.transform.children)
				CloneTree (child.gameObject, go.transform, map);
			return go;
		}

		static IEnumerable<FieldInfo> Fields (Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(MonoBehaviour))
						continue;
					yield return f;
				}
			}
		}

		/// <summary>
		/// Every instance field is copied, private and non-serialized ones included, whereas
		/// Unity's Instantiate carries over only serialized fields. Here only ICloneable values
		/// other than strings and arrays get their own copy, so arrays and lists stay shared
		/// between source and clone, whereas Unity gives the clone its own serialized arrays and
		/// lists.
		/// </summary>
		static void CopyFields (Component from, Component to)
		{
			foreach (FieldInfo f in Fields (from.GetType ())) {
				object v = f.GetValue (from);
				if (v is ICloneable && !(v is string) && !(v is Array))
					v = ((ICloneable)v).Clone ();
				f.SetValue (to, v);
			}
		}

		// References into the copied hierarchy point at the copies, as Unity does.
		static void Remap (Component copy, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields (copy.GetType ())) {
				Object v = f.GetValue (copy) as Object;
				Object mapped;
				if (v != null && map.TryGetValue (v, out mapped))
					f.SetValue (copy, mapped);
			}
		}
	}

	internal static class TransformExtensions
	{
		internal static Transform root (this Transform t)
		{
			while (t.parent != null)
				t = t.parent;
			return t;
		}
	}
}
