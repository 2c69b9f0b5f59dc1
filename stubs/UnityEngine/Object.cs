// Stand-in for the Unity engine: objects, components, scripts and their coroutines, plain enough
// to run the game's scripts in a console host (see Engine.cs for the frame loop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) {
				Engine.destroyQueue.Add (go);
			}
		}

		// Clones a GameObject with its children and components; the clone joins the scene.
		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)(Object)Engine.Clone ((GameObject)(Object)original);
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			Engine.Invoke (c, "Awake");
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T> ()
		{
			List<T> list = new List<T> ();
			foreach (Component c in components) {
				if (c is T) {
					list.Add ((T)(object)c);
				}
			}
			return list.ToArray ();
		}

		// Active objects of the loaded scene only.
		public static GameObject Find (string name)
		{
			return Engine.objects.Find (go => go.name == name && go.activeInHierarchy);
		}

		// Calls the named method, private ones too, on every script of this object.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToArray ()) {
				if (value == null) {
					Engine.Invoke (c, methodName);
				} else {
					Engine.Invoke (c, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> ()
		{
			return gameObject.GetComponents<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine> ();

		// Starts a private IEnumerator method of this script by name.
		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)Engine.Invoke (this, methodName));
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine ();
			c.routine = routine;
			if (routine != null && c.Step ()) {
				coroutines.Add (c);
			}
			return c;
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float wait;
		internal bool endOfFrame;
		internal int frame;

		// Runs to the next yield; false once the routine has ended.
		internal bool Step ()
		{
			frame = Engine.frameCount;
			try {
				if (!routine.MoveNext ()) {
					return false;
				}
			} catch (Exception e) {
				Engine.Report (e);
				return false;
			}
			WaitForSeconds w = routine.Current as WaitForSeconds;
			wait = w != null ? w.seconds : 0f;
			endOfFrame = routine.Current is WaitForEndOfFrame;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	// Position is the parent's position plus localPosition; the parent's rotation and scale are
	// left out.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent { get { return parentTransform; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		// Keeps localPosition, so the child moves with its new parent.
		public void SetParent (Transform newParent)
		{
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
		}
	}
}
