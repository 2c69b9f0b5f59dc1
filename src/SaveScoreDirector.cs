using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// SaveScore scene: saves the new high score under the typed name, then shows the results.
/// </summary>
public class SaveScoreDirector : MonoBehaviour {

	public SaveScore saveScore;

	public void SaveButtonDown () {
		string name = InputManager.InputString ();
		// LeaderBoardManager shows this name beside the player's own rank.
		PlayerPrefs.SetString ("PLAYER NAME", name);
		saveScore.save (name, GameDirector.GetScore (), GameDirector.GetMaxSpeed (), GameDirector.GetDistance (),
			PlayerPrefs.GetInt ("MY CHR"), PlayerPrefs.GetInt ("LEVEL"), Application.systemLanguage.ToString ());
		SceneManager.LoadScene ("GameoverScene");
	}
}
