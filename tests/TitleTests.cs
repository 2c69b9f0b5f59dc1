/*
 * Title-screen tests: Own writes saved progress that a launch keeps, Load builds the scene, and
 * Press clicks a TitleDirector method and runs frames so slides and scene changes finish. The
 * tests check the character carousel, start, options, rating, bonus code, mute, scene buttons,
 * back key and language against the screen and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : Play
{
	[Fact]
	public void FirstLaunchSeedsProgressAndALaterLaunchKeepsIt ()
	{
		Load ("TitleScene");
		// A first launch on an empty store seeds character 1, the lock list 2, 1, level 1 and
		// tutorial not done.
		Assert.Equal (new[] { 1, 0 }, PlayerPrefsX.GetIntArray ("SUSHI LIST") [0..2]);
		Assert.Equal (new[] { 2, 1, 0 }, PlayerPrefsX.GetIntArray ("SUSHI LOCK") [0..3]);
		Assert.Equal (1, PlayerPrefs.GetInt ("LEVEL"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TUTORIAL"));
		Assert.Equal (0f, GameObject.Find ("Sushi1").transform.position.x);
		Assert.False (Shown ("tutobutton"));

		// A later launch keeps stored values and shows the tutorial button once TUTORIAL is 1.
		PlayerPrefs.SetInt ("TUTORIAL", 1);
		PlayerPrefs.SetInt ("LEVEL", 4);
		Load ("TitleScene");
		Assert.Equal (4, PlayerPrefs.GetInt ("LEVEL"));
		Assert.True (Shown ("tutobutton"));
	}

	// Saved progress owning these characters, in carousel order.
	static void Own (params int[] chr)
	{
		// Unowned slots stay 0 in the 30-entry list.
		int[] list = new int[30];
		chr.CopyTo (list, 0);
		// With FIRST START set the launch does not seed over this list, as the carousel tests
		// show.
		PlayerPrefs.SetInt ("FIRST START", 1);
		PlayerPrefsX.SetIntArray ("SUSHI LIST", list);
		// SUSHI POINTER is the index of the last owned entry; CHR POINTER counts from 1, so 1
		// selects the first character.
		PlayerPrefs.SetInt ("SUSHI POINTER", chr.Length - 1);
		PlayerPrefs.SetInt ("CHR POINTER", 1);
	}

	// The character in the middle of the screen.
	static string Selected ()
	{
		return Program.Middle (GameObject.Find ("SushiBase").transform).gameObject.name;
	}

	static bool Arrow (string name)
	{
		return GameObject.Find (name).transform.localScale.x != 0f;
	}

	static void Press (string method, float seconds = 0.6f)
	{
		Do ("click TitleDirector " + method);
		// The default 0.6 s lets a carousel slide or scene change finish; 0 s leaves it running.
		Engine.Run (seconds);
	}

	[Fact]
	public void CarouselMovesThroughOwnedCharacters ()
	{
		Own (1, 3, 5);
		Load ("TitleScene");
		// On the first of three characters the left arrow is hidden, on the last the right.
		Assert.Equal (("Sushi1", false, true), (Selected (), Arrow ("leftbutton"), Arrow ("rightbutton")));
		Press ("RightButtonDown");
		Assert.Equal (("Sushi3", true, true), (Selected (), Arrow ("leftbutton"), Arrow ("rightbutton")));
		Press ("RightButtonDown");
		Assert.Equal (("Sushi5", true, false), (Selected (), Arrow ("leftbutton"), Arrow ("rightbutton")));
		Press ("LeftButtonDown");
		Assert.Equal (("Sushi3", true, true), (Selected (), Arrow ("leftbutton"), Arrow ("rightbutton")));
		// a press during a slide is ignored
		Press ("RightButtonDown", 0f);
		Press ("LeftButtonDown");
		Assert.Equal (("Sushi5", true, false), (Selected (), Arrow ("leftbutton"), Arrow ("rightbutton")));
	}

	[Fact]
	public void StartSavesTheCharacterAndGoesToTutorialFirst ()
	{
		Own (4, 7);
		Load ("TitleScene");
		Press ("RightButtonDown");
		Press ("StartButtonDown");
		// Start stores the selected character and its 1-based position 2, then opens the tutorial
		// because TUTORIAL is still 0.
		Assert.Equal ((7, 2, "Tutorial"), (PlayerPrefs.GetInt ("MY CHR"), PlayerPrefs.GetInt ("CHR POINTER"), Scene));

		PlayerPrefs.SetInt ("TUTORIAL", 1);
		Load ("TitleScene");
		// CHR POINTER 2 restores the selection, so Start goes straight to the game with character
		// 7.
		Press ("StartButtonDown");
		Assert.Equal ((7, 2, "GameScene"), (PlayerPrefs.GetInt ("MY CHR"), PlayerPrefs.GetInt ("CHR POINTER"), Scene));
	}

	[Fact]
	public void FlickToggleSavedWhenOptionsClose ()
	{
		Load ("TitleScene");
		Press ("OptionButtonDown");
		TitleDirector title = Script<TitleDirector> ();
		Assert.True (Shown ("OptionTitle") && title.toggle1.isOn && !title.toggle2.isOn && !Shown ("SushiBase"));
		// Changing the flick toggle alone writes nothing; closing the options saves FLICK 1.
		Press ("FlickToggleChange", 0f);
		Assert.Equal (0, PlayerPrefs.GetInt ("FLICK"));
		Press ("OptionCloseButtonDown", 0f);
		Assert.Equal (1, PlayerPrefs.GetInt ("FLICK"));
		Assert.True (!Shown ("optionWindow") && Shown ("SushiBase"));
	}

	[Fact]
	public void RateLowAsksForInquiryAndHighForReview ()
	{
		Load ("TitleScene");
		Press ("OptionButtonDown");
		Press ("RateOpenButtonDown", 0f);
		Press ("StarButtonDown 2", 0f);
		// Star 2 is filled and star 3 left empty; two stars count as low and lead to the inquiry
		// panel.
		Assert.Equal (("buttonPicture1", "buttonPicture0"), (Star (2), Star (3)));
		Press ("RateExecButtonDown", 0f);
		Assert.True (Shown ("inquriyPanel") && !Shown ("ratePanel") && !Shown ("reviewwindow"));
		Press ("InquriyButtonDown 0", 0f);
		Assert.Contains ("[open url] https://forms.example/inquiry", output.ToString ());
		Assert.True (Shown ("optionWindow") && !Shown ("inquriyPanel"));

		Press ("RateOpenButtonDown", 0f);
		// Reopening the rating resets the stars; three count as high and open the review window.
		Assert.Equal ("buttonPicture0", Star (0));
		Press ("StarButtonDown 3", 0f);
		Assert.Equal ("buttonPicture1", Star (3));
		Press ("RateExecButtonDown", 0f);
		Assert.True (Shown ("reviewwindow") && !Shown ("inquriyPanel"));
		Press ("ReviewOKButtonDown", 0f);
		Assert.Contains ("[open url] https://play.google.com/store/apps/details?id=", output.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("REVIEW FLAG"));
	}

	[Fact]
	public void BonusCodeAddsCharacter12 ()
	{
		Load ("TitleScene");
		// A wrong code shows the miss window, and Retry returns to input.
		Press ("PassButton", 0f);
		Do ("type WRONG");
		Press ("PassinputButton", 0f);
		Assert.True (Shown ("passmissWindow") && !Shown ("passWindow"));
		Press ("PassRetryButton", 0f);
		Do ("type YOUR_BONUS_PASSWORD");
		Press ("PassinputButton", 0f);
		Assert.True (Shown ("passokWindow") && !Shown ("passmissWindow"));
		// Accepting the code appends character 12 after character 1 and moves SUSHI POINTER to it.
		Press ("PassOKButton", 0f);
		Assert.Equal (new[] { 1, 12, 0 }, PlayerPrefsX.GetIntArray ("SUSHI LIST") [0..3]);
		Assert.Equal (1, PlayerPrefs.GetInt ("SUSHI POINTER"));
		Press ("RightButtonDown");
		Assert.Equal ("Sushi12", Selected ());
	}

	[Fact]
	public void MuteTogglesSoundAndIsKept ()
	{
		Load ("TitleScene");
		Do ("click MuteButton MuteButtonDown");
		Image icon = GameObject.Find ("MuteButton").GetComponent<Image> ();
		// Muting sets listener volume 0, swaps the icon and stores MUTE 1, which the reload below
		// applies again.
		Assert.Equal ((0f, "buttonPicture0", 1), (AudioListener.volume, icon.sprite.name, PlayerPrefs.GetInt ("MUTE")));
		Do ("screen");
		Assert.Contains ("volume 0\n", output.ToString ());
		Assert.Contains ("[MuteButton] picture buttonPicture0\n", output.ToString ());
		Load ("TitleScene");
		icon = GameObject.Find ("MuteButton").GetComponent<Image> ();
		Assert.Equal ((0f, "buttonPicture0"), (AudioListener.volume, icon.sprite.name));
		Do ("click MuteButton MuteButtonDown");
		Assert.Equal ((1f, "buttonPicture1", 0), (AudioListener.volume, icon.sprite.name, PlayerPrefs.GetInt ("MUTE")));
	}

	[Fact]
	public void MailRecommendAndSceneButtons ()
	{
		Load ("TitleScene");
		Press ("MailButtonDown");
		Press ("RecommendButton");
		Assert.Contains ("[open url] https://forms.example/inquiry", output.ToString ());
		// The recommend button calls into an Android class.
		Assert.Contains ("[android] jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController.show", output.ToString ());
		foreach ((string button, string scene) in new[] { ("RankingButtonDown", "Ranking"), ("ShopButtonDown", "Shop"), ("TutoButtonDown", "Tutorial") }) {
			Load ("TitleScene");
			Press (button);
			Assert.Equal (scene, Scene);
		}
	}

	[Fact]
	public void AndroidBackKeyAsksBeforeQuitting ()
	{
		Load ("TitleScene");
		Do ("key escape");
		// Off Android the back key opens no dialog.
		Assert.Null (DialogManager.Instance.OpenMessage);
		Do ("platform android");
		Do ("key escape");
		Assert.Equal ("Quit the application?", DialogManager.Instance.OpenMessage);
		Do ("dialog no");
		Assert.DoesNotContain ("[quit]", output.ToString ());
		Do ("key escape");
		Do ("dialog yes");
		Assert.Contains ("[quit]", output.ToString ());
	}

	[Fact]
	public void EnglishTextUnlessJapanese ()
	{
		Load ("TitleScene");
		Text text = GameObject.Find ("Catchcopy").GetComponent<Text> ();
		// English text is set at size 30; with Japanese the text changes and the size drops to 14.
		Assert.Equal (("Race down the highway", 30), (text.text, text.fontSize));
		Do ("language japanese");
		Load ("TitleScene");
		text = GameObject.Find ("Catchcopy").GetComponent<Text> ();
		Assert.Equal (("高速道路を駆け抜けろ", 14), (text.text, text.fontSize));
	}

	[Fact]
	public void BonusCodeWorksOnlyOnce ()
	{
		Load ("TitleScene");
		// PASS01 marks the code as used, so the right code is refused and nothing is added.
		PlayerPrefs.SetInt ("PASS01", 1);
		Press ("PassButton", 0f);
		Do ("type YOUR_BONUS_PASSWORD");
		Press ("PassinputButton", 0f);
		Assert.True (Shown ("passmissWindow") && !Shown ("passokWindow"));
		Press ("PassNoButton", 0f);
		Assert.True (Shown ("SushiBase") && !Shown ("passmissWindow"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SUSHI POINTER"));
	}

	[Fact]
	public void OptionsKeepFlickModeAndRateWithoutStarAsksForInquiry ()
	{
		Own (1);
		// A stored FLICK 1 switches the options to the second toggle.
		PlayerPrefs.SetInt ("FLICK", 1);
		Load ("TitleScene");
		Press ("OptionButtonDown");
		TitleDirector title = Script<TitleDirector> ();
		Assert.True (!title.toggle1.isOn && title.toggle2.isOn);
		Press ("RateOpenButtonDown", 0f);
		// Rating with no star chosen counts as low and goes to the inquiry panel.
		Press ("RateExecButtonDown", 0f);
		Assert.True (Shown ("inquriyPanel") && !Shown ("reviewwindow"));
		Press ("InquriyButtonDown 1", 0f);
		Press ("OptionCloseButtonDown", 0f);
		// Closing again writes the unchanged mode, so FLICK stays 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("FLICK"));
	}
}
