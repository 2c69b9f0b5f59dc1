// Stand-in for the Unity engine: physics, camera, light, particles, audio and other built-in
// components, as plain data with the few calls the scripts make.
using System;

namespace UnityEngine
{
	// No gravity. AddForce, as Unity's default force mode, adds force times the fixed time step
	// over mass to velocity on each call, whatever the frame rate.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;

		public void AddForce (float x, float y, float z)
		{
			velocity += new Vector3 (x, y, z) * (Time.fixedDeltaTime / mass);
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;

		internal abstract Vector3 Extents ();

		internal Vector3 Scaled (Vector3 v)
		{
			Vector3 s = transform.localScale;
			return new Vector3 (Math.Abs (v.x * s.x), Math.Abs (v.y * s.y), Math.Abs (v.z * s.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 Extents ()
		{
			return Scaled (size * 0.5f);
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;

		internal override Vector3 Extents ()
		{
			return Scaled (new Vector3 (radius, height / 2f, radius));
		}
	}

	public class Camera : Behaviour
	{
		// The active object tagged MainCamera.
		public static Camera main {
			get {
				GameObject go = Engine.objects.Find (o => o.tag == "MainCamera" && o.activeInHierarchy);
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		internal float sizeMultiplier = 1f;

		public struct MainModule
		{
			internal ParticleSystem system;

			public float startSizeMultiplier {
				get { return system.sizeMultiplier; }
				set { system.sizeMultiplier = value; }
			}
		}

		public MainModule main { get { return new MainModule { system = this }; } }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		// There is no sound here.
		public void Play ()
		{
		}

		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Animator : Behaviour
	{
	}

	public class Sprite : Object
	{
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
