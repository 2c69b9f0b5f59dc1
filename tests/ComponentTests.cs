/*
 * Builds single game scripts on bare GameObjects inside a loaded scene, drives them by calling
 * their methods and stepping the engine a frame or a set time at a time, and checks the state each
 * one leaves. The button test reaches private fields through reflection to attach its Image and to
 * switch its event type.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : Play
{
	// A quiet scene, so no scene left by another test runs in these frames.
	public ComponentTests ()
	{
		Load ("Tutorial");
	}

	[Fact]
	public void UserAuthSignsUpLogsInAndOut ()
	{
		UserAuth auth = new GameObject ("Auth").AddComponent<UserAuth> ();
		// Signing up a second player makes that one current; a wrong password leaves the current
		// player unchanged.
		auth.signUp ("ebi", "ebi@example.com", "pw1");
		auth.signUp ("tako", "tako@example.com", "pw2");
		Assert.Equal ("tako", auth.currentPlayer ());
		auth.logIn ("ebi", "wrong");
		Assert.Equal ("tako", auth.currentPlayer ());
		auth.logIn ("ebi", "pw1");
		Assert.Equal ("ebi", auth.currentPlayer ());
		auth.logOut ();
		Assert.Null (auth.currentPlayer ());
	}

	[Fact]
	public void ScoreShowsPointsAndSaves ()
	{
		GameObject go = new GameObject ("Score");
		Score score = go.AddComponent<Score> ();
		score.scoreGUIText = go.AddComponent<GUIText> ();
		Engine.Frame ();
		// Points add up, 3 + 4 = 7, and the text shows them only after a frame has run; after Save
		// the pref keeps 7 while the text shows 0.
		score.AddPoint (3);
		score.AddPoint (4);
		Engine.Frame ();
		Assert.Equal ("7", score.scoreGUIText.text);
		score.Save ();
		Engine.Frame ();
		Assert.Equal ((7, "0"), (PlayerPrefs.GetInt ("Score"), score.scoreGUIText.text));
	}

	[Fact]
	public void CustomButtonPressesReleasesAndRunsItsEvents ()
	{
		GameObject go = new GameObject ("Button");
		go.transform.localScale = new Vector3 (2f, 2f, 2f);
		Image image = go.AddComponent<Image> ();
		CustomButton button = go.AddComponent<CustomButton> ();
		// The event type field is private, so it is switched through reflection for the ButtonUp
		// cases below.
		FieldInfo type = typeof(CustomButton).GetField ("_eventType", BindingFlags.Instance | BindingFlags.NonPublic);
		typeof(CustomButton).GetField ("_image", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (button, image);
		int runs = 0;
		UnityEngine.Events.UnityAction count = () => runs++;
		button.AddEvent (count);
		PointerEventData e = new PointerEventData ();

		button.OnPointerDown (e);
		// With the default event type, pressing fires the action once, shrinks the scale from 2 to
		// 0.9 and tints the image; releasing restores both without firing again.
		Assert.Equal ((0.9f, 191 / 255f, 1), (go.transform.localScale.x, image.color.r, runs));
		button.OnPointerUp (e);
		Assert.Equal ((2f, 1f, 1), (go.transform.localScale.x, image.color.r, runs));

		type.SetValue (button, CustomButton.EventType.ButtonUp);
		button.OnPointerDown (e);
		Assert.Equal (1, runs);
		button.OnPointerUp (e);
		Assert.Equal (2, runs);
		button.OnPointerDown (e);
		// Leaving the button between press and release cancels the ButtonUp event.
		button.OnPointerExit (e);
		button.OnPointerUp (e);
		Assert.Equal (2, runs);

		button.SetEnable (false);
		button.OnPointerDown (e);
		button.OnPointerUp (e);
		// A disabled button ignores presses: no action runs, the scale stays 2 and the image takes
		// the disabled tint.
		Assert.Equal ((2f, 100 / 255f, 2), (go.transform.localScale.x, image.color.r, runs));

		button.SetEnable (true);
		button.RemoveEvent (count);
		button.OnPointerDown (e);
		button.OnPointerUp (e);
		Assert.Equal (2, runs);
	}

	[Fact]
	public void ShakerCameraSpinnersAndBackButton ()
	{
		Vector3 stand = new Vector3 (1f, 2f, 3f);
		GameObject target = new GameObject ("Target");
		target.transform.position = stand;
		new GameObject ("Shaker").AddComponent<ObjectShaker> ().Shake (target);
		GameObject player = new GameObject ("Player");
		player.transform.position = new Vector3 (5f, 0f, 100f);
		GameObject cam = new GameObject ("Cam");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraController> ();
		GameObject sushi = new GameObject ("Sushi");
		sushi.AddComponent<sushirot> ().sushi = sushi;
		GameObject koban = new GameObject ("Koban");
		koban.transform.position = new Vector3 (0f, 0f, 150f);
		koban.AddComponent<KobanDelete> ().kobanObj = koban;

		// Three frames at 60 per second; the camera sits at the player plus (0, 4, -6).
		Engine.Run (3f / 60f);
		Assert.NotEqual (stand, target.transform.position);
		Assert.Equal (new Vector3 (5f, 4f, 94f), cam.transform.position);
		Assert.Equal ((1f, 6f), (sushi.transform.localEulerAngles.y, koban.transform.localEulerAngles.y));
		player.transform.position = new Vector3 (-5f, 0f, 200f);
		Engine.Run (0.5f);
		Assert.Equal (stand, target.transform.position);
		Assert.Equal (new Vector3 (-5f, 4f, 194f), cam.transform.position);
		// From 1 and 6 to 16 and 96 over the next 30 frames, the sushi turns 0.5 and the koban 3
		// degrees a frame.
		Assert.Equal ((16f, 96f), (sushi.transform.localEulerAngles.y, koban.transform.localEulerAngles.y));

		new GameObject ("Back").AddComponent<BackButtonController> ().PushBackButton ();
		// The scene change lands between 0.45 and 0.55 seconds after the back button is pushed.
		Engine.Run (0.45f);
		Assert.Equal ("Tutorial", Scene);
		Engine.Run (0.1f);
		Assert.Equal ("TitleScene", Scene);
	}
}
