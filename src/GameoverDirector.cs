/*
 * Runs the game-over screen. Start reads saved progress from PlayerPrefs and the last run's
 * results from GameDirector, fills the result texts, and works out the level from the accumulated
 * score. It then opens the level-up, double-points and hint panels as needed. The flags
 * levelupfinish and pointupfinish record when the level-up and point panels are dealt with; once
 * both are set, Update may open the rating panel, whose buttons move the saved REVIEW FLAG
 * forward. Doubling points and leaving the screen go through ad utilities on Android, whose
 * callbacks finish the work; elsewhere both happen directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameoverDirector : MonoBehaviour
{
    //ゲーム状態を表す列挙型
    enum SCENE_STATE
    {
        MAIN,           //メイン
        QUIT_WAIT,      //終了待ち
        QUIT,           //終了
        END,            //終了した
    }
    GameObject maxspeedText;
    GameObject maxdistanceText;
    GameObject maxscoreText;
    GameObject highscoreText;
    GameObject pointText;
    GameObject totalText;
    public GameObject reviewwindow;
    public GameObject pointadd;
    public GameObject pointadd2;
    public GameObject upicon;
    public GameObject levelupPanel;
    public GameObject addpointPanel;
    public GameObject sushiopenPanel;
    public GameObject levelupdisp;
    public GameObject totalscore;
    public GameObject nextlevel;
    public GameObject loading;

    private int waitingTime = 3;

    bool unlockflag = false;
    /// <summary>
    /// Unlock level for each sushi slot, indexed in step with sushilock; OkButtonDown reads slots 0
    /// to 10 and names only the levels 2, 4, 7, 11, 16, 22, 29, 37 and 50.
    /// </summary>
    public int[] unlocklevel = new int[30];
    /// <summary>
    /// Per-slot unlock state, 0 locked and 1 unlocked; Start overwrites this array with the one
    /// saved under SUSHI LOCK, and OkButtonDown saves it back after each unlock.
    /// </summary>
    public int[] sushilock = new int[30];
    string itemname;
    string itemnameeng;
    public GameObject sushinameText;
    public GameObject sushinameengText;

    public AudioSource sound01;
    public AudioSource sound02;
    public AudioSource sound03;

    private float timer = 0.0f;
    /// <summary>
    /// Level saved from earlier sessions; Start compares it with nowlevel, derived from accscore,
    /// to decide whether a level-up happened.
    /// </summary>
    int level;
    int nowlevel;
    int accscore;
    int preaccscore;
    /// <summary>
    /// Threshold used by the level search in Start; after a match it holds the score at which the
    /// next level begins.
    /// </summary>
    int lvscore;
    float rand; //ボーナス画面を開く判定用ランダム数
    float winopenrate;  //ボーナス画面を開く確率
    int total;  //総合ポイント
    int getpoint;   //獲得ポーチント
    /// <summary>
    /// Saved review progress as the handlers below set it: 0 not asked yet, 1 store page opened or
    /// low rating given, 2 declined, 3 asked to be reminded, 4 finished after the reminder.
    /// </summary>
    int reviewflag; //レビューの表示フラグ

    bool levelupfinish; //レベルアップ終了フラグ
    bool pointupfinish; //ポイントアップ終了フラグ

    public Sprite[] buttonPicture = new Sprite[2];
    public GameObject ratePanel;
    /// <summary>
    /// Star rating from StarButtonDown, 1 to 5; it stays 0 until a star is pressed, and
    /// RateButtonDown treats 0 as a low rating.
    /// </summary>
    int rate;
    public GameObject inquriyPanel;
    string windowmes;
    /// <summary>
    /// Star buttons in display order; StarButtonDown swaps each one's sprite between
    /// buttonPicture[0] and buttonPicture[1].
    /// </summary>
    public Button[] button = new Button[5];

    //メールアプリへ飛ばすテキスト
    string text;
    string url;

    public GameObject errorPanel;
    public GameObject hintPanel;

    /// <summary>
    /// Start replaces these three utilities with the components on the scene objects named after
    /// their types, so Start must run before any method that uses them.
    /// </summary>
    AdfurikunMovieInterstitialUtility amiu = new AdfurikunMovieInterstitialUtility();
    public GameObject adfmovieint;
    AdfurikunMovieRewardUtility amru = new AdfurikunMovieRewardUtility();
    public GameObject adfmoviereword;

    AdfurikunUtility au = new AdfurikunUtility();
    public GameObject adf;

    /// <summary>
    /// Last navigation button pressed: 0 none, 1 retry, 2 home; the interstitial callbacks read it
    /// to choose the next scene.
    /// </summary>
    int buttonkind = 0;


    //ゲームステート
    SCENE_STATE sceneState;

    //初期化フラグ
    private bool initialized = false;

    /// <summary>
    /// Order matters: the Find and GetComponents calls come before the texts and sounds are used,
    /// and the level search must finish before the level-up and unlock checks that read nowlevel.
    /// </summary>
    void Start()
    {
        // GameObject.Find returns null for names that are missing or on inactive objects, so these
        // six texts must be active at scene start or the GetComponent calls below throw.
        maxspeedText = GameObject.Find("MaxSpeed");
        maxdistanceText = GameObject.Find("MaxDistance");
        maxscoreText = GameObject.Find("MaxScore");
        highscoreText = GameObject.Find("HighScore");
        pointText = GameObject.Find("Point");
        totalText = GameObject.Find("Total");

        unlockflag = false;

        loading.SetActive(false);

        // Overwrites the inspector-assigned array with the array saved under SUSHI LOCK.
        sushilock = PlayerPrefsX.GetIntArray("SUSHI LOCK");

        // Panels are hidden first and reopened below only when their condition holds.
        levelupPanel.SetActive(false);
        addpointPanel.SetActive(false);
        upicon.SetActive(false);
        reviewwindow.SetActive(false);

        hintPanel.SetActive(false);

        // PlayerPrefs.GetInt returns 0 for a missing key, so a first-time player starts at review
        // state 0 and level 0.
        reviewflag = PlayerPrefs.GetInt("REVIEW FLAG");


        level = PlayerPrefs.GetInt("LEVEL");
        accscore = PlayerPrefs.GetInt("ACC SCORE");
        preaccscore = PlayerPrefs.GetInt("PRE ACC SCORE");
        total = PlayerPrefs.GetInt("TOTAL POINT");
        getpoint = PlayerPrefs.GetInt("GET POINT");

        levelupfinish = false;
        pointupfinish = false;

        // Each Find must succeed because GetComponent is called on its result; the two movie
        // utilities are then given this gameObject as their source object.
        adfmovieint = GameObject.Find("AdfurikunMovieInterstitialUtility");
        amiu = adfmovieint.GetComponent<AdfurikunMovieInterstitialUtility>();
        adfmoviereword = GameObject.Find("AdfurikunMovieRewardUtility");
        amru = adfmoviereword.GetComponent<AdfurikunMovieRewardUtility>();
        adf = GameObject.Find("AdfurikunUtility");
        au = adf.GetComponent<AdfurikunUtility>();

        amiu.setMovieInterstitialSrcObject(this.gameObject);
        amru.setMovieRewardSrcObject(this.gameObject);

        // Resets both texts to white; MovieRewardCallback turns them red after a successful
        // double.
        pointText.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
        totalText.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);



        // F1 keeps one decimal place, so 123.456 shows as 123.5 km/h; D below prints the integer
        // scores without separators.
        this.maxspeedText.GetComponent<Text>().text =
            GameDirector.GetMaxSpeed().ToString("F1") + " km/h";

        this.maxdistanceText.GetComponent<Text>().text =
            GameDirector.GetDistance().ToString("F1") + " m";


        this.maxscoreText.GetComponent<Text>().text =
            GameDirector.GetScore().ToString("D");


        this.highscoreText.GetComponent<Text>().text =
            GameDirector.GetHighScore().ToString("D");


        //ポイント表示
        this.pointText.GetComponent<Text>().text =
    getpoint.ToString("D");

        this.totalText.GetComponent<Text>().text =
    total.ToString("D");

        // At least two AudioSource components are needed on this object; sound01 plays on button
        // presses and sound02 on level-up, replacing any inspector assignment.
        AudioSource[] sounds = GetComponents<AudioSource>();
        sound01 = sounds[0];
        sound02 = sounds[1];

        // Before the check on pass i the threshold is 10000 plus 10000 times (0+1+...+(i-1)),
        // giving 10000, 20000, 40000, 70000 and 110000 for i = 1 to 5. The first threshold not
        // below accscore sets nowlevel to i - 1: accscore 35000 stops at i = 3 with lvscore 40000,
        // so nowlevel is 2.
        lvscore = 10000;

        // If accscore is above every threshold up to i = 99 (48,520,000), no match occurs,
        // nowlevel keeps its default 0 and LEVELUP SCORE is not written.
        for (int i = 1; i < 100; i++)
        {
            lvscore += (i - 1) * 10000;

            if (accscore <= lvscore)
            {
                nowlevel = i - 1;

                PlayerPrefs.SetInt("LEVELUP SCORE", lvscore);
                break;
            }
        }


        // A run under 5000 points shows the hint and sets timeScale to 0; the half-second
        // WaitForSeconds in the coroutines below cannot elapse until hintCloseButton restores 1.
        if(GameDirector.GetScore()<5000)
        {
            hintPanel.SetActive(true);
            Time.timeScale = 0;
        }

        // The new level is saved at once, so the same level-up is not shown again; without a
        // level-up, levelupfinish is set immediately so the rating check in Update is not held
        // back.
        if (level < nowlevel)
        {
            levelupPanel.SetActive(true);

            sound02.PlayOneShot(sound02.clip);
            levelupdisp.GetComponent<Text>().text = "Lv." + level + " --> " + "Lv." + nowlevel;
            totalscore.GetComponent<Text>().text = "Total Score " + accscore.ToString("D");
            nextlevel.GetComponent<Text>().text = "Next Level  " + lvscore.ToString("D");

            PlayerPrefs.SetInt("LEVEL", nowlevel);
        }
        else
        {
            levelupfinish = true;
        }

        // Sets unlockflag when the new level equals one of unlocklevel[2] through unlocklevel[10].
        for (int i = 2; i < 11; i++)
        {
            if (nowlevel == unlocklevel[i])
            {
                unlockflag = true;
                break;
            }
        }

        // Random.Range with float bounds can return the maximum, so with winopenrate at 1 the roll
        // always passes and the panel opens whenever getpoint is nonzero; zero points mark the
        // point step done straight away.
        rand = Random.Range(0f, 1f);
        winopenrate = 1f;

        if (rand <= winopenrate && getpoint != 0)
        {
            pointadd.GetComponent<Text>().text = getpoint.ToString("D");
            // The panel shows the current amount and its double, e.g. 150 and 300.
            pointadd2.GetComponent<Text>().text = (getpoint * 2).ToString("D");

            addpointPanel.SetActive(true);

        }
        else
        {
            pointupfinish = true;
        }



        // Banner slot 1 stays up on this screen; RetryButtonDown hides it on Android.
        au.showBannerAd(1);

        buttonkind = 0;

        rate = 0;

        inquriyPanel.SetActive(false);
        errorPanel.SetActive(false);
    }



    // Update is called once per frame
    void Update()
    {
        //ポイント表示
        this.pointText.GetComponent<Text>().text =
    getpoint.ToString("D");

        // Both texts are rewritten every frame from getpoint and total, so changes made by PointUp
        // or MovieRewardCallback appear on the next frame.
        this.totalText.GetComponent<Text>().text =
    total.ToString("D");

        //ゲーム状態が終了待ちなら
        switch (sceneState)
        {

            case SCENE_STATE.MAIN: //メイン

                break;
            case SCENE_STATE.QUIT_WAIT: //終了待ち

                sceneState = SCENE_STATE.QUIT;


                break;
            case SCENE_STATE.QUIT:      //終了（メインシーンへ以降）

                sceneState = SCENE_STATE.END;

                break;
            case SCENE_STATE.END:       //終了した

                break;
        }


        // The rating panel opens at levels 10 to 14 while reviewflag is 0, and at 15 to 19 once it
        // is 3, but only after both panels are done; clearing the two flags stops it reopening
        // every frame.
        if (nowlevel >= 10 && nowlevel <= 14 && reviewflag == 0 && levelupfinish && pointupfinish)
        {
            ratePanel.SetActive(true);
            levelupfinish = false;
            pointupfinish = false;
        }

        if (nowlevel >= 15 && nowlevel <= 19 && reviewflag == 3 && levelupfinish && pointupfinish)
        {
            ratePanel.SetActive(true);
            levelupfinish = false;
            pointupfinish = false;
        }

        // The Android back key opens the quit confirmation.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dialogOpen();
            }
        }
    }

    //アプリ終了確認ダイアログ
    void dialogOpen()
    {
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            windowmes = "アプリを終了しますか？";
        }
        else
        {
            windowmes = "Quit the application?";
        }

        // The callback quits only when result is true; false leaves the player on this screen.
        DialogManager.Instance.SetLabel("Yes", "No", "Close");
        DialogManager.Instance.ShowSelectDialog(windowmes, (bool result) =>
        {
            Debug.Log("result:" + result.ToString());
            if (result)
            {
                Application.Quit();
            }
        });
    }

    /// <summary>
    /// The reward utility is fetched and given this gameObject again before each request.
    /// </summary>
    public void MovieButtonDown()
    {
        adfmoviereword = GameObject.Find("AdfurikunMovieRewardUtility");
        amru = adfmoviereword.GetComponent<AdfurikunMovieRewardUtility>();
        amru.setMovieRewardSrcObject(this.gameObject);

        sound01.PlayOneShot(sound01.clip);

        // StartCoroutine with a string finds only IEnumerator methods of this component by exact
        // name, so renaming PointUp, GoGame, Gohome, GoShop or OpenForm breaks these calls without
        // a compile error.
        StartCoroutine("PointUp");
    }

    /// <summary>
    /// Undoes the timeScale 0 that Start set when it opened the hint panel.
    /// </summary>
    public void hintCloseButton()
    {
        hintPanel.SetActive(false);
        Time.timeScale = 1;
    }


    /// <summary>
    /// Acts only in states 0 and 3: 0 moves to 1 and 3 moves to 4, the state is saved and the store
    /// page opens; any other state changes nothing.
    /// </summary>
    public void ReviewOKButtonDown()
    {

        const string url = "https://play.google.com/store/apps/details?id=com.brivetra.sushi01";

        if (reviewflag == 0)
        {
            reviewflag = 1;
            PlayerPrefs.SetInt("REVIEW FLAG", reviewflag);
            Application.OpenURL(url);
            reviewwindow.SetActive(false);
            return;
        }

        if (reviewflag == 3)
        {
            reviewflag = 4;
            PlayerPrefs.SetInt("REVIEW FLAG", reviewflag);
            Application.OpenURL(url);
            reviewwindow.SetActive(false);
            return;
        }


    }


    /// <summary>
    /// Declining moves 0 to 2, which neither rating condition in Update matches again, and 3 to 4.
    /// </summary>
    public void ReviewNGButtonDown()
    {

        if (reviewflag == 0)
        {
            reviewflag = 2;
            PlayerPrefs.SetInt("REVIEW FLAG", reviewflag);
            reviewwindow.SetActive(false);
            return;
        }

        if (reviewflag == 3)
        {
            reviewflag = 4;
            PlayerPrefs.SetInt("REVIEW FLAG", reviewflag);
            reviewwindow.SetActive(false);
            return;
        }


    }
    /// <summary>
    /// Choosing later moves 0 to 3, letting Update offer the rating panel again at levels 15 to 19;
    /// from 3 it moves to 4.
    /// </summary>
    public void ReviewAfterButtonDown()
    {

        if (reviewflag == 0)
        {
            reviewflag = 3;
            PlayerPrefs.SetInt("REVIEW FLAG", reviewflag);
            reviewwindow.SetActive(false);
        }
        else if (reviewflag == 3)
        {
            reviewflag = 4;
            PlayerPrefs.SetInt("REVIEW FLAG", reviewflag);
            reviewwindow.SetActive(false);
        }
    }


    /// <summary>
    /// Skipping the bonus still marks the point step done, so the rating check can go ahead.
    /// </summary>
    public void MovieCloseButtonDown()
    {

        pointupfinish = true;
        addpointPanel.SetActive(false);
    }

    public void RateCloseButtonDown()
    {
        ratePanel.SetActive(false);
    }

    /// <summary>
    /// Unlocks at most one sushi per press: the first slot in 0 to 10 whose unlock level is at or
    /// below nowlevel and that is still locked. Levels without a named case leave itemname and
    /// itemnameeng as they were. levelupfinish is set whether or not anything was unlocked.
    /// </summary>
    public void OkButtonDown()
    {

        sound01.PlayOneShot(sound01.clip);

        levelupPanel.SetActive(false);

        // Hidden first, then shown again only when a slot is unlocked below.
        sushiopenPanel.SetActive(false);
        for (int i = 0; i < 11; i++)
        {

            if (unlocklevel[i] <= nowlevel && sushilock[i] == 0)
            {
                sushilock[i] = 1;

                switch (unlocklevel[i])
                {
                    case 2:
                        itemname = "たまご";
                        itemnameeng = "Omelette";
                        break;
                    case 4:
                        itemname = "サーモン";
                        itemnameeng = "Salmon";
                        break;
                    case 7:
                        itemname = "ネギトロ";
                        itemnameeng = "Negi-toro";
                        break;
                    case 11:
                        itemname = "ハマチ";
                        itemnameeng = "Yellowtail";
                        break;
                    case 16:
                        itemname = "トロサーモン";
                        itemnameeng = "Toro salmon";
                        break;
                    case 22:
                        itemname = "中トロ";
                        itemnameeng = "Chu-toro";
                        break;
                    case 29:
                        itemname = "イクラ";
                        itemnameeng = "Salmon roe";
                        break;
                    case 37:
                        itemname = "ウニ";
                        itemnameeng = "Sea urchin";
                        break;
                    case 50:
                        itemname = "大トロ";
                        itemnameeng = "Oh-toro";
                        break;
                    default:
                        break;
                }

                sushinameText.GetComponent<Text>().text = itemname;
                sushinameengText.GetComponent<Text>().text = itemnameeng;
                sushiopenPanel.SetActive(true);


                // Saved right after the change so the unlock persists after leaving the scene.
                PlayerPrefsX.SetIntArray("SUSHI LOCK", sushilock);

                break;
            }
        }

        levelupfinish = true;
    }




    /// <summary>
    /// number is the zero-based index of the pressed star: stars 0 to number get buttonPicture[1]
    /// and the rest buttonPicture[0], so number 2 lights three stars and sets rate to 3.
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

    /// <summary>
    /// A rating of 3 or less, including 0, sets reviewflag to 1 and opens the inquiry panel; 4 or 5
    /// opens the review window, whose buttons then move reviewflag on.
    /// </summary>
    public void RateButtonDown()
    {
        if (rate <= 3)
        {
            reviewflag = 1;
            PlayerPrefs.SetInt("REVIEW FLAG", reviewflag);
            ratePanel.SetActive(false);
            inquriyPanel.SetActive(true);

        }

        if (rate >= 4)
        {
            ratePanel.SetActive(false);
            reviewwindow.SetActive(true);
        }

    }

    /// <summary>
    /// yn 0 closes the panel and opens the feedback form; any other value only closes it.
    /// </summary>
    public void InquriyButtonDown(int yn)
    {
        if (yn == 0)
        {
            inquriyPanel.SetActive(false);
            const string url = "https://feedback.example/form";
            Application.OpenURL(url);
        }
        else
        {
            inquriyPanel.SetActive(false);
        }

    }



    /// <summary>
    /// On Android the banner is hidden and an interstitial requested, and the scene change waits
    /// for an interstitial callback; elsewhere GoGame starts directly. buttonkind 1 tells those
    /// callbacks to restart the game.
    /// </summary>
    public void RetryButtonDown()
    {

        sound01.PlayOneShot(sound01.clip);


        if (Application.platform == RuntimePlatform.Android)
        {
            au.hideBannerAd(1);
            au.showIntersAd(this.gameObject, 0);
        }
        else
        {
            StartCoroutine("GoGame");
        }

        buttonkind = 1;

    }

    /// <summary>
    /// Works like retry but sets buttonkind 2, which leads to the title scene; the banner is not
    /// hidden here.
    /// </summary>
    public void HomeButtonDown()
    {

        sound01.PlayOneShot(sound01.clip);
        buttonkind = 2;

        if(Application.platform == RuntimePlatform.Android)
        {
            au.showIntersAd(this.gameObject, 0);
        }
        else
        {
            StartCoroutine("Gohome");   //シーンチェンジ
        }
    }

    /// <summary>
    /// Chooses by buttonkind: 1 starts GoGame, 2 starts Gohome, and 0 starts nothing.
    /// </summary>
    void AdfurikunIntersAdClose(int index)
    {
       if (buttonkind == 1)
         {
        StartCoroutine("GoGame");
        }
       else if (buttonkind == 2)
         {
        StartCoroutine("Gohome");
        }

    }

    /// <summary>
    /// Restarts the game whatever buttonkind holds.
    /// </summary>
    void AdfurikunIntersAdCustomClose(int index)
    {
        StartCoroutine("GoGame");
    }
    /// <summary>
    /// When no interstitial could be shown, navigation proceeds exactly as it does after a close.
    /// </summary>
    void AdfurikunIntersAdNotDisplayed(int index)
    {
        if (buttonkind == 1)
        {
            StartCoroutine("GoGame");
        }
        else if (buttonkind == 2)
        {
            StartCoroutine("Gohome");
        }

    }


    public void ShopButtonDown()
    {
        sound01.PlayOneShot(sound01.clip);
        StartCoroutine("GoShop");
        //寿司ショップへ
    }

    public void MailButtonDown()
    {

        sound01.PlayOneShot(sound01.clip);
        StartCoroutine("OpenForm");
    }


    /// <summary>
    /// Builds the share text in the system language; GetMaxSpeed is concatenated unformatted, not
    /// with the F1 used on screen. Share then posts this text, url and a screenshot.
    /// </summary>
    public void TweetButtonDown()
    {
        sound01.PlayOneShot(sound01.clip);

        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            text = "スコア:" + GameDirector.GetScore() + " 最高速度:" + GameDirector.GetMaxSpeed() + "km/h" + " 記録！ #超高速寿司";
        }
        else
        {
            text = "SCORE:" + GameDirector.GetScore() + " MAX SPEED:" + GameDirector.GetMaxSpeed() + "km/h" + " RECORDED! #UltraHighSpeedSushi";
        }


        url = "https://share.example/app";

        StartCoroutine(Share());
    }



    /// <summary>
    /// The wait uses scaled time; the loading overlay is switched on just before LoadScene replaces
    /// the scene.
    /// </summary>
    IEnumerator GoGame()
    {
        yield return new WaitForSeconds(0.5f);
        loading.SetActive(true);
        SceneManager.LoadScene("GameScene");    //タメがあるシーン
    }

    IEnumerator GoShop()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Shop");     //タメがあるシーン


    }

    IEnumerator Gohome()
    {

        yield return new WaitForSeconds(0.5f);

        loading.SetActive(true);
        SceneManager.LoadScene("TitleScene");    //タメがあるシーン

    }
    IEnumerator Tweet()
    {
        yield return new WaitForSeconds(0.5f);

        Application.OpenURL(
            "http://twitter.com/intent/tweet?text=" +
                WWW.EscapeURL(
                "スコア" + GameDirector.GetScore() + "記録！" + " #超高速寿司"

            )
        );

    }

    /// <summary>
    /// Must match where CaptureScreenshot writes image.png; on mobile platforms a bare file name is
    /// stored under persistentDataPath.
    /// </summary>
    string imagePath
    {
        get
        {
            return Application.persistentDataPath + "/image.png";
        }
    }


    IEnumerator Share()
    {

        // The capture is written at the end of the frame, so the end-of-frame wait and the extra
        // second come before SocialConnector reads the file.
        Application.CaptureScreenshot("image.png");

        yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(1f);
        SocialConnector.SocialConnector.Share(text, url, imagePath);
    }

    /// <summary>
    /// On Android the points change only when MovieRewardCallback reports FINISH; elsewhere they
    /// are doubled here in memory and Update redraws them.
    /// </summary>
    IEnumerator PointUp()
    {
        yield return new WaitForSeconds(0.5f);

        if (Application.platform == RuntimePlatform.Android)
        {
            amru.playMovieReward();
        }
        else
        {
            addpointPanel.SetActive(false);

            // The pre-doubling amount is added to total before getpoint doubles: getpoint 150 and
            // total 1000 become 300 and 1150.
            total += getpoint;
            getpoint *= 2;
            upicon.SetActive(true);
            pointupfinish = true;
        }
    }


    IEnumerator OpenForm()
    {
        string url = "https://feedback.example/form";
        yield return new WaitForSeconds(0.5f);

        Application.OpenURL(url);
    }


    public void ErrorOkButtonDown()
    {
        errorPanel.SetActive(false);
    }




    /// <summary>
    /// vars holds an int status followed by two strings. Only FINISH grants the reward: it forces
    /// portrait, applies the same add-then-double as PointUp, colours both texts red, saves TOTAL
    /// POINT and GET POINT, and marks the point step done. ERROR shows the error panel, and the
    /// other statuses do nothing.
    /// </summary>
    void MovieRewardCallback(ArrayList vars)
    {
        int status = (int)vars[0];
        string kind = (string)vars[1];
        string message = (string)vars[2];

        switch (status)
        {
            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.NONE:
                break;

            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE:
                break;

            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAYING:
                break;

            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISH:
                Screen.orientation = ScreenOrientation.Portrait;    // ポートレートに固定
                addpointPanel.SetActive(false);

                total += getpoint;
                getpoint *= 2;
                upicon.SetActive(true);

                pointText.GetComponent<Text>().color = new Color(1f, 0.1f, 0f, 1f);
                totalText.GetComponent<Text>().color = new Color(1f, 0.1f, 0f, 1f);


                this.pointText.GetComponent<Text>().text =
            getpoint.ToString("D");

                this.totalText.GetComponent<Text>().text =
            total.ToString("D");

                PlayerPrefs.SetInt("TOTAL POINT", total);
                PlayerPrefs.SetInt("GET POINT", getpoint);

                pointupfinish = true;
                break;

            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.ERROR:
                errorPanel.SetActive(true);
                break;

            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
                break;
        }
    }

    /// <summary>
    /// FINISH and CLOSE both force portrait and load the title scene without reading buttonkind;
    /// ERROR shows the error panel.
    /// </summary>
    void MovieInterstitialCallback(ArrayList vars)
    {
        int status = (int)vars[0];
        string kind = (string)vars[1];
        string message = (string)vars[2];

        switch (status)
        {
            case (int)AdfurikunMovieInterstitialUtility.ADF_MovieStatus.NONE:
                break;

            case (int)AdfurikunMovieInterstitialUtility.ADF_MovieStatus.PREPARE:
                break;

            case (int)AdfurikunMovieInterstitialUtility.ADF_MovieStatus.PLAYING:
                break;

            case (int)AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FINISH:
                Screen.orientation = ScreenOrientation.Portrait;    // ポートレートに固定

                loading.SetActive(true);
                SceneManager.LoadScene("TitleScene");    //タメがあるシーン
                break;

            case (int)AdfurikunMovieInterstitialUtility.ADF_MovieStatus.ERROR:
                errorPanel.SetActive(true);
                break;

            case (int)AdfurikunMovieInterstitialUtility.ADF_MovieStatus.CLOSE:
                Screen.orientation = ScreenOrientation.Portrait;    // ポートレートに固定

                loading.SetActive(true);
                SceneManager.LoadScene("TitleScene");    //タメがあるシーン
                break;
        }
    }

}
