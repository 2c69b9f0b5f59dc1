using UnityEngine;
using Xunit;

public class TitleTests : Play
{
	[Fact]
	public void T1_FirstLaunchSeedsProgressAndALaterLaunchKeepsIt ()
	{
		Load ("TitleScene");
		Assert.Equal (new[] { 1, 0 }, PlayerPrefsX.GetIntArray ("SUSHI LIST") [0..2]);
		Assert.Equal (new[] { 2, 1, 0 }, PlayerPrefsX.GetIntArray ("SUSHI LOCK") [0..3]);
		Assert.Equal (1, PlayerPrefs.GetInt ("LEVEL"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TUTORIAL"));
		Assert.Equal (0f, GameObject.Find ("Sushi1").transform.position.x);
		Assert.False (Shown ("tutobutton"));

		PlayerPrefs.SetInt ("TUTORIAL", 1);
		PlayerPrefs.SetInt ("LEVEL", 4);
		Load ("TitleScene");
		Assert.Equal (4, PlayerPrefs.GetInt ("LEVEL"));
		Assert.True (Shown ("tutobutton"));
	}
}
