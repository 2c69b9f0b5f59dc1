/*
 * Runs one play session's HUD and scoring. Each frame it reads the player's speed and position,
 * adds to a speed-based score, tracks session and best records, and rewrites the on-screen texts.
 * Start must run first: it finds the UI objects by name, loads the stored records from PlayerPrefs
 * and registers this object with the ad utilities. Once speed has passed 100 and the player then
 * stops with no lives left, it offers one continue, which YesButtonDown or the reward-movie
 * callback grants. NoButtonDown saves the records and loads the next scene after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GameDirector : MonoBehaviour
{
    public GameObject speedText;
    public GameObject distanceText;
    public GameObject lifeText;
    public GameObject player;
    public GameObject gameoverText;
    public GameObject zandanText;
    public GameObject pointText;
    public GameObject levelText;
    public GameObject contspText;
    public GameObject addpointText;
    public GameObject ContinueWindow;    
    public GameObject HUD;
    /// <summary>
    /// Tracks whether the speed HUD is showing, so SpeedButtonDown can toggle it.
    /// </summary>
    private bool huddisp = false;
    public PlayerController playerController;
    private float speed;
    private float distance;
    private float timer = 0;
    private int score = 0;
    /// <summary>
    /// The game-over check in Update runs only while this is true. NoButtonDown clears it, so the
    /// end sequence starts only once.
    /// </summary>
    public bool goflag = false;
    /// <summary>
    /// These statics are read by the getters below and keep their values across scene loads, so
    /// Start resets the session ones.
    /// </summary>
    public static float maxdistance;
    public static int maxscore;
    public static int highscore;
    public static int kpoint;
    public static float bestspeed;
    public static float bestdistance;
    public int lifecount = 3;
    private int zandansu;
    private bool highscoreflag = false;
    public static int total;
    private int accscore;
    private int level;
    /// <summary>
    /// 0 means the continue has not been used yet, 1 means play was continued, and 2 is copied from
    /// the player's continue flag. Any nonzero value makes game over skip the continue window.
    /// </summary>
    private int cont;
    /// <summary>
    /// These are static because the static KpointPlus sets them. Update reads them to show the
    /// "+Npt" popup.
    /// </summary>
    private static int addp;
    private static bool pointdisp;
    private static float pointrange;
    private float disptimer;
    private string highscoreKey = "HIGH SCORE";
    private string maxspeedKey = "MAX SPEED";
    private string maxdistanceKey = "MAX DISTANCE";
    private string windowmes;
    public GameObject pausePanel;
    public GameObject errorPanel;
    public static float maxspeed = 0;
    public GameObject adfmovieint, adfmoviereword, adf;
    private AdfurikunMovieInterstitialUtility amiu = new AdfurikunMovieInterstitialUtility();
    private AdfurikunMovieRewardUtility amru = new AdfurikunMovieRewardUtility();
    private AdfurikunUtility au = new AdfurikunUtility();
    /// <summary>
    /// Update moves QUIT_WAIT to QUIT and then to END, one step per frame. MAIN and END stay as
    /// they are.
    /// </summary>
    private SCENE_STATE sceneState;
    private bool initialized;

    private enum SCENE_STATE
    {
        MAIN = 0,
        QUIT_WAIT = 1,
        QUIT = 2,
        END = 3,
    }

    void Start()
    {
        speedText = GameObject.Find("Speed");
        distanceText = GameObject.Find("Distance");
        lifeText = GameObject.Find("Life");
        player = GameObject.Find("Player");
        gameoverText = GameObject.Find("GameOverText");
        zandanText = GameObject.Find("Tama");
        pointText = GameObject.Find("Point");
        levelText = GameObject.Find("LevelText");
        lifecount = PlayerController.ReturnLife();
        // Resets the statics left over from an earlier session.
        maxspeed = 0f;
        score = 0;
        maxscore = 0;
        kpoint = 0;
        gameoverText.SetActive(false);
        ContinueWindow.SetActive(false);
        // Each record defaults to 0 when nothing has been stored under its key.
        highscore = PlayerPrefs.GetInt(highscoreKey, 0);
        bestspeed = PlayerPrefs.GetFloat(maxspeedKey, 0f);
        bestdistance = PlayerPrefs.GetFloat(maxdistanceKey, 0f);
        total = PlayerPrefs.GetInt("TOTAL POINT");
        zandansu = PlayerController.ReturnZandan();
        highscoreflag = false;
        accscore = PlayerPrefs.GetInt("ACC SCORE");
        level = PlayerPrefs.GetInt("LEVEL");
        // Keeps the accumulated score as it was before this session adds to it.
        PlayerPrefs.SetInt("PRE ACC SCORE", accscore);
        cont = 0;
        // Replaces the instances made by the field initializers with the components in the scene.
        // Registering this object lets them deliver callbacks such as MovieRewardCallback.
        adfmovieint = GameObject.Find("AdfurikunMovieInterstitialUtility");
        amiu = adfmovieint.GetComponent<AdfurikunMovieInterstitialUtility>();
        adfmoviereword = GameObject.Find("AdfurikunMovieRewardUtility");
        amru = adfmoviereword.GetComponent<AdfurikunMovieRewardUtility>();
        adf = GameObject.Find("AdfurikunUtility");
        au = adf.GetComponent<AdfurikunUtility>();
        amiu.setMovieInterstitialSrcObject(this.gameObject);
        amru.setMovieRewardSrcObject(this.gameObject);

        addp = 0;
        pointdisp = false;
        huddisp = false;
        HUD.SetActive(false);
        pausePanel.SetActive(false);
        errorPanel.SetActive(false);
    }

    void Update()
    {

        switch (this.sceneState)
        {
            case SCENE_STATE.MAIN:
                break;
            case SCENE_STATE.QUIT_WAIT:

                this.sceneState = SCENE_STATE.QUIT;
                break;

            case SCENE_STATE.QUIT:
                this.sceneState = SCENE_STATE.END;
                break;
            case SCENE_STATE.END:
                break;
        }

        timer += Time.deltaTime;

        // The popup text is rewritten every frame and hidden once 0.75 s have passed. A new
        // KpointPlus during that time changes the number but does not restart the timer.
        if (pointdisp)
        {
            disptimer += Time.deltaTime;
            addpointText.GetComponent<Text>().text = "+" + addp.ToString("D1") + "pt";
            addpointText.SetActive(true);
            if (disptimer >= 0.75f)
            {
                addpointText.SetActive(false);
                disptimer = 0f;
                pointdisp = false;
            }
        }

        lifecount = PlayerController.ReturnLife();
        // Displayed speed is twice the forward (z) velocity and is labelled km/h.
        speed = player.GetComponent<Rigidbody>().velocity.z * 2f;
        distance = player.transform.position.z;

        // Score is added at most once per 0.1 s tick. The timer resets only when scoring happens,
        // so after a stop the next moving frame scores at once. For example, speed 200 gives
        // 40000/7000 = 5.7, which truncates to 5 points per tick, and any speed below about 83.7
        // adds 0.
        if (timer >= 0.1f)
        {
            if (player.transform.position.z >= 0f && PlayerController.ReturnStopflag() == false)
            {
                score += (int)((speed * speed) / 7000);
                timer = 0f;
                if (score > 999999999)
                {
                    score = 999999999;
                }
            }
        }

        // Copies the current run's values every frame, so the getters return the latest frame's
        // numbers.
        maxdistance = distance;
        maxscore = score;
        if (speed > maxspeed)
        {
            maxspeed = speed;
        }
        if (speed > 100f)
        {
            goflag = true;
        }
        // The high score updates live during play. Best speed and distance are taken at the same
        // moment, and highscoreflag later decides which scene to load.
        if (score > highscore)
        {
            highscore = score;
            bestspeed = maxspeed;
            bestdistance = maxdistance;
            highscoreflag = true;

        }

        zandansu = PlayerController.ReturnZandan();
        speedText.GetComponent<Text>().text = speed.ToString("F1");
        distanceText.GetComponent<Text>().text = score.ToString("D");
        lifeText.GetComponent<Text>().text = lifecount.ToString("D");
        zandanText.GetComponent<Text>().text = zandansu.ToString("D");
        pointText.GetComponent<Text>().text = kpoint.ToString("D");
        levelText.GetComponent<Text>().text = level.ToString("D");
        HUD.GetComponent<Text>().text = speed.ToString("F1") + "km/h";

        if (goflag == true)
        {
            // Game over needs the player stopped with no lives left.
            if ((speed <= 0f) && (lifecount == 0))
            {
                CubeOverController.StopCube();
                // A continue flag of 2 forces the game to end without offering a continue.
                if (PlayerController.ReturnContflag() == 2)
                {
                    cont = 2;
                }
                gameoverText.SetActive(true);
                if (cont == 0)
                {
                    ContinueWindow.SetActive(true);
                    SystemLanguage loc = Application.systemLanguage;
                    if (loc == SystemLanguage.Japanese)
                    {
                        // The restart speed is the stored game-over speed, doubled in the same way
                        // as the displayed speed.
                        contspText.GetComponent<Text>().text = (PlayerPrefs.GetFloat("GAMEOVER SPEED") * 2f).ToString("F1") + "km/hで再開します";
                    }
                    else
                    {
                        contspText.GetComponent<Text>().text = "Restart at " + (PlayerPrefs.GetFloat("GAMEOVER SPEED") * 2f).ToString("F1") + "km/h";
                    }
                }
                else
                {
                    // NoButtonDown clears goflag, so this branch does not repeat on later frames.
                    NoButtonDown();
                }
            }
        }
    }

    /// <summary>
    /// Shows the pause dialog. Both answers set the time scale back to 1, and "Yes" also returns to
    /// the title scene.
    /// </summary>
    private void dialogOpen()
    {
        SystemLanguage loc = Application.systemLanguage;
        if (loc == SystemLanguage.Japanese)
        {
            windowmes = "ポーズ中です。このゲームをリタイアしますか？";
        }
        else
        {
            windowmes = "Pause now.Do you retire this game?";
        }

        DialogManager.Instance.SetLabel("Yes", "Resume", "Close");

        DialogManager.Instance.ShowSelectDialog(windowmes, (result) => {

            Debug.Log("result:" + result);
            if (result)
            {
                Time.timeScale = 1;
                SceneManager.LoadScene("TitleScene");
            }
            else
            {
                Time.timeScale = 1;
            }
        });
    }

    /// <summary>
    /// With no network it shows the error panel. On Android it plays the reward movie, and the
    /// continue happens in MovieRewardCallback on FINISH. On other platforms it continues
    /// immediately without a movie.
    /// </summary>
    public void YesButtonDown()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            errorPanel.SetActive(true);
        }
        else
        {
            adfmoviereword = GameObject.Find("AdfurikunMovieRewardUtility");
            amru = adfmoviereword.GetComponent<AdfurikunMovieRewardUtility>();
            amru.setMovieRewardSrcObject(this.gameObject);

            if (Application.platform == RuntimePlatform.Android)
            {
                amru.playMovieReward();
            }
            else
            {
                gameoverText.SetActive(false);
                ContinueWindow.SetActive(false);
                PlayerController.Continue();
                cont = 1;
            }
        }
    }

    /// <summary>
    /// Adds this session's points and score to the running totals and stores all the records. A new
    /// high score of at least 5000 leads to the SaveScore scene, and anything else leads to the
    /// GameoverScene.
    /// </summary>
    public void NoButtonDown()
    {
        total += kpoint;
        accscore += score;
        PlayerPrefs.SetInt(highscoreKey, highscore);
        PlayerPrefs.SetFloat(maxspeedKey, bestspeed);
        PlayerPrefs.SetFloat(maxdistanceKey, bestdistance);
        PlayerPrefs.SetInt("TOTAL POINT", total);
        PlayerPrefs.SetInt("GET POINT", kpoint);
        PlayerPrefs.SetInt("ACC SCORE", accscore);
        goflag = false;
        ContinueWindow.SetActive(false);
        if ((highscoreflag == true) && (score >= 5000))
        {
            StartCoroutine("GoSaveScore");
        }
        else
        {
            StartCoroutine("GoGameover");
        }
    }

    public void SpeedButtonDown()
    {
        if (huddisp == false)
        {
            HUD.SetActive(true);
            huddisp = true;
        }
        else
        {
            HUD.SetActive(false);
            huddisp = false;
        }
    }

    public void ErrorOkButtonDown()
    {
        errorPanel.SetActive(false);
    }

    /// <summary>
    /// The getters return the static values from the last Update, so other scenes can read the
    /// results after this one is unloaded.
    /// </summary>
    public static float GetMaxSpeed()
    {
        return maxspeed;
    }

    public static float GetDistance()
    {
        return maxdistance;
    }

    public static int GetScore()
    {
        return maxscore;
    }

    public static int GetHighScore()
    {
        return highscore;
    }

    public static float GetBestSpeed()
    {
        return bestspeed;
    }

    public static float GetBestDistance()
    {
        return bestdistance;
    }

    public static int GetPoint()
    {
        return kpoint;
    }

    public static int GetTotal()
    {
        return total;
    }

    /// <summary>
    /// Awards 1 point with 60% chance, 2 points with 35% and 3 points with 5%. For example, a roll
    /// of 72.3 gives 2 points. Random.Range with floats can return 100 itself, and that roll gives
    /// 1 point.
    /// </summary>
    public static void KpointPlus()
    {
        pointrange = UnityEngine.Random.Range(0f, 100f);
        addp = 1;
        if ((pointrange >= 60f) && (pointrange < 95f))
        {
            addp = 2;
        }
        if ((pointrange >= 95f) && (pointrange < 100f))
        {
            addp = 3;
        }
        kpoint += addp;
        pointdisp = true;
    }

    /// <summary>
    /// The ad utility passes the status, kind and message in that order.
    /// </summary>
    private void MovieRewardCallback(ArrayList vars)
    {
        int status = (int)vars[0];
        string kind = (string)vars[1];
        string message = (string)vars[2];

        switch (status)
        {
            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.INVALID_STATUS:
                break;
            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.START://再生成功
                break;
            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISH://再生終了
                // Play resumes only after the movie finishes, and the screen orientation is set
                // back to portrait first.
                Screen.orientation = ScreenOrientation.Portrait;
                gameoverText.SetActive(false);
                ContinueWindow.SetActive(false);
                PlayerController.Continue();
                cont = 1;
                break;
            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.ERROR://再生エラー
                errorPanel.SetActive(true);
                break;
            case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE://閉じる
                break;

        }
    }

    /// <summary>
    /// The three-second wait leaves the game-over text on screen before the scene changes.
    /// </summary>
    IEnumerator GoGameover()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("GameoverScene");
    }

    /// <summary>
    /// Uses the same three-second delay as GoGameover, then loads the score-saving scene.
    /// </summary>
    IEnumerator GoSaveScore()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("SaveScore");
    }
}
