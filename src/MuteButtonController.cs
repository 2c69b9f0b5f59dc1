/*
 * Mutes or unmutes all game audio through AudioListener.volume, swaps the MuteButton sprite to
 * match, and saves the choice under the PlayerPrefs key MUTE, which Start reads to restore it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteButtonController : MonoBehaviour {
	GameObject mutebutton;
	public static bool soundonoff = true;
	
	/// <summary>
	/// Index 0 is shown while muted and index 1 while sound is on.
	/// </summary>
	public Sprite[] buttonPicture = new Sprite[2];

	// Use this for initialization
	void Start () {
		mutebutton = GameObject.Find ("MuteButton");

		// GetInt returns 0 for a missing key, so a first run starts with sound on.
		if (PlayerPrefs.GetInt ("MUTE") == 1) {
			AudioListener.volume = 0;
			mutebutton.GetComponent<Image>().sprite = buttonPicture[0];
			soundonoff = false;
		} else {
			AudioListener.volume = 1;
			mutebutton.GetComponent<Image>().sprite = buttonPicture[1];
			soundonoff = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void MuteButtonDown() {
		if (soundonoff) {
			AudioListener.volume = 0;
			mutebutton.GetComponent<Image>().sprite = buttonPicture[0];
			soundonoff = false;
            PlayerPrefs.SetInt("MUTE", 1);
		} else {
			AudioListener.volume = 1;
			mutebutton.GetComponent<Image>().sprite = buttonPicture[1];
			soundonoff = true;
            PlayerPrefs.SetInt("MUTE", 0);
        }
	}
}
