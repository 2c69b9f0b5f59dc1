/*
 * Tutorial tests: the next-page button slides the pages one at a time, and the finish buttons
 * depend on whether the tutorial has been completed.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Play
{
	[Fact]
	public void PagesSlideOneAtATimeThenStartOrGoHome ()
	{
		// the first launch seeds the saved progress
		Load ("TitleScene");
		Load ("Tutorial");
		TutorialDirector tutorial = Script<TutorialDirector> ();
		Assert.True (Shown ("startbutton") && !Shown ("homebutton") && !Shown ("backbutton"));
		foreach (float x in new[] { -800f, -1600f }) {
			// Each press moves the pages 800 left and disables the button until the 0.5 s slide
			// ends.
			Do ("click TutorialDirector NextPageButtonDown");
			Assert.False (tutorial.nextpagebutton.interactable);
			Engine.Run (0.5f);
			Assert.Equal (x, GameObject.Find ("Pages").transform.localPosition.x);
			Assert.True (tutorial.nextpagebutton.interactable);
		}
		Do ("click TutorialDirector StartButtonDown");
		Engine.Run (0.5f);
		// Starting marks the tutorial done, so later visits show Home and Back instead of Start.
		Assert.Equal ((1, "GameScene"), (PlayerPrefs.GetInt ("TUTORIAL"), Scene));

		foreach (string button in new[] { "TutorialDirector HomeButtonDown", "backbutton PushBackButton" }) {
			Load ("Tutorial");
			Assert.True (!Shown ("startbutton") && Shown ("homebutton") && Shown ("backbutton"));
			Do ("click " + button);
			Engine.Run (0.5f);
			Assert.Equal ("TitleScene", Scene);
		}
	}
}
