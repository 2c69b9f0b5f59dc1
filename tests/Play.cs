// The tests play the game as the host does: its scene builders, its commands and frames of
// 1/60 s. The scripts keep static state, so the tests run one at a time, each from a clean
// PlayerPrefs and ranking store.
using System;
using System.IO;
using NCMB;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play
{
	static readonly string folder = Path.Combine (Path.GetTempPath (), "sushi-tests-" + Environment.ProcessId);
	protected readonly StringWriter output = new StringWriter ();

	static Play ()
	{
		Directory.CreateDirectory (folder);
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (folder, "playerprefs.json"));
		Environment.SetEnvironmentVariable ("NCMB_STORE", Path.Combine (folder, "ncmb-store.json"));
		Scenes.Register ();
	}

	protected Play ()
	{
		// The last test's scene is left behind, not run.
		Engine.objects.Clear ();
		PlayerPrefs.DeleteAll ();
		File.Delete (Path.Combine (folder, "ncmb-store.json"));
		UnityEngine.Random.InitState (1);
		Time.timeScale = 1f;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.systemLanguage = SystemLanguage.English;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		DialogManager.Instance.Answer (false);
		Console.SetOut (output);
	}

	// Loads a scene and runs the frames that build it and start its scripts.
	protected static void Load (string scene)
	{
		SceneManager.LoadScene (scene);
		Engine.Run (2f / 60f);
	}

	// A line typed into the host.
	protected static void Do (string line)
	{
		Program.Command (line);
	}

	protected static string Scene { get { return SceneManager.GetActiveScene ().name; } }

	// Whether the named object is shown.
	protected static bool Shown (string name)
	{
		return GameObject.Find (name) != null;
	}

	protected static string TextOf (string name)
	{
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	// The picture on rating star n.
	protected static string Star (int n)
	{
		return GameObject.Find ("button" + n).GetComponent<Image> ().sprite.name;
	}

	protected static T Script<T> () where T : MonoBehaviour
	{
		return GameObject.Find (typeof(T).Name).GetComponent<T> ();
	}
}
