// Stand-in for the Unity engine: rigid bodies, colliders, contacts and ray casts. Bodies move by their
// velocity and gravity in fixed steps; overlapping colliders send OnCollisionEnter or OnTriggerEnter
// once per contact. The only collision response is that of a moving sphere against a collider with no
// body, such as the ground: it bounces off it and friction slows it along it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Impulse,
		VelocityChange
	}

	public class PhysicMaterial : Object
	{
		internal Vector3 friction2;

		public Vector3 frictionDirection2 {
			get { return friction2; }
			set { friction2 = value; }
		}
	}

	public class Rigidbody : Component
	{
		internal Vector3 v, w;
		internal float bodyMass = 1;
		internal bool kinematic;
		internal bool gravity = true;
		Vector3 pendingVelocity, pendingForce;

		public float mass {
			get { return bodyMass; }
		}

		public bool isKinematic {
			set { kinematic = value; }
		}

		public bool useGravity {
			set { gravity = value; }
		}

		public Vector3 velocity {
			set { v = value; }
		}

		public Vector3 angularVelocity {
			set { w = value; }
		}

		public void AddForce (Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force)
				pendingForce = pendingForce + force;
			else if (mode == ForceMode.Impulse)
				pendingVelocity = pendingVelocity + force / bodyMass;
			else
				pendingVelocity = pendingVelocity + force;
		}

		public void AddForce (Vector3 force)
		{
			AddForce (force, ForceMode.Force);
		}

		internal void Integrate (float dt)
		{
			if (kinematic) {
				pendingVelocity = pendingForce = Vector3.zero;
				return;
			}
			v = v + pendingVelocity + pendingForce * (dt / bodyMass);
			if (gravity)
				v = v + Physics.gravity * dt;
			pendingVelocity = pendingForce = Vector3.zero;
			transform.position = transform.position + v * dt;
			float angle = w.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0)
				transform.rotation = Quaternion.Axis (w, angle) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		internal Vector3 center;
		internal bool isTrigger;
		// Unity's defaults for a collider with no material.
		internal float bounciness = 0, friction = 0.6f;

		internal Rigidbody body {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody> ();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		internal Vector3 worldCenter {
			get { return transform.TransformPoint (center); }
		}

		internal virtual float boundingRadius {
			get { return 0; }
		}

		// The closest point of the shape to p, in world space.
		internal virtual Vector3 Closest (Vector3 p)
		{
			return worldCenter;
		}

		internal virtual bool Ray (Ray ray, out float distance)
		{
			distance = 0;
			return false;
		}

		// A box, in the collider's own axes, given by its half extents.
		protected bool RayBox (Ray ray, Vector3 half, out float distance)
		{
			Quaternion inv = Quaternion.Inverse (transform.rotation);
			Vector3 o = inv * (ray.origin - worldCenter);
			Vector3 d = inv * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
			distance = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (ds [i]) < 1e-8) {
					if (Math.Abs (os [i]) > hs [i])
						return false;
					continue;
				}
				float t1 = (-hs [i] - os [i]) / ds [i], t2 = (hs [i] - os [i]) / ds [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			if (near > far || far < 0)
				return false;
			distance = near >= 0 ? near : far;
			return true;
		}

		protected Vector3 ClosestInBox (Vector3 p, Vector3 half)
		{
			Quaternion r = transform.rotation;
			Vector3 local = Quaternion.Inverse (r) * (p - worldCenter);
			local = new Vector3 (Mathf.Clamp (local.x, -half.x, half.x), Mathf.Clamp (local.y, -half.y, half.y), Mathf.Clamp (local.z, -half.z, half.z));
			return worldCenter + r * local;
		}

		protected static Vector3 Abs (Vector3 v)
		{
			return new Vector3 (Math.Abs (v.x), Math.Abs (v.y), Math.Abs (v.z));
		}
	}

	public class SphereCollider : Collider
	{
		internal float sphereRadius = 0.5f;

		public float radius {
			get { return sphereRadius; }
		}

		internal override float boundingRadius {
			get {
				Vector3 s = Abs (transform.lossyScale);
				return sphereRadius * Math.Max (s.x, Math.Max (s.y, s.z));
			}
		}

		internal override Vector3 Closest (Vector3 p)
		{
			Vector3 c = worldCenter;
			Vector3 d = p - c;
			return d.magnitude <= boundingRadius ? p : c + d.normalized * boundingRadius;
		}

		internal override bool Ray (Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - worldCenter;
			float b = Vector3.Dot (oc, ray.direction);
			float c = oc.sqrMagnitude - boundingRadius * boundingRadius;
			float disc = b * b - c;
			distance = 0;
			if (disc < 0)
				return false;
			float s = (float)Math.Sqrt (disc);
			distance = -b - s >= 0 ? -b - s : -b + s;
			return distance >= 0;
		}
	}

	internal class BoxCollider : Collider
	{
		internal Vector3 size = new Vector3 (1, 1, 1);

		Vector3 half {
			get {
				Vector3 s = Abs (transform.lossyScale);
				return new Vector3 (size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f;
			}
		}

		internal override float boundingRadius {
			get { return half.magnitude; }
		}

		internal override Vector3 Closest (Vector3 p)
		{
			return ClosestInBox (p, half);
		}

		internal override bool Ray (Ray ray, out float distance)
		{
			return RayBox (ray, half, out distance);
		}
	}

	// Upright (along the object's y axis), as the players' capsules are.
	internal class CapsuleCollider : Collider
	{
		internal float capsuleRadius = 0.5f;
		internal float height = 2;

		float scaledRadius {
			get {
				Vector3 s = Abs (transform.lossyScale);
				return capsuleRadius * Math.Max (s.x, s.z);
			}
		}

		float halfSegment {
			get { return Math.Max (0, height * Math.Abs (transform.lossyScale.y) * 0.5f - scaledRadius); }
		}

		internal override float boundingRadius {
			get { return halfSegment + scaledRadius; }
		}

		internal override Vector3 Closest (Vector3 p)
		{
			Vector3 axis = transform.rotation * new Vector3 (0, 1, 0);
			Vector3 c = worldCenter;
			float t = Mathf.Clamp (Vector3.Dot (p - c, axis), -halfSegment, halfSegment);
			Vector3 onAxis = c + axis * t;
			Vector3 d = p - onAxis;
			return d.magnitude <= scaledRadius ? p : onAxis + d.normalized * scaledRadius;
		}

		internal override bool Ray (Ray ray, out float distance)
		{
			return RayBox (ray, new Vector3 (scaledRadius, halfSegment + scaledRadius, scaledRadius), out distance);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		internal float circleRadius = 0.5f;

		public float radius {
			get { return circleRadius; }
		}
	}

	public class Collision
	{
		internal Collider other;

		public Collider collider {
			get { return other; }
		}
	}

	public static class Physics
	{
		static Vector3 g = new Vector3 (0, -9.81f, 0);
		static readonly HashSet<long> contacts = new HashSet<long> ();
		static readonly Dictionary<Collider, Vector3> previous = new Dictionary<Collider, Vector3> ();

		public static Vector3 gravity {
			get { return g; }
			set { g = value; }
		}

		static List<Collider> ActiveColliders ()
		{
			List<Collider> list = new List<Collider> ();
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components) {
					if (c is Collider)
						list.Add ((Collider)c);
				}
			}
			return list;
		}

		internal static void Step (float dt)
		{
			List<Collider> colliders = ActiveColliders ();
			// Each collider's place among those with a body, or -1.
			int[] bodyIndex = new int[colliders.Count];
			int bodies = 0;
			for (int j = 0; j < colliders.Count; j++) {
				bodyIndex [j] = colliders [j].body != null ? bodies++ : -1;
				if (bodyIndex [j] >= 0)
					previous [colliders [j]] = colliders [j].worldCenter;
			}
			foreach (GameObject go in Engine.objects.ToArray ()) {
				Rigidbody rb = go.GetComponent<Rigidbody> ();
				if (rb != null && go.activeInHierarchy)
					rb.Integrate (dt);
			}
			Vector3[] centers = new Vector3[colliders.Count];
			float[] reach = new float[colliders.Count];
			for (int j = 0; j < colliders.Count; j++) {
				Collider c = colliders [j];
				centers [j] = c.worldCenter;
				// A body's bounding sphere reaches as far as it moved this step.
				reach [j] = c.boundingRadius + (bodyIndex [j] >= 0 ? Vector3.Distance (previous [c], centers [j]) : 0);
			}
			// Only pairs with a body can touch, so each body's colliders are checked against the rest,
			// first by their bounding spheres. A contact is kept only while its pair touches.
			HashSet<long> touching = new HashSet<long> ();
			for (int j = 0; j < colliders.Count; j++) {
				if (bodyIndex [j] < 0)
					continue;
				for (int k = 0; k < colliders.Count; k++) {
					if (k == j || bodyIndex [k] >= 0 && bodyIndex [k] < bodyIndex [j])
						continue;
					float r = reach [j] + reach [k];
					if ((centers [j] - centers [k]).sqrMagnitude < r * r && Contact (colliders [j], colliders [k]))
						touching.Add (Key (colliders [j], colliders [k]));
				}
			}
			contacts.IntersectWith (touching);
		}

		static long Key (Collider a, Collider b)
		{
			int ha = a.GetHashCode (), hb = b.GetHashCode ();
			return ha < hb ? ((long)ha << 32) | (uint)hb : ((long)hb << 32) | (uint)ha;
		}

		static bool Moving (Collider c)
		{
			Rigidbody rb = c.body;
			return rb != null && !rb.kinematic;
		}

		// Whether the pair touches; its messages go out when it starts to.
		static bool Contact (Collider a, Collider b)
		{
			Rigidbody ra = a.body, rb = b.body;
			if (ra == rb)
				return false;
			bool trigger = a.isTrigger || b.isTrigger;
			if (trigger ? ra == null && rb == null : !Moving (a) && !Moving (b))
				return false;
			if (!Touching (a, b))
				return false;
			if (!trigger) {
				Stop (a, b);
				Stop (b, a);
			}
			if (!contacts.Add (Key (a, b)))
				return true;
			if (trigger) {
				Send (a, "OnTriggerEnter", b);
				Send (b, "OnTriggerEnter", a);
			} else {
				Send (a, "OnCollisionEnter", new Collision { other = b });
				Send (b, "OnCollisionEnter", new Collision { other = a });
			}
			return true;
		}

		static void Send (Collider target, string message, object argument)
		{
			foreach (Component c in target.gameObject.components.ToArray ()) {
				if (c is MonoBehaviour && ((MonoBehaviour)c).isEnabled)
					((MonoBehaviour)c).Send (message, argument);
			}
		}

		// Unity's default: a slower meeting does not bounce.
		const float bounceThreshold = 2;

		// A moving sphere does not pass into a collider with no body. It is put back out of the surface where it
		// first touched it, its speed into the surface is reversed and scaled by the bounciness, and friction takes speed
		// off along the surface by its share of the push, but no more than the two sevenths a sphere loses before it
		// rolls. So a ball that lands keeps running, and one that rests on the ground slows to a stop.
		static void Stop (Collider a, Collider b)
		{
			if (!(a is SphereCollider) || !Moving (a) || b.body != null)
				return;
			Vector3 clear;
			Sweep (a, b, out clear);
			Vector3 surface = b.Closest (clear);
			Vector3 normal = clear - surface;
			// A sphere whose centre is inside the shape has no side to be put back on.
			if (normal.sqrMagnitude == 0)
				return;
			normal = normal.normalized;
			Rigidbody rb = a.body;
			float depth = a.boundingRadius - Vector3.Dot (a.worldCenter - surface, normal);
			if (depth > 0)
				rb.transform.position = rb.transform.position + normal * depth;
			float into = -Vector3.Dot (rb.v, normal);
			if (into <= 0)
				return;
			float bounce = into >= bounceThreshold ? b.bounciness : 0;
			Vector3 along = rb.v + normal * into;
			float speed = along.magnitude;
			float slowed = Math.Max (speed * 5 / 7, speed - b.friction * (1 + bounce) * into);
			rb.v = (speed > 0 ? along * (slowed / speed) : Vector3.zero) + normal * (into * bounce);
		}

		static bool Touching (Collider a, Collider b)
		{
			if (b is SphereCollider && !(a is SphereCollider)) {
				Collider t = a;
				a = b;
				b = t;
			}
			if (!(a is SphereCollider))
				return Vector3.Distance (a.worldCenter, b.worldCenter) < a.boundingRadius + b.boundingRadius;
			Vector3 clear;
			return Sweep (a, b, out clear);
		}

		// A moving sphere is swept from its last position, so a fast ball cannot pass through a stump. clear is the
		// last point of the sweep that keeps clear of the other shape.
		static bool Sweep (Collider a, Collider b, out Vector3 clear)
		{
			Vector3 from, to = a.worldCenter;
			if (!previous.TryGetValue (a, out from))
				from = to;
			clear = from;
			float r = a.boundingRadius;
			// A path that keeps clear of the other shape's bounding sphere cannot touch it.
			if (DistanceToSegment (b.worldCenter, from, to) >= r + b.boundingRadius)
				return false;
			int samples = Math.Min (100, 1 + (int)(Vector3.Distance (from, to) / Math.Max (r * 0.5f, 0.005f)));
			for (int i = 0; i <= samples; i++) {
				Vector3 p = Vector3.Lerp (from, to, (float)i / samples);
				if (Vector3.Distance (p, b.Closest (p)) < r)
					return true;
				clear = p;
			}
			return false;
		}

		static float DistanceToSegment (Vector3 p, Vector3 from, Vector3 to)
		{
			Vector3 d = to - from;
			float t = d.sqrMagnitude > 0 ? Mathf.Clamp01 (Vector3.Dot (p - from, d) / d.sqrMagnitude) : 0;
			return Vector3.Distance (p, from + d * t);
		}

		static List<RaycastHit> Cast (Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit> ();
			foreach (Collider c in ActiveColliders ()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float d;
				if (c.Ray (ray, out d) && d <= maxDistance)
					hits.Add (new RaycastHit { hitCollider = c, distance = d, hitPoint = ray.origin + ray.direction * d });
			}
			hits.Sort ((x, y) => x.distance.CompareTo (y.distance));
			return hits;
		}

		public static RaycastHit[] RaycastAll (Ray ray, float maxDistance)
		{
			return Cast (ray, maxDistance, -1).ToArray ();
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = Cast (ray, maxDistance, layerMask);
			hitInfo = hits.Count > 0 ? hits [0] : new RaycastHit ();
			return hits.Count > 0;
		}

		internal static void Reset ()
		{
			contacts.Clear ();
			previous.Clear ();
		}
	}
}
