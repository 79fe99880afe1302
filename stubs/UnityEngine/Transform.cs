// Stand-in for the Unity engine: Transform and RectTransform, a hierarchy of local poses.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		internal Transform parentTransform;
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 scale = new Vector3 (1, 1, 1);

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint (localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 forward {
			get { return rotation * new Vector3 (0, 0, 1); }
		}

		internal Vector3 lossyScale {
			get {
				Vector3 s = scale;
				for (Transform p = parentTransform; p != null; p = p.parentTransform)
					s = new Vector3 (s.x * p.scale.x, s.y * p.scale.y, s.z * p.scale.z);
				return s;
			}
		}

		// Like Unity, re-parenting keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? new Vector3 (1, 1, 1) : value.lossyScale;
				scale = new Vector3 (Div (s.x, ps.x), Div (s.y, ps.y), Div (s.z, ps.z));
			}
		}

		static float Div (float a, float b)
		{
			return b == 0 ? a : a / b;
		}

		internal Vector3 TransformPoint (Vector3 p)
		{
			Vector3 q = localPos + localRot * new Vector3 (p.x * scale.x, p.y * scale.y, p.z * scale.z);
			return parentTransform == null ? q : parentTransform.TransformPoint (q);
		}

		internal Vector3 InverseTransformPoint (Vector3 w)
		{
			Vector3 q = parentTransform == null ? w : parentTransform.InverseTransformPoint (w);
			Vector3 r = Quaternion.Inverse (localRot) * (q - localPos);
			return new Vector3 (Div (r.x, scale.x), Div (r.y, scale.y), Div (r.z, scale.z));
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public int childCount {
			get { return children.Count; }
		}

		// The old name of Find: a child by name, or a path of names separated by '/'.
		public Transform FindChild (string name)
		{
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				Transform next = null;
				foreach (Transform c in t.children) {
					if (c.gameObject.name == part) {
						next = c;
						break;
					}
				}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0)
				rotation = Quaternion.LookRotation (dir);
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		public void Rotate (Vector3 eulerAngles)
		{
			localRot = localRot * Quaternion.Euler (eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Both values are only stored. In Unity, setting anchoredPosition moves the rectangle, but
		/// here neither value changes position or layout.
		/// </summary>
		internal Vector2 size;
		internal Vector2 anchored;

		public Vector2 sizeDelta {
			get { return size; }
			set { size = value; }
		}

		public Vector2 anchoredPosition {
			get { return anchored; }
			set { anchored = value; }
		}
	}
}
