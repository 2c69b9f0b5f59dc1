/*
 * Game-over tests: Results writes a run's level, points and review flag, loads the game-over
 * scene, and each test clicks its buttons through host commands and checks texts, panels and saved
 * values. PlayerPrefs keys that Results does not rewrite, such as the sushi lock list, carry over
 * between calls within one test.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultsTests : Play
{
	// The accumulated score that is the top of level L (10000, 20000, 40000, 70000 …).
	static int Top (int level)
	{
		// Level 10 gives 10000 + 5000 × 11 × 10 = 560000; tests use this value to stay at a level
		// and one more to pass it.
		return 10000 + 5000 * (level + 1) * level;
	}

	static void Results (int acc, int level, int score = 6000, int point = 0, int review = 0)
	{
		// The title scene runs first so its first-launch seeding happens before the values below
		// overwrite the seeded ones.
		Load ("TitleScene");
		PlayerPrefs.SetInt ("ACC SCORE", acc);
		PlayerPrefs.SetInt ("LEVEL", level);
		PlayerPrefs.SetInt ("GET POINT", point);
		PlayerPrefs.SetInt ("TOTAL POINT", 500);
		PlayerPrefs.SetInt ("REVIEW FLAG", review);
		GameDirector.maxscore = score;
		Load ("GameoverScene");
	}

	static string Unlock ()
	{
		Do ("click GameoverDirector OkButtonDown");
		// Gives the English name in the unlock panel, or a dash when none opens.
		return Shown ("sushiopenPanel") ? TextOf ("sushinameengText") : "-";
	}

	[Fact]
	public void ResultsShowTheRunAndTheLevelUpUnlocksTheNextSushi ()
	{
		GameDirector.maxspeed = 250.5f;
		GameDirector.maxdistance = 1234.5f;
		GameDirector.highscore = 9000;
		// 25000 is above Top(1) = 20000 but not above Top(2) = 40000, so level 1 becomes 2 with
		// 40000 as the next threshold.
		Results (25000, 1, 4000, 30);
		Assert.Equal (new[] { "250.5 km/h", "1234.5 m", "4000", "9000", "30", "500" },
			Array.ConvertAll (new[] { "MaxSpeed", "MaxDistance", "MaxScore", "HighScore", "Point", "Total" }, TextOf));
		Assert.True (Shown ("levelupPanel") && Shown ("hintPanel"));
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal ((2, 40000), (PlayerPrefs.GetInt ("LEVEL"), PlayerPrefs.GetInt ("LEVELUP SCORE")));
		Assert.Equal ("Omelette", Unlock ());
		Assert.Equal ("たまご", TextOf ("sushinameText"));
		Assert.False (Shown ("levelupPanel"));
		// The seeded lock list 2, 1, 0 has its first 0 turned into 1.
		Assert.Equal (new[] { 2, 1, 1, 0 }, PlayerPrefsX.GetIntArray ("SUSHI LOCK") [0..4]);
		Do ("click GameoverDirector hintCloseButton");
		Assert.False (Shown ("hintPanel"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void LevelFollowsTheThresholdsOnlyRisesAndEachOkUnlocksOneSushi ()
	{
		// Each row restarts from stored level 0: exactly Top(L) keeps level L, one point more
		// reaches L + 1, and the next threshold is Top of the new level, e.g. Top(3) + 1 gives
		// level 4 and 110000.
		foreach ((int acc, int level, int next) in new[] { (Top (0), 0, 10000), (Top (1), 1, 20000), (Top (1) + 1, 2, 40000), (Top (2), 2, 40000), (Top (2) + 1, 3, 70000), (Top (3) + 1, 4, 110000) }) {
			Results (acc, 0);
			Assert.Equal ((level, next), (PlayerPrefs.GetInt ("LEVEL"), PlayerPrefs.GetInt ("LEVELUP SCORE")));
		}
		// Two presses unlock one sushi each; the third brings up no unlock panel.
		Assert.Equal ("Omelette Salmon -", Unlock () + " " + Unlock () + " " + Unlock ());
		Assert.Equal (new[] { 2, 1, 1, 1, 0 }, PlayerPrefsX.GetIntArray ("SUSHI LOCK") [0..5]);
		Results (Top (11), 3);
		Assert.Equal ("Negi-toro Yellowtail", Unlock () + " " + Unlock ());
		// 40001 would only reach level 3, so stored level 5 stays and no level-up panel appears.
		Results (Top (2) + 1, 5);
		Assert.Equal (5, PlayerPrefs.GetInt ("LEVEL"));
		Assert.False (Shown ("levelupPanel"));
	}

	[Fact]
	public void MovieDoublesThePointsInRedAndCloseDeclines ()
	{
		Do ("platform android");
		Results (0, 1, 6000, 120);
		Assert.Equal ("120 240", TextOf ("pointadd") + " " + TextOf ("pointadd2"));
		Do ("click GameoverDirector MovieButtonDown");
		Engine.Run (0.5f);
		Assert.False (Shown ("addpointPanel"));
		// Total 620 is the stored 500 plus the extra 120 the movie adds; Point shows the doubled
		// 240.
		Assert.Equal (("240", "620"), (TextOf ("Point"), TextOf ("Total")));
		Assert.Equal ((240, 620), (PlayerPrefs.GetInt ("GET POINT"), PlayerPrefs.GetInt ("TOTAL POINT")));
		Assert.Equal (new Color (1f, 0.1f, 0f, 1f), GameObject.Find ("Total").GetComponent<Text> ().color);

		Results (0, 1, 6000, 120);
		Do ("click GameoverDirector MovieCloseButtonDown");
		Engine.Run (0.5f);
		Assert.False (Shown ("addpointPanel"));
		Assert.Equal (("120", "500"), (TextOf ("Point"), TextOf ("Total")));
		Assert.Equal (500, PlayerPrefs.GetInt ("TOTAL POINT"));
	}

	[Fact]
	public void RewardVideoWithNoNetworkShowsTheErrorAndKeepsThePoints ()
	{
		Do ("platform android");
		Do ("network off");
		Results (0, 1, 6000, 120);
		Do ("click GameoverDirector MovieButtonDown");
		Engine.Run (0.5f);
		Assert.True (Shown ("errorPanel"));
		Assert.Equal (("120", "500"), (TextOf ("Point"), TextOf ("Total")));
		Assert.Equal ((120, 500), (PlayerPrefs.GetInt ("GET POINT"), PlayerPrefs.GetInt ("TOTAL POINT")));
	}

	[Fact]
	public void RatingPromptAtLevelTenAndAgainAtFifteenAfterLater ()
	{
		// Level 10 at flag 0 opens the rating prompt; four stars lead to the review window and
		// Later sets flag 3.
		Results (Top (10), 10);
		Assert.True (Shown ("ratePanel"));
		Do ("click GameoverDirector StarButtonDown 4");
		Do ("click GameoverDirector RateButtonDown");
		Assert.True (Shown ("reviewwindow"));
		Do ("click GameoverDirector ReviewAfterButtonDown");
		Assert.False (Shown ("reviewwindow"));
		Assert.Equal (3, PlayerPrefs.GetInt ("REVIEW FLAG"));

		// At flag 3 the prompt returns at level 15; two stars lead to the inquiry panel instead
		// and set flag 1.
		Results (Top (15), 15, review: 3);
		Assert.True (Shown ("ratePanel"));
		Do ("click GameoverDirector StarButtonDown 2");
		Assert.Equal (new[] { "buttonPicture1", "buttonPicture0" }, new[] { Star (2), Star (3) });
		Do ("click GameoverDirector RateButtonDown");
		Assert.True (Shown ("inquriyPanel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("REVIEW FLAG"));
		Do ("click GameoverDirector InquriyButtonDown 0");
		Assert.Contains ("[open url] https://feedback.example/form", output.ToString ());
	}

	[Fact]
	public void RatingPromptOnlyInItsLevelWindowsAndTheFlagMovesFromZeroAndThree ()
	{
		// The rows bracket the windows: flag 0 shows the prompt for levels 10 to 14 and flag 3 for
		// 15 to 19.
		foreach ((int level, int review, bool shown) in new[] { (9, 0, false), (14, 0, true), (15, 0, false), (14, 3, false), (19, 3, true), (20, 3, false), (12, 2, false) }) {
			Results (Top (level), level, review: review);
			Assert.Equal (shown, Shown ("ratePanel"));
		}
		// Each row sets its starting flag: from 0, OK, NG and Later give 1, 2 and 3; from 3 every
		// button gives 4.
		foreach ((int from, string button, int to) in new[] { (0, "OK", 1), (0, "NG", 2), (0, "After", 3), (3, "OK", 4), (3, "NG", 4), (3, "After", 4) }) {
			Results (0, 1, review: from);
			Do ("click GameoverDirector Review" + button + "ButtonDown");
			Assert.Equal (to, PlayerPrefs.GetInt ("REVIEW FLAG"));
		}
		// The six presses open the store page exactly twice in all.
		Assert.Equal (2, output.ToString ().Split ("[open url] https://play.google.com/store/apps/details?id=").Length - 1);
	}

	[Fact]
	public void RetryHomeShopMailAndTheBackKey ()
	{
		Results (0, 1);
		Do ("click GameoverDirector MailButtonDown");
		Engine.Run (0.5f);
		Assert.Contains ("[open url] https://feedback.example/form", output.ToString ());
		Do ("click GameoverDirector ShopButtonDown");
		Engine.Run (0.5f);
		Assert.Equal ("Shop", Scene);

		Do ("platform android");
		Results (0, 1);
		// On Android the back key asks first; yes only logs the quit, so the scene stays and Home
		// still works.
		Do ("key escape");
		Assert.Equal ("Quit the application?", DialogManager.Instance.OpenMessage);
		Do ("dialog yes");
		Assert.Contains ("[quit]", output.ToString ());
		Do ("click GameoverDirector HomeButtonDown");
		Engine.Run (0.6f);
		Assert.Equal ("TitleScene", Scene);
		Assert.Contains ("[ad] interstitial", output.ToString ());
		Results (0, 1);
		Do ("click GameoverDirector RetryButtonDown");
		Engine.Run (0.6f);
		Assert.Equal ("GameScene", Scene);
	}

	[Fact]
	public void TweetSharesAScreenshotWithTheScore ()
	{
		GameDirector.maxspeed = 250.5f;
		Results (0, 1);
		Do ("click GameoverDirector TweetButtonDown");
		Assert.Contains ("[screenshot] image.png", output.ToString ());
		// The share waits for the screenshot: right after the tap only the screenshot is logged,
		// and after 1.05 s the share text carries score, speed and the image's saved path.
		Assert.DoesNotContain ("[share]", output.ToString ());
		Engine.Run (1.05f);
		Assert.Matches (@"\[share\] SCORE:6000 MAX SPEED:250\.5km/h RECORDED! #\w+ https://share\.example/app \(image: " + Regex.Escape (Application.persistentDataPath + "/image.png") + @"\)", output.ToString ());
	}
}
