// Stand-in for the Unity engine's player loop: the host calls Frame() for each frame of 1/60 s.
// A scene load asked for in the frame before, Start, physics and triggers, Update, coroutines,
// then destroys at the end of the frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> destroyQueue = new List<GameObject> ();
		internal static int frameCount;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static string lastError;

		public static void Frame ()
		{
			frameCount++;
			// Every frame lasts exactly 1/60 s scaled by timeScale, unlike Unity, where deltaTime
			// is the measured time of the last frame.
			Time.deltaTime = Time.timeScale / 60f;
			SceneManagement.SceneManager.LoadPending ();
			foreach (MonoBehaviour mb in Scripts ()) {
				if (!mb.started) {
					mb.started = true;
					Invoke (mb, "Start");
				}
			}
			// Physics runs once per frame using deltaTime, unlike Unity, which steps physics on
			// its own fixed time step.
			Physics ();
			foreach (MonoBehaviour mb in Scripts ()) {
				if (mb.started) {
					Invoke (mb, "Update");
				}
			}
			List<MonoBehaviour> running = Scripts (false);
			foreach (MonoBehaviour mb in running) {
				foreach (Coroutine c in mb.coroutines.ToArray ()) {
					if (c.endOfFrame || c.frame == frameCount) {
						continue;
					}
					c.wait -= Time.deltaTime;
					if (c.wait <= 0f && !c.Step ()) {
						mb.coroutines.Remove (c);
					}
				}
			}
			foreach (MonoBehaviour mb in running) {
				foreach (Coroutine c in mb.coroutines.ToArray ()) {
					if (c.endOfFrame && !c.Step ()) {
						mb.coroutines.Remove (c);
					}
				}
			}
			foreach (GameObject go in destroyQueue) {
				Remove (go);
			}
			destroyQueue.Clear ();
			Input.SetMouse (false, false, false, Input.mousePosition);
			Input.keys.Clear ();
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < (int)Math.Round (seconds * 60f); i++) {
				Frame ();
			}
		}

		// Takes an object and its children out of the scene to serve as a prefab.
		public static GameObject Prefab (GameObject go)
		{
			objects.Remove (go);
			foreach (Transform child in go.transform.children) {
				Prefab (child.gameObject);
			}
			return go;
		}

		internal static void Remove (GameObject go)
		{
			go.destroyed = true;
			objects.Remove (go);
			go.transform.SetParent (null);
			foreach (Transform child in go.transform.children.ToArray ()) {
				Remove (child.gameObject);
			}
		}

		internal static void Clear ()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
			}
			objects.Clear ();
			destroyQueue.Clear ();
			touching.Clear ();
		}

		static List<MonoBehaviour> Scripts (bool enabledOnly = true)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ()) {
				if (go.activeInHierarchy) {
					foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour> ()) {
						if (mb.enabled || !enabledOnly) {
							list.Add (mb);
						}
					}
				}
			}
			return list;
		}

		// Rigidbodies move by velocity; enabled colliders that newly overlap get OnTriggerEnter.
		static void Physics ()
		{
			List<Collider> colliders = new List<Collider> ();
			foreach (GameObject go in objects) {
				if (go.activeInHierarchy) {
					Rigidbody rb = go.GetComponent<Rigidbody> ();
					if (rb != null) {
						go.transform.position += rb.velocity * Time.deltaTime;
					}
					Collider col = go.GetComponent<Collider> ();
					if (col != null && col.enabled) {
						colliders.Add (col);
					}
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					// Any two enabled colliders that overlap get OnTriggerEnter on both sides,
					// with no trigger flag or Rigidbody needed. Unity calls it only when one of
					// the pair is a trigger and at least one has a Rigidbody.
					if (Overlap (a, b)) {
						now.Add ((a, b));
						if (!touching.Contains ((a, b))) {
							a.gameObject.SendMessage ("OnTriggerEnter", b);
							b.gameObject.SendMessage ("OnTriggerEnter", a);
						}
					}
				}
			}
			touching = now;
		}

		/// <summary>
		/// Boxes are tested axis-aligned and rotation is ignored, unlike Unity, which tests each
		/// collider's rotated shape.
		/// </summary>
		static bool Overlap (Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			Vector3 ea = a.Extents (), eb = b.Extents ();
			return Math.Abs (d.x) < ea.x + eb.x && Math.Abs (d.y) < ea.y + eb.y && Math.Abs (d.z) < ea.z + eb.z;
		}

		internal static GameObject Clone (GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object> ();
			GameObject clone = CloneObject (original, null, map);
			foreach (KeyValuePair<object, object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					for (Type t = pair.Key.GetType (); t != typeof(Component); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							object value = f.GetValue (pair.Key);
							object mapped;
							if (value != null && map.TryGetValue (value, out mapped)) {
								value = mapped;
							}
							f.SetValue (pair.Value, value);
						}
					}
				}
			}
			foreach (KeyValuePair<object, object> pair in map) {
				if (pair.Value is MonoBehaviour) {
					MonoBehaviour mb = (MonoBehaviour)pair.Value;
					mb.started = false;
					mb.coroutines = new List<Coroutine> ();
					Invoke (mb, "Awake");
				}
			}
			return clone;
		}

		static GameObject CloneObject (GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject (original.name + "(Clone)");
			go.tag = original.tag;
			go.SetActive (original.activeSelf);
			go.transform.SetParent (parent);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.localEulerAngles = original.transform.localEulerAngles;
			map [original] = go;
			map [original.transform] = go.transform;
			foreach (Component c in original.components) {
				Component copy = (Component)Activator.CreateInstance (c.GetType ());
				copy.gameObject = go;
				go.components.Add (copy);
				map [c] = copy;
			}
			foreach (Transform child in original.transform.children) {
				CloneObject (child.gameObject, go.transform, map);
			}
			return go;
		}

		// Calls a method of a script by name, private ones too; an exception is printed and the
		// frame goes on.
		internal static object Invoke (object target, string methodName, params object[] args)
		{
			MethodInfo m = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters ().Length != args.Length) {
				return null;
			}
			try {
				return m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
				return null;
			}
		}

		// Prints an exception, once while it repeats.
		internal static void Report (Exception e)
		{
			string message = e.GetType ().Name + ": " + e.Message;
			if (message != lastError) {
				Console.WriteLine (message + "\n" + e.StackTrace);
				lastError = message;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		// Scenes are not files here: the host registers a builder for each scene name.
		public static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static string active = "";
		static string pending;

		public static void LoadScene (string sceneName)
		{
			pending = sceneName;
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { name = active };
		}

		internal static void LoadPending ()
		{
			if (pending == null) {
				return;
			}
			Engine.Clear ();
			active = pending;
			pending = null;
			Debug.Log ("[scene] " + active);
			builders [active] ();
		}
	}
}
