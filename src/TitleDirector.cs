/*
 * Runs the title screen: on first launch it seeds PlayerPrefs with a one-sushi collection and
 * default progress, then loads the owned sushi list and lays those models along sushibase so the
 * saved slot sits at the base origin. Update slides the base 2 units per arrow press and hides an
 * arrow at either end, while button handlers open the password, option, rating and quit windows.
 * Owned ids flow from "SUSHI LIST" into sushizyun and out through StartButtonDown as "MY CHR", and
 * a reward sushi is appended after a correct password. Scene changes and windows that follow a
 * click sound are delayed half a second by coroutines started by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleDirector : MonoBehaviour {

	enum SCENE_STATE
	{
		MAIN,// メイン
		QUIT_WAIT,//終了選択中
		QUIT,//終了
		END,//終了
	}

	private float timer;
	private int waitingTime;
	private int testnum;
	string password01;
	string inputpassword;

	public GameObject passWindow;
	public GameObject passmissWindow;
	public GameObject passokWindow;
	public GameObject optionWindow;
	public GameObject pwButton;
	public GameObject sushibase;
	/// <summary>
	/// One-based slot of the selected sushi; Start, the arrow buttons and StartButtonDown treat it
	/// as a position between chrmin and chrmax, so slot 1 is list index 0.
	/// </summary>
	private int chrno=1;
	private int chrmax=1;
	private int chrmin = 1;
	/// <summary>
	/// Indexed by sushi id minus one, because the ids stored in the lists start at 1: id 12 uses
	/// element 11.
	/// </summary>
	public GameObject[] sushiobj = new GameObject[30];
	private bool chrmoveright;
	private bool chrmoveleft;
	/// <summary>
	/// Owned sushi ids in display order, loaded from "SUSHI LIST"; slot i holds the sushi shown at
	/// x = 2 * i on the base.
	/// </summary>
	private int[] sushizyun = new int[30];
	/// <summary>
	/// X offset of sushibase; Update writes it to the transform every frame, so changing it is
	/// enough to move all owned sushi together.
	/// </summary>
	private float sposx;
	private int spcount;

	public GameObject rightbutton;
	public GameObject leftbutton;
	public AudioSource sound01;
	public AudioSource sound02;
	public AudioSource sound03;
	public GameObject ltext;
	public GameObject tutobutton;

	private int tuto;

	private int spointer;

	private string windowmes;

	int[] mySushi = new int[30];

	int num;

	public Toggle toggle1;
	public Toggle toggle2;
	/// <summary>
	/// 0 or 1, mirrored by the two option toggles and written to "FLICK" only when the option
	/// window is closed.
	/// </summary>
	private int flick;
	private int tchange;

    public GameObject ratePanel;
	public Sprite[] buttonPicture = new Sprite[2];
	public Button[] button = new Button[5];
    private int rate;
	public GameObject inquriyPanel;
	public GameObject reviewwindow;

	AdfurikunMovieInterstitialUtility amiu = new AdfurikunMovieInterstitialUtility();
	public GameObject adfmovieint;
	AdfurikunMovieRewardUtility amru = new AdfurikunMovieRewardUtility();
	public GameObject adfmoviereword;
	AdfurikunUtility au = new AdfurikunUtility();
	public GameObject adf;

	private AndroidJavaClass plugin;
	private AndroidJavaClass unityPlayer;
	private AndroidJavaClass gfAppController;
	private AndroidJavaObject activity;

	private SCENE_STATE sceneState;
	private bool initialized;

	// Use this for initialization
	void Start()
	{
		Screen.fullScreen = false;
		ltext = GameObject.Find("LogText");


		adfmovieint = GameObject.Find("AdfurikunMovieInterstitialUtility");
		amiu = adfmovieint.GetComponent<AdfurikunMovieInterstitialUtility>();

		adfmoviereword = GameObject.Find("AdfurikunMovieRewardUtility");
		amru = adfmoviereword.GetComponent<AdfurikunMovieRewardUtility>();

		adf = GameObject.Find("AdfurikunUtility");
		au = adf.GetComponent<AdfurikunUtility>();

		//動画インタースティシャルのプレロードを開始
		amiu.setMovieInterstitialSrcObject(gameObject);

		amru.setMovieRewardSrcObject(gameObject);

		//L字バナーのセットアップ
		au.showBannerAd(1);

		// GetInt returns 0 for a missing key, so this block runs on the first launch only and ends
		// by setting "FIRST START" to 1.
		if (PlayerPrefs.GetInt("FIRST START") == 0)
		{
			for (int i = 0; i < 30; i++)
			{
				mySushi[i] = 0;
			}
			// The starting collection is a single sushi, id 1, in slot 0; the same array is then
			// cleared and reused to build "SUSHI LOCK".
			mySushi[0] = 1;
			PlayerPrefsX.SetIntArray("SUSHI LIST", mySushi);

			for (int i = 0; i < 30; i++)
			{
				mySushi[i] = 0;
			}
			mySushi[0] = 2;
			mySushi[1] = 1;
			PlayerPrefsX.SetIntArray("SUSHI LOCK", mySushi);
			PlayerPrefs.SetInt("UNLOCK FLAG", 0);

			PlayerPrefs.SetInt("SUSHI POINTER", 0);
			PlayerPrefs.SetInt("CHR POINTER", 1);
			PlayerPrefs.SetInt("FIRST START", 1);
			PlayerPrefs.SetInt("TUTORIAL", 0);
			PlayerPrefs.SetInt("ACC SCORE", 0);
			PlayerPrefs.SetInt("PRE ACC SCORE", 0);
			PlayerPrefs.SetInt("LEVEL", 1);
			PlayerPrefs.SetInt("GET POINT", 0);
			PlayerPrefs.SetFloat("GAMEOVER SPEED", 0);
			PlayerPrefs.SetInt("LEVELUP SCORE", 20000);
			PlayerPrefs.SetInt("REVIEW FLAG", 0);

			PlayerPrefs.SetInt("PASS01", 0);
			PlayerPrefs.SetInt("PASS02", 0);
			PlayerPrefs.SetInt("PASS03", 0);

			PlayerPrefs.SetInt("FLICK", 0);
		}

		tuto = PlayerPrefs.GetInt("TUTORIAL");

		sposx = 0;

		if (tuto != 0)
		{
			tutobutton.SetActive(true);
		}

		sushizyun = PlayerPrefsX.GetIntArray("SUSHI LIST");

		waitingTime = 2;
		timer = 0;

		chrmoveright = false;
		chrmoveleft = false;
		spcount = 0;

		leftbutton.transform.localScale = new Vector3(0, 0, 0);
		rightbutton.transform.localScale = new Vector3(0, 0, 0);

		// The pointer is the last used slot, so the owned count is one more; with pointer 0 only
		// slot 0 is laid out.
		chrmax = PlayerPrefs.GetInt("SUSHI POINTER") + 1;

		// Places owned sushi 2 units apart: a list starting [1, 12] with pointer 1 puts
		// sushiobj[0] at x 0 and sushiobj[11] at x 2.
		for (int i = 0; i < chrmax; i++)
		{
			sushiobj[sushizyun[i] - 1].transform.position = new Vector3(i*2, 0, 0);
		}

		chrno = PlayerPrefs.GetInt("CHR POINTER");
		// Shifts the base so the selected slot sits at its origin: chrno 3 gives sposx -4,
		// bringing the sushi at x 4 to 0.
		sposx = -2 * (chrno - 1);


		// Expects at least three AudioSource components on this object, used in component order as
		// click, unused here, and slide or close sounds.
		AudioSource[] sounds = GetComponents<AudioSource>();
		sound01 = sounds[0];
		sound02 = sounds[1];
		sound03 = sounds[2];

		password01 = "YOUR_BONUS_PASSWORD";

		flick = PlayerPrefs.GetInt("FLICK");

		if (PlayerPrefs.GetInt("MUTE") == 1)
		{
			AudioListener.volume = 0;
		}

		ratePanel.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		// A slide moves 0.1 per frame for 20 frames, which adds up to exactly the 2-unit spacing
		// between slots; it counts frames, not elapsed time.
		if(chrmoveright == true)
		{
			sposx -= 0.1f;
			spcount += 1;
			if(spcount == 20)
			{
				spcount = 0;
				chrmoveright = false;
			}
		}
		if (chrmoveleft == true)
		{
			sposx += 0.1f;
			spcount += 1;
			if (spcount == 20)
			{
				spcount = 0;
				chrmoveleft = false;
			}
		}

		sushibase.transform.position = new Vector3(sposx, 0.8f, -6.7f);

		// Arrows are hidden with zero scale rather than deactivated; the right arrow uses x scale
		// -1 to mirror the same sprite.
		if(chrno == chrmin)
		{
			leftbutton.transform.localScale = new Vector3(0, 0, 0);
		}
		else
		{
			leftbutton.transform.localScale = new Vector3(1, 1, 1);
		}

		if (chrno == chrmax)
		{
			rightbutton.transform.localScale = new Vector3(0, 0, 0);
		}
		else
		{
			rightbutton.transform.localScale = new Vector3(-1, 1, 1);
		}

		// Polled every frame so PassinputButton compares against the latest typed text.
		inputpassword = InputManager.InputString();

		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				dialogOpen();
			}
		}
	}

	public void RateOpenButtonDown()
	{
		optionWindow.SetActive(false);
		// Opening the panel clears all five stars and the rating, so a previous choice is never
		// carried over.
		for (int i = 0; i < 5; i++)
		{
			button[i].GetComponent<Image>().sprite = buttonPicture[0];
		}
		rate = 0;
		ratePanel.SetActive(true);
	}

	public void RateCloseButtonDown()
	{
		ratePanel.SetActive(false);
		optionWindow.SetActive(true);
	}

	/// <summary>
	/// number is a zero-based star index: number 2 lights stars 0 to 2 and sets rate to 3.
	/// </summary>
	public void StarButtonDown(int number)
	{
		for (int i = 0; i < 5; i++)
		{
			if (i <= number)
			{
				button[i].GetComponent<Image>().sprite = buttonPicture[1];
			}
			else
			{
				button[i].GetComponent<Image>().sprite = buttonPicture[0];
			}
		}
		rate = number + 1;       
	}

	public void RateExecButtonDown()
	{
		// Ratings up to 3, including 0 when no star was pressed, lead to the inquiry panel; 4 and
		// 5 lead to the review window.
		if (rate <= 3)
		{
			ratePanel.SetActive(false);
			inquriyPanel.SetActive(true);
		}
		if (rate >= 4)
		{
			ratePanel.SetActive(false);
			reviewwindow.SetActive(true);
		}
	}
	public void ReviewOKButtonDown()
	{
		string url = "https://play.google.com/store/apps/details?id=com.brivetra.sushi01";
		Application.OpenURL(url);

		// Records that the store page was opened from the review prompt.
		PlayerPrefs.SetInt("REVIEW FLAG", 1);

		reviewwindow.SetActive(false);
		optionWindow.SetActive(true);
	}

	public void ReviewNGButtonDown()
	{
		reviewwindow.SetActive(false);
		optionWindow.SetActive(true);
	}

	public void InquriyButtonDown(int yn)
    {
		// yn 0 means yes and opens the inquiry form; any other value just closes the panel and
		// returns to options.
		if (yn == 0) 
		{
			inquriyPanel.SetActive(false);
			string url = "https://forms.example/inquiry";
			Application.OpenURL(url);
			optionWindow.SetActive(true);
		}
		else 
		{
			inquriyPanel.SetActive(false);
			optionWindow.SetActive(true);
		}
    }


	private void dialogOpen()
	{
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			windowmes = "アプリを終了しますか？";
		}
		else
		{
			windowmes = "Quit the application?";
		}
		DialogManager.Instance.SetLabel("Yes", "No", "Close");
		// Only a true result quits; on any other answer the dialog closes and the title screen
		// stays as it was.
		DialogManager.Instance.ShowSelectDialog(windowmes, (bool result) =>
		{
			Debug.Log("result:" + result);
			if (result)
			{
				Application.Quit();
			}
		});
	}

	public void PassButton()
	{
		sound01.PlayOneShot(sound01.clip);
		sushibase.SetActive(false);
		passWindow.SetActive(true);
	}

	public void RecommendButton()
	{
		sound01.PlayOneShot(sound01.clip);
		StartCoroutine("ShowRecommend");
	}

	public void PassinputButton()
	{
		// The reward is granted once: after PASS01 becomes 1, even the correct entry shows the
		// miss window.
		if (inputpassword == password01 &&  PlayerPrefs.GetInt("PASS01") == 0)
		{
			passWindow.SetActive(false);
			passokWindow.SetActive(true);
			PlayerPrefs.SetInt("PASS01", 1);
		}
		else
		{
			passWindow.SetActive(false);
			passmissWindow.SetActive(true);
		}
	}

	public void CloseButtonDown()
	{
		passWindow.SetActive(false);
		sushibase.SetActive(true);
	}

	public void OptionButtonDown()
	{
		sound01.PlayOneShot(sound01.clip);
		StartCoroutine("OpenOption");
	}

	public void OptionCloseButtonDown()
	{
		PlayerPrefs.SetInt("FLICK", flick);
		Debug.Log("flick = " + flick);
		sound03.PlayOneShot(sound03.clip);
		optionWindow.SetActive(false);
		sushibase.SetActive(true);
	}

	public void PassRetryButton()
	{
		passmissWindow.SetActive(false);
		passWindow.SetActive(true);
	}

	public void PassNoButton()
	{
		passmissWindow.SetActive(false);
		sushibase.SetActive(true);
	}

	/// <summary>
	/// Appends the reward sushi after the last owned slot, saves the list and pointer, grows chrmax
	/// and re-lays all owned sushi; sushizyun is refreshed too so the new slot can be started. With
	/// pointer 0, the pointer becomes 1 and list slot 1 becomes 12.
	/// </summary>
	public void PassOKButton()
	{
		if (PlayerPrefs.GetInt("PASS01") == 1)
		{
			num = 12;
		}

		mySushi = PlayerPrefsX.GetIntArray("SUSHI LIST");
		sushizyun = PlayerPrefsX.GetIntArray("SUSHI LIST");
		spointer = PlayerPrefs.GetInt("SUSHI POINTER");
		spointer += 1;
		chrmax += 1;
		mySushi[spointer] = num;
		sushizyun[spointer] = num;
		PlayerPrefsX.SetIntArray("SUSHI LIST", mySushi);
		PlayerPrefs.SetInt("SUSHI POINTER", spointer);

		for (int i = 0; i < chrmax; i++)
		{
			sushiobj[mySushi[i] - 1].transform.position = new Vector3(i * 2, 0.8f, -6.7f);
		}

		passokWindow.SetActive(false);
		sushibase.SetActive(true);
	}

	/// <summary>
	/// Ignored while a slide is running so a slot is not skipped mid-animation.
	/// </summary>
	public void RightButtonDown()
	{
		if (chrmoveright == false && chrmoveleft == false)
		{
			sound03.PlayOneShot(sound03.clip);
			chrno++;
			if (chrno > chrmax)
			{
				chrno = chrmax;
			}
			chrmoveright = true;
		}
	}

	public void LeftButtonDown()
	{
		if (chrmoveleft == false && chrmoveright == false)
		{
			sound03.PlayOneShot(sound03.clip);
			chrno--;
			if (chrno < chrmin)
			{
				chrno = chrmin;
			}
			chrmoveleft = true;
		}
	}

	public void StartButtonDown()
	{
		sound01.PlayOneShot(sound01.clip);
		// MY CHR stores the sushi id and CHR POINTER the slot, so the next visit to this scene
		// reopens on the same slot.
		PlayerPrefs.SetInt("MY CHR", sushizyun[chrno-1]);
		PlayerPrefs.SetInt("CHR POINTER", chrno);
		// While TUTORIAL is still 0, Start leads to the tutorial scene instead of the game.
		if (tuto == 0)
		{
			StartCoroutine("GoTutorial");
		}
		else
		{
			StartCoroutine("GoGame");
		}
	}

	public void MailButtonDown()
	{
		sound01.PlayOneShot(sound01.clip);
		StartCoroutine("OpenForm");
	}

	public void RankingButtonDown()
	{
		sound01.PlayOneShot(sound01.clip);
		StartCoroutine("GoRanking");
	}

	public void ShopButtonDown()
	{
		sound01.PlayOneShot(sound01.clip);
		StartCoroutine("GoShop");
	}

	public void TutoButtonDown()
	{
		sound01.PlayOneShot(sound01.clip);

		StartCoroutine("GoTutorial");
	}

	/// <summary>
	/// Each of these coroutines waits 0.5 s so the button sound can play before the scene changes.
	/// </summary>
	IEnumerator GoGame()
	{
		yield return new WaitForSeconds(0.5f);

		// The banner is hidden only when leaving for the game or tutorial scenes.
		au.hideBannerAd(1);

		SceneManager.LoadScene("GameScene");
	}

	IEnumerator GoRanking()
	{
		yield return new WaitForSeconds(0.5f);

		SceneManager.LoadScene("Ranking");
	}

	IEnumerator GoShop()
	{
		yield return new WaitForSeconds(0.5f);

		SceneManager.LoadScene("Shop");
	}

	IEnumerator GoTutorial()
	{
		yield return new WaitForSeconds(0.5f);
		au.hideBannerAd(1);
		SceneManager.LoadScene("Tutorial");
	}


	IEnumerator OpenForm()
	{
		string url = "https://forms.example/inquiry";
		yield return new WaitForSeconds(0.5f);
		Application.OpenURL(url);
	}

	IEnumerator ShowRecommend()
	{
		yield return new WaitForSeconds(0.5f);
		// Passes the current Unity player activity to the Java controller's show method through
		// Android Java interop.
		AndroidJavaObject plugin = new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		plugin.Call("show", activity);
	}

	IEnumerator OpenOption()
	{
		yield return new WaitForSeconds(0.5f);

		tchange = 0;

		// Sets the toggles to match flick: 0 checks toggle1 and 1 checks toggle2.
		if (flick == 0)
		{
			toggle1.isOn = true;
			toggle2.isOn = false;
		}
		else if (flick == 1)
		{
			if (toggle2.isOn == false)
			{
				tchange = 1;
			}
			toggle1.isOn = false;
			toggle2.isOn = true;
			if (tchange == 1)
			{
				flick = 1;
			}
		}

		sushibase.SetActive(false);
		optionWindow.SetActive(true);
	}

	/// <summary>
	/// Flips flick between 0 and 1; the value reaches PlayerPrefs only in OptionCloseButtonDown.
	/// </summary>
	public void FlickToggleChange()
	{
		if (flick == 0)
		{
			flick = 1;
		}
		else
		{
			flick = 0;
		}
		Debug.Log("FlickToggleChange() called!");
	}
}
