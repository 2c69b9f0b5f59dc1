// The scenes, built in code as the scene files would hold them: the objects the scripts look up,
// their components, and the values Unity's inspector would set.
using System;
using System.Reflection;
using NCMB;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	// Levels at which sushi 1 to 11 unlock; the sushi names follow them.
	static readonly int[] unlocklevel = { 1, 1, 2, 4, 7, 11, 16, 22, 29, 37, 50 };

	/// <summary>
	/// SceneManager.LoadPending clears every object and then calls the builder stored under the
	/// loaded name, so each builder starts from an empty scene. This table must be filled before
	/// the first LoadScene is handled, because a name with no entry makes builders[active] throw.
	/// </summary>
	public static void Register ()
	{
		SceneManager.builders ["TitleScene"] = Title;
		SceneManager.builders ["Tutorial"] = Tutorial;
		SceneManager.builders ["GameScene"] = Game;
		SceneManager.builders ["SaveScore"] = SaveScoreScene;
		SceneManager.builders ["GameoverScene"] = Gameover;
		SceneManager.builders ["Shop"] = Shop;
		SceneManager.builders ["Ranking"] = Ranking;
	}

	static void Title ()
	{
		Ads ();
		Label ("LogText", "");
		Label ("Catchcopy", "高速道路を駆け抜けろ", "Race down the highway", 30);
		GameObject mute = Obj ("MuteButton");
		mute.AddComponent<Image> ();
		Fill (mute.AddComponent<MuteButtonController> ());
		TitleDirector title = Director<TitleDirector> (3);
		title.sushibase = Obj ("SushiBase");
		title.sushiobj = new GameObject[12];
		for (int i = 0; i < 12; i++) {
			// Characters not owned stand out of sight.
			GameObject sushi = Obj ("Sushi" + (i + 1), title.sushibase);
			sushi.transform.localPosition = new Vector3 (-100f, 0f, 0f);
			sushi.AddComponent<sushirot> ().sushi = sushi;
			title.sushiobj [i] = sushi;
		}
		// The array is allocated before Fill because Fill only fills slots of arrays that already
		// exist. Here Fill makes button0 to button4, each with an Image and a Button.
		title.button = new Button[5];
		// The names listed start inactive. Fields already set, such as sushibase and the button
		// array, keep their values.
		Fill (title, "passWindow", "passmissWindow", "passokWindow", "optionWindow", "tutobutton", "ratePanel", "inquriyPanel", "reviewwindow");
		foreach (Button star in title.button) {
			Under (title.ratePanel, star.gameObject);
		}
		GameObject input = Obj ("PassInput", title.passWindow);
		input.AddComponent<InputField> ();
		input.AddComponent<InputManager> ();
		Label ("OptionTitle", "オプション", "Options", 0).transform.SetParent (title.optionWindow.transform);
		// Fill made toggle1 and toggle2 above. Parenting them to optionWindow means they show and
		// hide with it.
		title.toggle1.transform.SetParent (title.optionWindow.transform);
		title.toggle2.transform.SetParent (title.optionWindow.transform);
	}

	static void Tutorial ()
	{
		TutorialDirector tutorial = Director<TutorialDirector> (1);
		tutorial.movebase = Obj ("Pages");
		for (int i = 0; i < 3; i++) {
			// Pages sit 800 apart along x relative to Pages: Page1 at 0, Page2 at 800 and Page3 at
			// 1600.
			Obj ("Page" + (i + 1), tutorial.movebase).transform.localPosition = new Vector3 (800f * i, 0f, 0f);
		}
		Fill (tutorial);
		// backbutton is a GameObject field that Fill gave a Text, so the BackButtonController goes
		// on that same object.
		tutorial.backbutton.AddComponent<BackButtonController> ();
	}

	static void Game ()
	{
		GameObject player = Obj ("Player");
		player.tag = "Cube";
		player.transform.position = new Vector3 (0f, 0f, -450f);
		// Light enough that a player who catches the items outruns the chasing cube.
		player.AddComponent<Rigidbody> ().mass = 0.3f;
		// The extents are 0.75, 0.75 and 1, which is half of this size times the scale. The
		// engine's overlap test adds these to the other collider's extents on each axis.
		player.AddComponent<BoxCollider> ().size = new Vector3 (1.5f, 1.5f, 2f);
		for (int i = 0; i < 5; i++) {
			player.AddComponent<AudioSource> ();
		}
		PlayerController pc = player.AddComponent<PlayerController> ();
		pc.player = player;
		pc.playeranim = Obj ("PlayerAnim", player);
		pc.chr = new GameObject[12];
		// Chr1 to Chr12 start inactive under PlayerAnim and are stored in chr in the same order.
		for (int i = 0; i < 12; i++) {
			pc.chr [i] = Obj ("Chr" + (i + 1), pc.playeranim);
			pc.chr [i].SetActive (false);
		}
		pc.maincam = Obj ("Main Camera", player);
		// Camera.main finds the active object tagged MainCamera, so this tag is what makes the
		// camera reachable.
		pc.maincam.tag = "MainCamera";
		pc.maincam.AddComponent<Camera> ();
		foreach (string name in new[] { "PartcleEmitter01", "PartcleEmitter02", "PartcleEmitter03", "PartcleEmitter04", "Explosion01b", "Effect01" }) {
			Obj (name).AddComponent<ParticleSystem> ();
		}
		// This is looked up by name, so it depends on the loop just above having made the emitter.
		pc.ps4 = GameObject.Find ("PartcleEmitter04");
		pc.cubeOver = Obj ("CubeOver");
		pc.cubeOver.tag = "CubeOver";
		pc.cubeOver.AddComponent<Rigidbody> ();
		pc.cubeOver.AddComponent<BoxCollider> ().size = new Vector3 (20f, 10f, 10f);
		CubeOverController cube = pc.cubeOver.AddComponent<CubeOverController> ();
		cube.cubeover = pc.cubeOver;
		cube.player = player;
		// Prefab takes Beam out of the scene's object list, so it neither updates nor collides
		// until a copy is made from it.
		pc.beamPrefab = Prefab ("Beam", "Beam");
		// Deep enough that at the highest top speed, 700, it can't pass an obstacle between frames.
		pc.beamPrefab.AddComponent<BoxCollider> ().size = new Vector3 (0.5f, 0.5f, 12f);
		pc.beamPrefab.AddComponent<BeamController> ();
		// Fill makes objects only for fields still null. player, playeranim, chr, maincam, ps4,
		// cubeOver and beamPrefab were set above and are kept, and the names listed start hidden.
		Fill (pc, "peffect", "limit", "redscreen", "tooslowText", "dangerText", "count3", "count2", "count1", "pausePanel");
		// Fill gave each of these GameObjects a Text, and their wording is set on it here.
		pc.limit.GetComponent<Text> ().text = "LIMIT";
		pc.tooslowText.GetComponent<Text> ().text = "TOO SLOW";
		pc.dangerText.GetComponent<Text> ().text = "DANGER";
		pc.readyText.GetComponent<Text> ().text = "READY";
		pc.goText.GetComponent<Text> ().text = "GO";
		pc.count3.GetComponent<Text> ().text = "3";
		pc.count2.GetComponent<Text> ().text = "2";
		pc.count1.GetComponent<Text> ().text = "1";

		GameDirector game = Director<GameDirector> (0);
		game.speedText = Label ("Speed", "0");
		game.distanceText = Label ("Distance", "0");
		game.lifeText = Label ("Life", "0");
		game.zandanText = Label ("Tama", "0");
		game.pointText = Label ("Point", "0");
		game.levelText = Label ("LevelText", "0");
		game.gameoverText = Label ("GameOverText", "GAME OVER");
		game.player = player;
		// Both scripts share one pause panel. It has to be set before Fill(game), which would
		// otherwise make a second, separate pausePanel.
		game.pausePanel = pc.pausePanel;
		Fill (game, "addpointText", "errorPanel");
		// contspText and ContinueWindow come from Fill. Moving the text under the window ties its
		// visibility to the window's.
		game.contspText.transform.SetParent (game.ContinueWindow.transform);

		GameObject highway1 = Obj ("Highway1");
		GameObject highway2 = Obj ("Highway2");
		highway2.transform.position = new Vector3 (0f, 0f, 2000f);
		HighwayGenerator highways = Director<HighwayGenerator> (0);
		highways.highway1 = highway1;
		highways.highway2 = highway2;
		highways.player = player;

		ObsObjGenerator obs = Director<ObsObjGenerator> (0);
		obs.player = player;
		obs.mainlight = Obj ("Directional Light").AddComponent<Light> ();
		obs.obsobjPrefab = Obstacle ("ObsObj");
		obs.obsobjPrefabmove = Obstacle ("Yunomi");
		obs.obsobjPrefabmove.AddComponent<YunomiMove> ().yunomi = obs.obsobjPrefabmove;
		obs.knife = Obstacle ("Knife");
		obs.knife.AddComponent<KnifeMove> ().knife = obs.knife;
		obs.shadow = Prefab ("Shadow", "Untagged");
		obs.shadow.AddComponent<AccItemDelete> ();
		Fill (obs);
		obs.zoneText.GetComponent<Text> ().text = "TUNNEL ZONE";
		obs.zoneText.transform.SetParent (obs.zoneDisp.transform);

		AccItemGenerator items = Director<AccItemGenerator> (0);
		items.player = player;
		items.accitemPrefab = Item ("AccItem");
		items.breakPrefab = Item ("BreakItem");
		items.superPrefab = Item ("SuperAccItem");

		KobanGenerator kobans = Director<KobanGenerator> (0);
		kobans.player = player;
		kobans.kobanPrefab = Prefab ("Koban", "Untagged");
		kobans.kobanPrefab.AddComponent<BoxCollider> ();
		kobans.kobanPrefab.AddComponent<AudioSource> ();
		kobans.kobanPrefab.AddComponent<KobanDelete> ().kobanObj = kobans.kobanPrefab;

		SpotlightGenerator spotlights = Director<SpotlightGenerator> (0);
		spotlights.player = player;
		spotlights.spotlight = Prefab ("Spotlight", "Untagged");
		spotlights.spotlight.AddComponent<Light> ();
		spotlights.spotlight.AddComponent<AccItemDelete> ();
		Ads ();
	}

	static void SaveScoreScene ()
	{
		Label ("NameLabel", "名前を入力してください", "Enter your name", 0);
		GameObject input = Obj ("NameInput");
		input.AddComponent<InputField> ();
		input.AddComponent<InputManager> ();
		SaveScoreDirector director = Director<SaveScoreDirector> (0);
		// SaveScore goes on the director's own object, so the director holds its reference from
		// the start.
		director.saveScore = director.gameObject.AddComponent<SaveScore> ();
	}

	static void Gameover ()
	{
		Ads ();
		foreach (string name in new[] { "MaxSpeed", "MaxDistance", "MaxScore", "HighScore", "Point", "Total" }) {
			Label (name, "");
		}
		GameoverDirector over = Director<GameoverDirector> (2);
		over.unlocklevel = unlocklevel;
		over.button = new Button[5];
		Fill (over, "sushiopenPanel", "ratePanel");
		foreach (Button star in over.button) {
			Under (over.ratePanel, star.gameObject);
		}
		// Each panel's texts are moved under it so they show and hide with the panel. Fill made
		// all of these fields.
		Under (over.levelupPanel, over.levelupdisp, over.totalscore, over.nextlevel);
		Under (over.sushiopenPanel, over.sushinameText, over.sushinameengText);
		Under (over.addpointPanel, over.pointadd, over.pointadd2);
		Under (over.hintPanel, Label ("Hint", "アイテムを取ってスピードを上げよう", "Pick up items to speed up", 0));
	}

	static void Shop ()
	{
		ShopDirector shop = Director<ShopDirector> (3);
		shop.unlocklevel = unlocklevel;
		// Every array is sized 10 before Fill, which then makes button0 to button9, panel0 to
		// panel9 and so on.
		shop.button = new Button[10];
		shop.panel = new GameObject[10];
		shop.sushiImage = new GameObject[10];
		shop.unlockText = new GameObject[10];
		shop.boughtText = new GameObject[10];
		// An array name in the hidden list hides every slot, so all ten sushi images and SOLD
		// texts start inactive.
		Fill (shop, "buyPanel", "notbuyPanel", "sushiImage", "boughtText");
		for (int i = 0; i < 10; i++) {
			shop.boughtText [i].GetComponent<Text> ().text = "SOLD";
			Under (shop.panel [i], shop.unlockText [i]);
		}
		Under (shop.buyPanel, shop.itemnameText, shop.itemnameengText, shop.nedanText);
		// The whole sushiImage array goes in as the params argument, which puts all ten images
		// under buyPanel.
		Under (shop.buyPanel, shop.sushiImage);
		Under (shop.notbuyPanel, Label ("NotEnough", "ポイントが足りません", "Not enough points", 0));
	}

	static void Ranking ()
	{
		LeaderBoardManager board = Director<LeaderBoardManager> (2);
		// The arrays are not made here, so LeaderBoardManager must already hold number, ename and
		// escore with at least 25 slots each, for rows No0 to No24.
		for (int i = 0; i < 25; i++) {
			board.number [i] = Label ("No" + i, "-");
			board.ename [i] = Label ("Name" + i, "-");
			board.escore [i] = Label ("Score" + i, "-");
		}
		// This runs after the loop, so the 25 rows of labels are kept and only fields still null
		// get new objects.
		Fill (board);
	}

	static void Ads ()
	{
		Obj ("AdfurikunMovieInterstitialUtility").AddComponent<AdfurikunMovieInterstitialUtility> ();
		Obj ("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility> ();
		Obj ("AdfurikunUtility").AddComponent<AdfurikunUtility> ();
	}

	// Each director sits on an object named after its script, with the AudioSources it reads.
	static T Director<T> (int sounds) where T : MonoBehaviour
	{
		GameObject go = Obj (typeof(T).Name);
		for (int i = 0; i < sounds; i++) {
			go.AddComponent<AudioSource> ();
		}
		return go.AddComponent<T> ();
	}

	static GameObject Obj (string name, GameObject parent = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent.transform);
		}
		return go;
	}

	// A text with Japanese wording gets TextLocalizer's English text.
	static GameObject Label (string name, string text, string english = null, int englishFontSize = 0)
	{
		GameObject go = Obj (name);
		go.AddComponent<Text> ().text = text;
		if (english != null) {
			TextLocalizer localizer = go.AddComponent<TextLocalizer> ();
			localizer.englishText = english;
			localizer.englishFontSize = englishFontSize;
		}
		return go;
	}

	static void Under (GameObject parent, params GameObject[] children)
	{
		foreach (GameObject child in children) {
			child.transform.SetParent (parent.transform);
		}
	}

	static GameObject Prefab (string name, string tag)
	{
		GameObject go = Engine.Prefab (new GameObject (name));
		go.tag = tag;
		return go;
	}

	static GameObject Obstacle (string name)
	{
		GameObject go = Prefab (name, "ObsObj");
		CapsuleCollider capsule = go.AddComponent<CapsuleCollider> ();
		// The unscaled extents are 1, 1.5 and 1: the radius across x and z, and half the height
		// along y.
		capsule.radius = 1f;
		capsule.height = 3f;
		go.AddComponent<AudioSource> ();
		go.AddComponent<ObsObjDelete> ().obsObj = go;
		return go;
	}

	static GameObject Item (string tag)
	{
		GameObject go = Prefab (tag, tag);
		go.AddComponent<BoxCollider> ();
		go.AddComponent<AccItemDelete> ();
		return go;
	}

	// Fills the script's empty public GameObject, Text, Button, Toggle, Image and Sprite fields
	// and array slots with new objects named after them; the hidden ones start inactive.
	static void Fill (MonoBehaviour script, params string[] hidden)
	{
		foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			// The ad objects and the log text are looked up by the scripts themselves.
			if (f.Name.StartsWith ("adf") || f.Name == "ltext") {
				continue;
			}
			// For example, in Game the name limit is listed, so it is made inactive, while
			// readyText is not listed and starts active.
			bool active = Array.IndexOf (hidden, f.Name) < 0;
			if (f.FieldType.IsArray) {
				Array slots = (Array)f.GetValue (script);
				// A null array is skipped, so the caller has to allocate it. Only null slots are
				// replaced, each named as the field plus its index, such as button0.
				for (int i = 0; slots != null && i < slots.Length; i++) {
					if (slots.GetValue (i) == null) {
						slots.SetValue (Make (f.Name + i, f.FieldType.GetElementType (), active), i);
					}
				}
			} else if (f.GetValue (script) == null) {
				// Only a null field is set, so values the builder assigned earlier are kept. A
				// field of any other type gets null back from Make and stays null.
				f.SetValue (script, Make (f.Name, f.FieldType, active));
			}
		}
	}

	static object Make (string name, Type type, bool active)
	{
		if (type == typeof(Sprite)) {
			return new Sprite { name = name };
		}
		if (type != typeof(GameObject) && type != typeof(Text) && type != typeof(Button) && type != typeof(Toggle) && type != typeof(Image)) {
			return null;
		}
		GameObject go = Obj (name);
		go.SetActive (active);
		// A GameObject field also gets a Text, so scripts can set its wording through
		// GetComponent<Text>. A Text field gets that component itself.
		if (type == typeof(GameObject) || type == typeof(Text)) {
			Text text = go.AddComponent<Text> ();
			return type == typeof(Text) ? text : go;
		}
		if (type == typeof(Button)) {
			// A Button also gets an Image, while Toggle and Image fields get only their own
			// component.
			go.AddComponent<Image> ();
		}
		return go.AddComponent (type);
	}
}
