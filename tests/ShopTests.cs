/*
 * Shop tests: Shop seeds a first launch through the title scene, then sets level and points and
 * opens the shop, whose buttons are clicked through host commands while points, the
 * owned-character list and button states are checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
	static void Shop (int level, int points)
	{
		Load ("TitleScene");
		PlayerPrefs.SetInt ("LEVEL", level);
		PlayerPrefs.SetInt ("TOTAL POINT", points);
		Load ("Shop");
	}

	[Fact]
	public void ShopShowsUnlockLevelsAndBuysACharacter ()
	{
		// At level 2 the first two items show no lock panel, while item 2 names the level that
		// unlocks it.
		Shop (2, 150);
		Assert.False (Shown ("panel0") || Shown ("panel1"));
		Assert.Equal ("Unlock at level 4", TextOf ("unlockText2"));
		Do ("click ShopDirector ItemButtonDown 1");
		Assert.Equal ("たまご Omelette 100", TextOf ("itemnameText") + " " + TextOf ("itemnameengText") + " " + TextOf ("nedanText"));
		Assert.True (Shown ("sushiImage1") && !Shown ("sushiImage0"));
		Do ("click ShopDirector BuyButtonDown");
		// Item 1 costs 100, so 150 points leave 50, and character 3 joins the owned list after
		// character 1.
		Assert.Equal ((50, "50"), (PlayerPrefs.GetInt ("TOTAL POINT"), TextOf ("pointText")));
		Assert.Equal (new[] { 1, 3, 0 }, PlayerPrefsX.GetIntArray ("SUSHI LIST") [0..3]);
		Assert.Equal (1, PlayerPrefs.GetInt ("SUSHI POINTER"));
		Assert.Equal (2, PlayerPrefsX.GetIntArray ("SUSHI LOCK") [2]);
		Assert.True (Shown ("boughtText1") && !Shown ("buyPanel"));
		Assert.False (GameObject.Find ("button1").GetComponent<Button> ().interactable);
		Do ("screen");
		Assert.Contains ("[button1] disabled\n", output.ToString ());
		Do ("click ShopDirector ItemButtonDown 0");
		Assert.True (Shown ("notbuyPanel") && !Shown ("buyPanel"));
		Do ("click ShopDirector PushBackButton");
		Engine.Run (0.5f);
		Assert.Equal ("TitleScene", Scene);
	}

	[Fact]
	public void ExactPriceBuysToZeroOneLessDoesNotAndBoughtItemsStaySold ()
	{
		// Item 9 costs 900, so 899 points only bring up the cannot-buy panel.
		Shop (50, 899);
		Do ("click ShopDirector ItemButtonDown 9");
		Assert.True (Shown ("notbuyPanel") && !Shown ("buyPanel"));
		Shop (50, 900);
		Do ("click ShopDirector ItemButtonDown 9");
		Assert.True (Shown ("buyPanel") && !Shown ("notbuyPanel"));
		Do ("click ShopDirector BuyButtonDown");
		Assert.Equal (0, PlayerPrefs.GetInt ("TOTAL POINT"));
		// Item 9 adds character 11 to the owned list.
		Assert.Equal (11, PlayerPrefsX.GetIntArray ("SUSHI LIST") [1]);
		// Reloading the shop keeps item 9 sold and disabled while item 8 stays clickable.
		Load ("Shop");
		Assert.True (Shown ("boughtText9") && !Shown ("panel9"));
		Assert.False (GameObject.Find ("button9").GetComponent<Button> ().interactable);
		Assert.True (GameObject.Find ("button8").GetComponent<Button> ().interactable);
	}
}
