// The console host: plays the engine's part. It builds each scene in code (Scenes.cs), runs
// frames of 1/60 s and takes the player's touches and presses as typed commands, one a line.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	static bool quit;

	public static void Main ()
	{
		Scenes.Register ();
		Application.quitting += () => quit = true;
		SceneManager.LoadScene ("TitleScene");
		// Two frames of 1/60 s, as the tests' Load also runs, are enough to build the title scene
		// and start its scripts before the first prompt.
		Engine.Run (2f / 60f);
		Console.WriteLine ("Commands: run SECONDS, screen, click OBJECT METHOD [ARG], swipe left|right, tap, key escape, type TEXT, dialog yes|no, platform android|desktop, language japanese|english, network on|off, quit");
		string line;
		// The loop ends on the quit command, on Application.quitting, or when input runs out and
		// ReadLine gives null.
		while (!quit && (line = Console.ReadLine ()) != null) {
			// Redirected input is not echoed by the console, so each command is printed before its
			// output to keep a readable transcript.
			if (Console.IsInputRedirected) {
				Console.WriteLine ("> " + line);
			}
			try {
				Command (line);
			} catch (Exception e) {
				// A failing command, such as "run abc" where float.Parse throws, prints only the
				// message and the loop goes on reading.
				Console.WriteLine (e.Message);
			}
		}
		// Reached however the loop ended, so prefs set during the session are saved once here.
		PlayerPrefs.Save ();
	}

	public static void Command (string line)
	{
		// Runs of spaces give no empty words, so a blank line has no words and falls to the ""
		// case, which does nothing.
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// With no second word arg is "", so "run" alone makes float.Parse throw; Play.Do calls
		// Command with no catch, so in the tests that exception reaches the test.
		string arg = words.Length > 1 ? words [1] : "";
		switch (words.Length == 0 ? "" : words [0]) {
		case "":
			break;
		case "run":
			Engine.Run (float.Parse (arg));
			break;
		case "screen":
			Screen ();
			break;
		case "click":
			Click (arg, words.Length > 2 ? words [2] : "", words.Length > 3 ? words [3] : null);
			// One frame after the call lets the handler's effects, such as a scene load, show
			// before the next command.
			Engine.Frame ();
			break;
		case "swipe":
			// Only "left" moves left; any other word, "up" included, swipes 200 to the right.
			Touch (arg == "left" ? -200f : 200f);
			break;
		case "tap":
			Touch (0f);
			break;
		case "key":
			// Escape is pressed whatever word follows "key".
			Input.PressKey (KeyCode.Escape);
			Engine.Frame ();
			break;
		case "type":
			// The first active object with an InputField, in Engine.objects order, gets the text.
			InputField field = Engine.objects.Find (go => go.activeInHierarchy && go.GetComponent<InputField> () != null)?.GetComponent<InputField> ();
			if (field == null) {
				Console.WriteLine ("No input field is open.");
			} else {
				// Words after "type" are rejoined with single spaces: "type  Sushi   Cat" sets
				// "Sushi Cat", and "type" alone sets "".
				field.text = string.Join (" ", words, 1, words.Length - 1);
				Engine.Frame ();
			}
			break;
		case "dialog":
			if (!DialogManager.Instance.Answer (arg == "yes")) {
				Console.WriteLine ("No dialog is open.");
			}
			break;
		case "platform":
			// As with language and network below, any word but the one tested picks the other
			// value.
			Application.platform = arg == "android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
			break;
		case "language":
			Application.systemLanguage = arg == "japanese" ? SystemLanguage.Japanese : SystemLanguage.English;
			break;
		case "network":
			Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			break;
		case "quit":
			quit = true;
			break;
		default:
			Console.WriteLine ("Unknown command: " + words [0]);
			break;
		}
	}

	// Press, drag and release over three frames, then a few more for the lane move.
	static void Touch (float dx)
	{
		// Tap passes dx 0, so press and release land on the same point.
		Vector3 start = new Vector3 (500f, 500f, 0f);
		Vector3 end = new Vector3 (500f + dx, 500f, 0f);
		Input.SetMouse (true, true, false, start);
		Engine.Frame ();
		Input.SetMouse (false, true, false, end);
		Engine.Frame ();
		Input.SetMouse (false, false, true, end);
		// At 1/60 s a frame, 0.1 s is about six more frames.
		Engine.Run (0.1f);
	}

	// Calls a public method of a script on the named object, with an int or string argument.
	static void Click (string objectName, string methodName, string arg)
	{
		GameObject go = GameObject.Find (objectName);
		if (go == null) {
			Console.WriteLine ("No active object named " + objectName + ".");
			return;
		}
		// Scripts are tried in component order and the first with a public method of that name is
		// called; an overloaded name makes GetMethod throw, and the caller's catch prints it.
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour> ()) {
			MethodInfo m = mb.GetType ().GetMethod (methodName);
			if (m != null) {
				int number;
				// "3" becomes the int 3 and anything else stays a string, so a method taking a
				// string cannot be given "3"; then Invoke throws ArgumentException, which is not
				// caught here.
				object value = int.TryParse (arg, out number) ? number : arg;
				try {
					// A parameterless method is called with no arguments, ignoring any arg given.
					m.Invoke (mb, m.GetParameters ().Length == 0 ? null : new[] { value });
				} catch (TargetInvocationException e) {
					// An exception inside the called method is printed in full; the click command
					// still runs its frame afterwards.
					Console.WriteLine (e.InnerException);
				}
				return;
			}
		}
		Console.WriteLine ("No method " + methodName + " on " + objectName + ".");
	}

	// A holder of models or pages shows the child in the middle of the screen.
	public static Transform Middle (Transform holder)
	{
		Transform shown = null;
		for (int i = 0; i < holder.childCount; i++) {
			Transform child = holder.GetChild (i);
			// The child with x nearest 0 wins, and ties keep the earlier child: at x -10, 3 and -3
			// the one at 3 is chosen; with no child activeSelf the result is null.
			if (child.gameObject.activeSelf && (shown == null || Math.Abs (child.position.x) < Math.Abs (shown.position.x))) {
				shown = child;
			}
		}
		return shown;
	}

	// What a player would see: the sound when muted; the texts, panels and buttons that are shown,
	// with their pictures, colours and states; in the game the objects that move or can be touched,
	// the road, the camera, the lights and the playing effects; the open dialog and what the
	// directors' buttons do.
	static void Screen ()
	{
		Console.WriteLine ("== " + SceneManager.GetActiveScene ().name + " ==");
		if (AudioListener.volume != 1f) {
			Console.WriteLine ("volume " + AudioListener.volume);
		}
		foreach (GameObject go in Engine.objects) {
			// An x scale of 0 counts as hidden.
			if (!go.activeInHierarchy || go.transform.localScale.x == 0f) {
				continue;
			}
			if (go.GetComponent<Graphic> () == null && go.GetComponent<Selectable> () == null) {
				Transform shown = Middle (go.transform);
				// A holder is printed only when it carries no script, so objects that run code are
				// not listed as holders.
				if (shown != null && go.GetComponent<MonoBehaviour> () == null) {
					Console.WriteLine (go.name + ": " + shown.gameObject.name);
				}
				continue;
			}
			Text text = go.GetComponent<Text> ();
			InputField field = go.GetComponent<InputField> ();
			Image image = go.GetComponent<Image> ();
			Selectable selectable = go.GetComponent<Selectable> ();
			string line = "[" + go.name + "]";
			// An empty Text falls through to the input field's text, then to the bracketed name.
			if (text != null && text.text != "") {
				line = go.name + ": " + text.text.Replace ("\n", " ");
			} else if (field != null) {
				line = go.name + ": [" + field.text + "]";
			}
			if (text != null && !text.color.Equals (Color.white)) {
				line += " colour " + text.color;
			}
			if (image != null && image.sprite != null) {
				line += " picture " + image.sprite.name;
			}
			if (selectable is Toggle) {
				line += ((Toggle)selectable).isOn ? " on" : " off";
			}
			if (selectable != null && !selectable.interactable) {
				line += " disabled";
			}
			Console.WriteLine (line);
		}
		foreach (GameObject go in Engine.objects) {
			if (!go.activeInHierarchy) {
				continue;
			}
			Collider collider = go.GetComponent<Collider> ();
			Camera camera = go.GetComponent<Camera> ();
			Light light = go.GetComponent<Light> ();
			ParticleSystem effect = go.GetComponent<ParticleSystem> ();
			// && binds tighter than ||, so the collider test needs both enabled and a nonzero x
			// scale; a Rigidbody or a highway name alone is enough.
			if (go.GetComponent<Rigidbody> () != null || collider != null && collider.enabled && go.transform.localScale.x != 0f || go.name == "Highway1" || go.name == "Highway2") {
				Console.WriteLine (go.name + (go.tag == "Untagged" ? "" : " [" + go.tag + "]") + " at " + go.transform.position);
			}
			if (camera != null) {
				Console.WriteLine (go.name + " at " + go.transform.position + " angles " + go.transform.localEulerAngles);
			}
			if (light != null) {
				Console.WriteLine (go.name + " at " + go.transform.position + " colour " + light.color);
			}
			if (effect != null && effect.isPlaying) {
				Console.WriteLine (go.name + " playing");
			}
		}
		if (DialogManager.Instance.OpenMessage != null) {
			Console.WriteLine ("dialog: " + DialogManager.Instance.OpenMessage);
		}
		foreach (GameObject go in Engine.objects) {
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour> ()) {
				string buttons = "";
				// DeclaredOnly leaves out inherited members such as StartCoroutine, so only the
				// script's own public methods are listed, one line per script.
				foreach (MethodInfo m in mb.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					buttons += " " + m.Name;
				}
				// The ad stand-ins are not buttons.
				if (go.activeInHierarchy && buttons != "" && !go.name.StartsWith ("Adfurikun")) {
					Console.WriteLine ("click " + go.name + ":" + buttons);
				}
			}
		}
	}
}
