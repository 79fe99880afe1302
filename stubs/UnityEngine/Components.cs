// Stand-in for the Unity engine: camera, renderers, assets, particles, audio and the navigation agent.
// Nothing is drawn or heard; the values are kept so the scripts and the host can read them back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// A perspective camera looking along its transform's forward axis.
	public class Camera : Behaviour
	{
		internal float fieldOfView = 60;

		float tanHalf {
			get { return (float)Math.Tan (fieldOfView * Mathf.Deg2Rad * 0.5f); }
		}

		float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			float x = (position.x / Screen.width * 2 - 1) * tanHalf * aspect;
			float y = (position.y / Screen.height * 2 - 1) * tanHalf;
			return new Ray (transform.position, transform.rotation * new Vector3 (x, y, 1));
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 local = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float x = local.x / (local.z * tanHalf * aspect);
			float y = local.y / (local.z * tanHalf);
			return new Vector3 ((x + 1) * 0.5f * Screen.width, (y + 1) * 0.5f * Screen.height, local.z);
		}
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class ScriptableObject : Object
	{
	}

	public class GUISkin : ScriptableObject
	{
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();

		public void SetTexture (string propertyName, Texture texture)
		{
			textures [propertyName] = texture;
		}
	}

	public class Renderer : Component
	{
		internal bool visible = true;
		internal Material assigned;

		public bool enabled {
			get { return visible; }
			set { visible = value; }
		}

		public Material material {
			get {
				if (assigned == null)
					assigned = new Material { name = name };
				return assigned;
			}
			set { assigned = value; }
		}
	}

	public class TrailRenderer : Renderer
	{
		internal float trailTime = 1;

		public float time {
			get { return trailTime; }
			set { trailTime = value; }
		}
	}

	public class ParticleSystem : Component
	{
		internal bool playing;

		public void Play ()
		{
			playing = true;
		}

		public void Stop ()
		{
			playing = false;
		}
	}

	// Playback runs in real time, unaffected by timeScale. isPlaying ends after the clip length that
	// the scene gives, unless the source loops; a source with no clip does not play.
	public class AudioSource : Behaviour
	{
		internal float clipLength;
		internal bool loop;
		internal bool playing;
		internal float position;
		float vol = 1;
		float pitchValue = 1;

		public void Play ()
		{
			playing = clipLength > 0;
			position = 0;
		}

		public void Stop ()
		{
			playing = false;
		}

		public bool isPlaying {
			get { return playing; }
		}

		public float volume {
			get { return vol; }
			set { vol = Mathf.Clamp01 (value); }
		}

		public float pitch {
			get { return pitchValue; }
			set { pitchValue = value; }
		}

		internal void Advance ()
		{
			if (!playing)
				return;
			position += Engine.FrameTime * Math.Abs (pitchValue);
			if (position >= clipLength) {
				if (loop)
					position -= clipLength;
				else
					playing = false;
			}
		}
	}

	// Agent movement itself is driven by the game's own code; the agent holds its settings.
	public class NavMeshAgent : Behaviour
	{
		internal float agentSpeed = 3.5f;
		internal float agentAcceleration = 8;
		internal float stopping;
		internal bool stopped;

		public float speed {
			get { return agentSpeed; }
			set { agentSpeed = value; }
		}

		public float acceleration {
			get { return agentAcceleration; }
			set { agentAcceleration = value; }
		}

		public float stoppingDistance {
			get { return stopping; }
		}

		public void Stop ()
		{
			stopped = true;
		}
	}
}
