/*
 * Shows a three-page tutorial strip that slides 800 units left per Next press, and offers Start on
 * a first visit or Home and Back afterwards. moveflag steps through 0 (page 1), 1 (sliding), 2
 * (page 2), 3 (sliding) and 4 (page 3); Update advances each slide and re-enables Next at each
 * stop. StartButtonDown sets TUTORIAL to 1, which the title scene reads to go straight to the game
 * next time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialDirector : MonoBehaviour {

    public GameObject startbutton;
    public Button nextpagebutton;
    public GameObject backbutton;
    public GameObject homebutton;

    public GameObject movebase;
    int moveflag;
    float posx;
    float movetimer;

    // Use this for initialization
    void Start () {
        posx = 0;

        if (PlayerPrefs.GetInt("TUTORIAL") != 0)
        {
            startbutton.SetActive(false);
            homebutton.SetActive(true);
            backbutton.SetActive(true);
        }
        else
        {
            startbutton.SetActive(true);
            homebutton.SetActive(false);
            backbutton.SetActive(false);
        }

        movetimer = 0;
    }
	
	// Update is called once per frame
	void Update () {

        if (moveflag == 1)
        {
            // Moves 160 units once at least 0.02 s has built up, at most one step per frame, so a
            // page takes five steps and slow frames slow the slide.
            if (movetimer >= 0.02f)
            {
                posx += 160;
                movetimer = 0;
                movebase.transform.localPosition = new Vector3(-posx, 0, 0);
            }
            movetimer += Time.deltaTime;

            // posx only grows in whole steps of 160, so the exact float comparison is met after
            // five steps at 800 and after ten at 1600.
            if (posx == 800)
            {
                moveflag = 2;
                nextpagebutton.interactable = true;
                movetimer = 0;
            }
        }

        if (moveflag == 3)
        {
            if (movetimer >= 0.02f)
            {
                posx += 160;
                movetimer = 0;
                movebase.transform.localPosition = new Vector3(-posx, 0, 0);
            }
            movetimer += Time.deltaTime;

            if (posx == 1600)
            {
                moveflag = 4;
                nextpagebutton.interactable = true;
                movetimer = 0;
            }
        }
    }

    public void NextPageButtonDown()
    {       
        GetComponent<AudioSource>().Play();
        nextpagebutton.interactable = false;     

        // The checks run in this order, so 0 becomes 1 and the second check then fails; presses
        // during a slide are blocked by disabling the button above.
        if (moveflag == 0)
        {
            moveflag = 1;
        }

        if (moveflag == 2)
        {
            moveflag = 3;
        }
    }

    public void HomeButtonDown()
    {
        GetComponent<AudioSource>().Play();
        StartCoroutine("Gohome");
    }

    public void StartButtonDown()
    {
        GetComponent<AudioSource>().Play();
        // Marks the tutorial as seen before loading the game, so later visits show Home and Back
        // instead of Start.
        if (PlayerPrefs.GetInt("TUTORIAL") == 0)
        {
            PlayerPrefs.SetInt("TUTORIAL", 1);
        }
        StartCoroutine("GoGame");
    }

    IEnumerator GoGame()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("GameScene");
    }

    IEnumerator Gohome()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("TitleScene");
    }
}
