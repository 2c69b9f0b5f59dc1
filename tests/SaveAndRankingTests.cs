/*
 * Saves a run from the save-score scene and reads the ranking back from the local NCMB store,
 * whose file each test starts without. The ranking test seeds 110 records through SaveScore.save,
 * then pages through the leaderboard and finally corrupts the store file to reach the error
 * screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NCMB;
using UnityEngine;
using Xunit;

public class SaveAndRankingTests : Play
{
	[Fact]
	public void TypedNameAndTheRunAreSavedToTheRanking ()
	{
		Load ("TitleScene");
		PlayerPrefs.SetInt ("MY CHR", 3);
		PlayerPrefs.SetInt ("LEVEL", 5);
		GameDirector.maxscore = 12345;
		GameDirector.maxspeed = 250.5f;
		GameDirector.maxdistance = 1234.5f;
		Load ("SaveScore");
		Do ("type Sushi King");
		Do ("click SaveScoreDirector SaveButtonDown");
		Assert.Equal ("Sushi King", PlayerPrefs.GetString ("PLAYER NAME"));
		List<NCMBObject> found = null;
		// The callback has already run when FindAsync returns, so found is set before the assert.
		new NCMBQuery<NCMBObject> ("SushiScore").FindAsync ((list, e) => found = list);
		NCMBObject run = Assert.Single (found);
		// Whole numbers come back as long and fractional values as double.
		Assert.Equal (new object[] { "Sushi King", 12345L, 250.5, 1234.5, 3L, 5L, "English" },
			Array.ConvertAll (new[] { "name", "score", "speed", "distance", "mychr", "level", "language" }, key => run [key]));
		Assert.Equal ("GameoverScene", Scene);
	}

	[Fact]
	public void RankingShowsOwnRankAndPagesThroughTheTop100 ()
	{
		Load ("TitleScene");
		SaveScore save = new GameObject ("Seed").AddComponent<SaveScore> ();
		// Two records a score, 0 to 54000: 48 above 30000, two tied with it.
		for (int i = 0; i < 110; i++) {
			save.save ("P" + i, i / 2 * 1000, 100f, 100f, 1, 1, "English");
		}
		PlayerPrefs.SetInt ("HIGH SCORE", 30000);
		PlayerPrefs.SetString ("PLAYER NAME", "Me");
		Load ("Ranking");
		// Scores 31000 to 54000 are held by 48 records, so the player's 30000 ranks 49th.
		Assert.Equal ("49 Me 30000", TextOf ("yournumber") + " " + TextOf ("yourname") + " " + TextOf ("yourscore"));
		// Ties list the lower index first: rank 1 is P108, and rank 26 is P85, the second record
		// at 42000.
		Assert.Equal ("TOP 1-25 1 P108 54000", Page (0));
		Assert.False (Shown ("prevButton"));
		Do ("click LeaderBoardManager PushNextButton");
		Assert.Equal ("TOP 26-50 26 P85 42000", Page (0));
		Assert.True (Shown ("prevButton") && Shown ("nextButton"));
		Do ("click LeaderBoardManager PushNextButton");
		Do ("click LeaderBoardManager PushNextButton");
		Do ("click LeaderBoardManager PushNextButton");
		// Rank 100 is the second record at 5000, and no next button follows this page.
		Assert.Equal ("TOP 76-100 100 P11 5000", Page (24));
		Assert.False (Shown ("nextButton"));
		Do ("click LeaderBoardManager PushPrevButton");
		Assert.Equal ("TOP 51-75 51 P58 29000", Page (0));
		Do ("click LeaderBoardManager PushBackButton");
		Engine.Run (0.5f);
		Assert.Equal ("TitleScene", Scene);

		File.WriteAllText (Environment.GetEnvironmentVariable ("NCMB_STORE"), "garbage");
		Load ("Ranking");
		Assert.True (Shown ("errorscreen"));
		Do ("click LeaderBoardManager PushReturnButton");
		Engine.Run (0.5f);
		Assert.Equal ("TitleScene", Scene);
	}

	static string Page (int row)
	{
		return TextOf ("topdisp") + " " + TextOf ("No" + row) + " " + TextOf ("Name" + row) + " " + TextOf ("Score" + row);
	}
}
