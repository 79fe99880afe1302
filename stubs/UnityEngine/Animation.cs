// Stand-in for the Unity engine: Animator, the legacy Animation and AnimationCurve. Clips, with their
// lengths, the trigger or Play name that starts them, their events and the path an Animator's clip moves
// its object along, are scene data from the host.
using System.Collections.Generic;

namespace UnityEngine
{
	internal sealed class Clip
	{
		internal string state;
		internal float length = 1;
		internal string trigger;
		internal string next;
		internal bool loop;
		internal bool moves;
		internal Vector3 from, to;
		internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>> ();

		internal Clip Event (float normalizedTime, string method)
		{
			events.Add (new KeyValuePair<float, string> (normalizedTime, method));
			return this;
		}

		// The clip moves its object's local position from one point to the other over its length.
		internal Clip Move (Vector3 from, Vector3 to)
		{
			moves = true;
			this.from = from;
			this.to = to;
			return this;
		}

		// Calls the clip's events whose time lies in [from, to) on the object's scripts.
		internal void Fire (GameObject target, float from, float to)
		{
			foreach (KeyValuePair<float, string> e in events) {
				if (e.Key >= from && e.Key < to && target.activeInHierarchy)
					target.SendMessage (e.Value);
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		internal float time;

		public float normalizedTime {
			get { return time; }
		}

		public bool IsName (string name)
		{
			return state == name;
		}
	}

	public class Animator : Behaviour
	{
		internal readonly List<Clip> clips = new List<Clip> ();
		internal readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();
		internal Clip current;
		internal float normalized;
		float playSpeed = 1;

		public float speed {
			get { return playSpeed; }
			set { playSpeed = value; }
		}

		// The first clip without a trigger is the entry state.
		internal Clip AddClip (string state, float length, string trigger, string next = null, bool loop = false)
		{
			Clip c = new Clip { state = state, length = length, trigger = trigger, next = next, loop = loop };
			clips.Add (c);
			if (current == null && trigger == null)
				current = c;
			return c;
		}

		internal void Play (string state)
		{
			foreach (Clip c in clips) {
				if (c.state == state) {
					current = c;
					normalized = 0;
					return;
				}
			}
		}

		void Start (string trigger)
		{
			foreach (Clip c in clips) {
				if (c.trigger == trigger) {
					current = c;
					normalized = 0;
					parameters.Remove (trigger);
					return;
				}
			}
		}

		public void SetTrigger (string name)
		{
			parameters [name] = true;
			Start (name);
		}

		public void SetBool (string name, bool value)
		{
			parameters [name] = value;
			if (value)
				Start (name);
		}

		// A clip whose trigger is written "name=value" starts when the int is set to that value.
		public void SetInteger (string name, int value)
		{
			parameters [name] = value;
			Start (name + "=" + value);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo { state = current == null ? "" : current.state, time = normalized };
		}

		internal void Advance ()
		{
			if (current == null || !isEnabled)
				return;
			float dt = Time.deltaTime * playSpeed;
			float from = normalized;
			float to = normalized + dt / current.length;
			Clip playing = current;
			normalized = to;
			if (playing.moves)
				transform.localPosition = Vector3.Lerp (playing.from, playing.to, to);
			if (to >= 1 && (current.next != null || current.loop)) {
				playing.Fire (gameObject, from, 1.0001f);
				if (current == playing) {
					if (current.next != null)
						Play (current.next);
					else
						normalized = to - 1;
				}
				return;
			}
			playing.Fire (gameObject, from, to);
		}
	}

	public class Animation : Behaviour
	{
		internal readonly List<Clip> clips = new List<Clip> ();
		internal Clip current;
		internal float time;

		internal Clip AddClip (string name, float length)
		{
			Clip c = new Clip { state = name, length = length, trigger = name };
			clips.Add (c);
			return c;
		}

		public bool Play (string animation)
		{
			foreach (Clip c in clips) {
				if (c.state == animation) {
					current = c;
					time = 0;
					return true;
				}
			}
			return false;
		}

		internal void Advance ()
		{
			if (current == null)
				return;
			Clip playing = current;
			float from = time / playing.length;
			time += Time.deltaTime;
			float to = time / playing.length;
			if (to >= 1) {
				current = null;
				to = 1.0001f;
			}
			playing.Fire (gameObject, from, to);
		}
	}

	// Linear between keys, held flat outside them.
	public class AnimationCurve
	{
		internal readonly List<Vector2> keys = new List<Vector2> ();

		public float Evaluate (float time)
		{
			if (keys.Count == 0)
				return 0;
			if (time <= keys [0].x)
				return keys [0].y;
			for (int i = 1; i < keys.Count; i++) {
				if (time <= keys [i].x) {
					Vector2 a = keys [i - 1], b = keys [i];
					return a.y + (b.y - a.y) * (time - a.x) / (b.x - a.x);
				}
			}
			return keys [keys.Count - 1].y;
		}
	}
}
