/*
 * Loads the title scene half a second after PushBackButton starts the Gohome coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BackButtonController : MonoBehaviour {

	public void PushBackButton()
	{
		StartCoroutine("Gohome");
	}

	IEnumerator Gohome()
	{
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("TitleScene");

		yield break;
	}

}
