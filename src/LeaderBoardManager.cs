/*
 * Shows the online leaderboard. Start finds the player's rank by counting stored SushiScore
 * records with a higher score than the saved high score. Update asks LeaderBoard for the top
 * rankers and, once topRankers is filled, writes one 25-row page into the UI. The offset startnum
 * moves in steps of 25 between 0 and 75, and each move clears both fetched flags so Update fetches
 * and draws again. The loading overlay stays up until a page is drawn or the count fails.
 */
using NCMB;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LeaderBoardManager : MonoBehaviour
{
    LeaderBoard lBoard;
    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("SushiScore");
    public GameObject[] number = new GameObject[25];
    public GameObject[] ename = new GameObject[25];
    public GameObject[] escore = new GameObject[25];
    public GameObject yournumber;
    public GameObject yourname;
    public GameObject yourscore;
    public GameObject errorscreen;
    public GameObject nextButton;
    public GameObject prevButton;
    public GameObject topdisp;
    bool isRankFetched;
    bool isLeaderBoardFetched;
    int myscore;
    int startnum;
    string myname;
    public AudioSource sound01;
    public AudioSource sound02;
    
    bool backButton;

    public GameObject loading;

    // Use this for initialization
    void Start()
    {
        loading.SetActive(true);

        lBoard = new LeaderBoard();
        errorscreen.SetActive(false);
        myscore =
            PlayerPrefs.GetInt("HIGH SCORE", 0);
        for (int i = 0; i < 25; i++)
        {
            // Rows are found by the names No0 to No24, Name0 to Name24 and Score0 to Score24,
            // replacing any inspector assignment; a missing row makes Update throw.
            number[i] = GameObject.Find("No" + i);
            ename[i] = GameObject.Find("Name" + i);
            escore[i] = GameObject.Find("Score" + i);
        }
        isRankFetched = false;
        isLeaderBoardFetched = false;
        myname = PlayerPrefs.GetString("PLAYER NAME");
        
        // Rank is one plus the count of strictly higher scores, so with 4 higher scores the rank
        // shows 5 and ties do not push the player down.
        query.WhereGreaterThan("score", myscore);
        
        query.CountAsync((count, e) =>
        {
            if (e != null)
            {
                //件数取得時にエラーが発生した場合の処理
                loading.SetActive(false);
                errorscreen.SetActive(true);
            }
            else
            {
                yournumber.GetComponent<Text>().text =
        (count + 1).ToString();

                yourname.GetComponent<Text>().text =
        myname;

                yourscore.GetComponent<Text>().text =
        myscore.ToString();

            }
        });

        AudioSource[] sounds = GetComponents<AudioSource>();
        sound01 = sounds[0];
        sound02 = sounds[1];
    }

    // Update is called once per frame
    void Update()
    {
        if (!isRankFetched)
        {
            // isRankFetched limits fetchTopRankers to one call per page change instead of one per
            // frame.
            lBoard.fetchTopRankers();
            isRankFetched = true;
        }

        if (lBoard.topRankers != null && !isLeaderBoardFetched)
        {
            for (int i = 0; i < 25; i++)
            {
                number[i].GetComponent<Text>().text =
                (startnum + i + 1).ToString();

                // Reads entries startnum to startnum + 24, so topRankers must hold at least
                // startnum + 25 entries, which is 100 on the last page.
                ename[i].GetComponent<Text>().text =
        lBoard.topRankers[i + startnum].printname();

                escore[i].GetComponent<Text>().text =
        lBoard.topRankers[i + startnum].printscore();

                topdisp.GetComponent<Text>().text =
        "TOP " + (startnum + 1).ToString() + "-" + (startnum + 25).ToString();

            }

            isLeaderBoardFetched = true;
            loading.SetActive(false);

        }

        if (startnum == 0)
        {
            prevButton.SetActive(false);
        }
        else
        {
            prevButton.SetActive(true);
        }

        // 75 is the last offset, showing ranks 76 to 100.
        if (startnum == 75)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }
    }


    public void PushNextButton()
    {
        startnum += 25;

        // Clamped at 75; when a press would go past it, the sound and refetch are skipped.
        if (startnum > 75)
        {
            startnum = 75;
        }
        else
        {
            sound02.PlayOneShot(sound02.clip);
            isRankFetched = false;

            isLeaderBoardFetched = false;
        }


    }

    public void PushPrevButton()
    {
        startnum -= 25;

        // Clamped at 0, with the sound and refetch skipped the same way.
        if (startnum < 0)
        {
            startnum = 0;
        }
        else
        {
            sound02.PlayOneShot(sound02.clip);
            isRankFetched = false;
            isLeaderBoardFetched = false;
        }
    }


    public void PushBackButton()
    {
        sound01.PlayOneShot(sound01.clip);
        StartCoroutine("Gohome");
    }

    public void PushReturnButton()
    {
        sound01.PlayOneShot(sound01.clip);
        StartCoroutine("Gohome");
    }

    IEnumerator Gohome()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("TitleScene");     //タメがあるシーン
    }

}
