// Stand-in for the Unity engine: time, random numbers, input, the application and device, logs
// and saved preferences. What a phone would report is set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed)
		{
			random = new System.Random (seed);
		}

		// max is exclusive.
		public static int Range (int min, int max)
		{
			return max > min ? random.Next (min, max) : min;
		}

		// Both ends inclusive.
		public static float Range (float min, float max)
		{
			return min + (float)(random.Next () / (double)(int.MaxValue - 1)) * (max - min);
		}
	}

	// The host sets the mouse and keys for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static bool down, held, up;

		public static void SetMouse (bool down, bool held, bool up, Vector3 position)
		{
			Input.down = down;
			Input.held = held;
			Input.up = up;
			mousePosition = position;
		}

		public static void PressKey (KeyCode key)
		{
			keys.Add (key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keys.Contains (key);
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && down;
		}

		/// <summary>
		/// Only button 0 is ever reported here, where Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton (int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && up;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static event Action quitting;

		/// <summary>
		/// This is the working directory of the host process, unlike Unity, which gives a
		/// per-application data folder.
		/// </summary>
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory (); } }

		public static void OpenURL (string url)
		{
			Debug.Log ("[open url] " + url);
		}

		/// <summary>
		/// Only a log line is written; no image file is made, unlike Unity.
		/// </summary>
		public static void CaptureScreenshot (string filename)
		{
			Debug.Log ("[screenshot] " + filename);
		}

		/// <summary>
		/// The process keeps running and only the quitting event fires, where a Unity player would
		/// exit.
		/// </summary>
		public static void Quit ()
		{
			Debug.Log ("[quit]");
			if (quitting != null) {
				quitting ();
			}
		}
	}

	public static class Screen
	{
		public static bool fullScreen;
		public static ScreenOrientation orientation;
	}

	public static class Handheld
	{
		public static void Vibrate ()
		{
			Debug.Log ("[vibrate]");
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class WWW
	{
		public static string EscapeURL (string s)
		{
			return Uri.EscapeDataString (s);
		}
	}

	// Kept in a JSON file named by PLAYERPREFS_FILE (default playerprefs.json), loaded at start
	// and written on Save.
	public static class PlayerPrefs
	{
		public class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int> ();
			public Dictionary<string, float> floats = new Dictionary<string, float> ();
			public Dictionary<string, string> strings = new Dictionary<string, string> ();
		}

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		static readonly string path = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.json";
		static Store store = File.Exists (path) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (path), options) : new Store ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return store.ints.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0f)
		{
			float value;
			return store.floats.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			string value;
			return store.strings.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			store.ints [key] = value;
		}

		public static void SetFloat (string key, float value)
		{
			store.floats [key] = value;
		}

		public static void SetString (string key, string value)
		{
			store.strings [key] = value;
		}

		public static void DeleteAll ()
		{
			store = new Store ();
		}

		public static void Save ()
		{
			File.WriteAllText (path, JsonSerializer.Serialize (store, options));
		}
	}

	// There is no Android here: each call prints its class and method.
	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
		}

		public void Call (string methodName, params object[] args)
		{
			Debug.Log ("[android] " + className + "." + methodName);
		}

		/// <summary>
		/// The field is never read: the result is a new AndroidJavaObject named after the class and
		/// field, and the cast fails for any T that is not an AndroidJavaObject, where Unity
		/// returns the field's value.
		/// </summary>
		public T GetStatic<T> (string fieldName)
		{
			return (T)(object)new AndroidJavaObject (className + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}
	}
}
