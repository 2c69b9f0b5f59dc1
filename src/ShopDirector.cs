/*
 * Runs the sushi shop screen. Start loads points, the owned-sushi list, per-sushi lock states and
 * the level from PlayerPrefs, unlocks entries the level has reached, and sets up each shop slot.
 * An item button stores a pending name, price and sushi number, then opens either the purchase
 * panel or the cannot-afford panel. BuyButtonDown spends that price, appends the sushi number to
 * the owned list, marks it bought and saves everything back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShopDirector : MonoBehaviour {

	private int point;

	public GameObject pointText;
	public GameObject buyPanel;
	public GameObject notbuyPanel;
	public Button[] button = new Button[30];
	public GameObject[] panel = new GameObject[30];
	public GameObject accscore;
	public GameObject nextlvup;
	public GameObject[] sushiImage = new GameObject[30];
	private string itemname;
	private string itemnameeng;
	private int nedan;
	private int spointer;
	private int sushiNo;
	private int sushimax = 11;
	private int unlockflag;
	private int level;
	public GameObject levelText;
	public GameObject itemnameText;
	public GameObject nedanText;
	public GameObject itemnameengText;
	public GameObject[] unlockText = new GameObject[30];
	public GameObject[] boughtText = new GameObject[30];

	private AudioSource sound01; //こうにゅー
	private AudioSource sound02; //もどる
	private AudioSource sound03; //きめる

	public int[] unlocklevel = new int[30];
	public int[] mySushi = new int[30];
	/// <summary>
	/// Per-sushi state: 0 is locked, 1 is unlocked for sale and 2 is bought, as read by Start and
	/// written by BuyButtonDown.
	/// </summary>
	public int[] sushilock = new int[30];
	private int chrno;

	void Start(){
		point = PlayerPrefs.GetInt ("TOTAL POINT");
		spointer = PlayerPrefs.GetInt ("SUSHI POINTER");
		unlockflag = PlayerPrefs.GetInt ("UNLOCK FLAG");
		chrno = PlayerPrefs.GetInt ("CHR POINTER");

		buyPanel.SetActive (false);
		notbuyPanel.SetActive (false);

		//SEゲット
		AudioSource[] audioSources = GetComponents<AudioSource> ();
		// Sounds are picked by the order of the AudioSource components on this object, so at least
		// three are needed.
		sound01 = audioSources [0];
		sound02 = audioSources [1];
		sound03 = audioSources [2];

		mySushi = PlayerPrefsX.GetIntArray("SUSHI LIST");
		sushilock = PlayerPrefsX.GetIntArray ("SUSHI LOCK");

		level = PlayerPrefs.GetInt("LEVEL");
		levelText.GetComponent<Text>().text = level.ToString("D");

		// Example: at level 5, an unlocklevel[3] of 5 turns a locked sushilock[3] into 1, while
		// bought entries (2) stay as they are.
		for (int i = 0; i < sushimax; i++) {
			if (unlocklevel [i] <= level && sushilock [i] == 0) {
				sushilock [i] = 1;
			}
		}

		// Shop slots start at index 1 of the lock and level arrays, so UI slot n-1 shows sushi n.
		for (int n = 1; n < sushimax; n++) {
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				unlockText [n - 1].GetComponent<Text> ().text = "レベル" + unlocklevel [n].ToString ("D") + "で開放";
			} else {
				unlockText [n - 1].GetComponent<Text> ().text = "Unlock at level " + unlocklevel [n].ToString ("D");					
			}
		}

		for (int n = 1; n < sushimax; n++) {
			if (sushilock [n] == 0) {
				panel [n - 1].SetActive (true);
			} else if (sushilock [n] == 2) {
				panel [n - 1].SetActive (false);
				button [n - 1].interactable = false;
				boughtText [n - 1].SetActive (true);
			} else {
				panel [n - 1].SetActive (false);
			}
		}

		accscore.GetComponent<Text>().text = PlayerPrefs.GetInt("ACC SCORE").ToString("D");
		nextlvup.GetComponent<Text>().text = PlayerPrefs.GetInt("LEVELUP SCORE").ToString("D");
	}


	void Update () {
		// Redrawn every frame, so a purchase shows the new balance without a separate refresh.
		pointText.GetComponent<Text> ().text = point.ToString("D");
	}

	public void ItemButtonDown(int number){

		sound03.PlayOneShot (sound03.clip);

		// Cases not listed leave the previous name, price and sushi number in place.
		switch (number) {
		case 0:
			itemname = "えび";
			itemnameeng = "Boild shrimp";
			nedan = 100;
			sushiNo = 2;
			break;
		case 1:
			itemname = "たまご";
			itemnameeng = "Omelette";
			nedan = 100;
			sushiNo = 3;
			break;
		case 2:
			itemname = "サーモン";
			itemnameeng = "Salmon";
			nedan = 200;
			sushiNo = 4;
			break;
		case 3:
			itemname = "ネギトロ";
			itemnameeng = "Negi-toro";
			nedan = 200;
			sushiNo = 5;
			break;
		case 4:
			itemname = "ハマチ";
			itemnameeng = "Yellowtail";
			nedan = 400;
			sushiNo = 6;
			break;
		case 5:
			itemname = "トロサーモン";
			itemnameeng = "Toro salmon";
			nedan = 400;
			sushiNo = 7;
			break;
		case 6:
			itemname = "中トロ";
			itemnameeng = "Chu-toro";
			nedan = 600;
			sushiNo = 8;
			break;
		case 7:
			itemname = "イクラ";
			itemnameeng = "Salmon roe";
			nedan = 600;
			sushiNo = 9;
			break;
		case 8:
			itemname = "ウニ";
			itemnameeng = "Sea urchin";
			nedan = 800;
			sushiNo = 10;
			break;
		case 9:
			itemname = "大トロ";
			itemnameeng = "Oh-toro";
			nedan = 900;
			sushiNo = 11;
			break;
		default:
			break;

		}

		for (int i = 0; i < 10; i++) {
			sushiImage [i].SetActive (false);
		}

		// Example: 150 points against a price of 200 gives -50, so the cannot-afford panel opens
		// instead.
		if (point - nedan >= 0) {
			buyPanel.SetActive (true);
			itemnameText.GetComponent<Text> ().text = itemname;
			itemnameengText.GetComponent<Text> ().text = itemnameeng;
			nedanText.GetComponent<Text> ().text = nedan.ToString ("D");
			sushiImage [number].SetActive (true);
		} else {
			notbuyPanel.SetActive (true);
		}
	}

	public void CancelButtonDown(){
		buyPanel.SetActive (false);
	}

	public void CloseButtonDown(){
		notbuyPanel.SetActive (false);
	}

	public void BuyButtonDown(){
		// Uses the price and sushi number left by the last ItemButtonDown call.
		mySushi = PlayerPrefsX.GetIntArray("SUSHI LIST");

		sound01.PlayOneShot (sound01.clip);

		point = point - nedan;
		PlayerPrefs.SetInt ("TOTAL POINT", point);

		// The pointer is raised before the write, so with a pointer of 3 the new sushi goes to
		// index 4.
		spointer++;
		mySushi[spointer] = sushiNo;
		PlayerPrefsX.SetIntArray ("SUSHI LIST", mySushi);
		PlayerPrefs.SetInt ("SUSHI POINTER", spointer);
		button [sushiNo - 2].interactable = false;

		// Sushi number 2 maps to button 0 but to lock entry 1, matching the slot mapping in Start.
		sushilock [sushiNo - 1] = 2;
		boughtText [sushiNo -2].SetActive (true);
		PlayerPrefsX.SetIntArray ("SUSHI LOCK", sushilock);

		buyPanel.SetActive (false);

	}

	public void PushBackButton(){   
		sound02.PlayOneShot (sound02.clip);
		StartCoroutine ("Gohome");   											
	}

	private IEnumerator Gohome() {
		// The half-second wait comes between the back sound starting and the scene change.
		yield return new WaitForSeconds(0.5f);
		UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScene");
	}

}
