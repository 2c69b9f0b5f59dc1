/*
 * Plays the game scene end to end through the host helpers: load a scene, send taps, swipes, keys
 * and clicks, run the engine for a time, then read shown objects, HUD texts, prefs and the
 * player's position and forward speed. Static helpers place prefab copies relative to the car,
 * force crashes and drive the car like a player, steering toward items and away from obstacles.
 * Drive fills the shared set seen, which the course test reads after each call, so only the
 * sightings of the latest call count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	/// <summary>
	/// Obstacle names seen ahead, with " moving" or " falling" added; cleared at the start of each
	/// Drive.
	/// </summary>
	static readonly HashSet<string> seen = new HashSet<string> ();

	/// <summary>
	/// Looked up on each read, so it follows whatever Player the current scene has; it throws when
	/// none is active.
	/// </summary>
	static Vector3 P { get { return GameObject.Find ("Player").transform.position; } }

	/// <summary>
	/// Forward speed; the HUD shows twice this as km/h, so V 150 reads 300.0.
	/// </summary>
	static float V { get { return GameObject.Find ("Player").GetComponent<Rigidbody> ().velocity.z; } }

	// A copy of a generator's prefab in the player's lane, dz ahead.
	static GameObject Put (GameObject prefab, float y, float dz)
	{
		GameObject go = UnityEngine.Object.Instantiate (prefab);
		go.transform.position = new Vector3 (P.x, y, P.z + dz);
		return go;
	}

	static void Items (string kind, int count)
	{
		AccItemGenerator items = Script<AccItemGenerator> ();
		// Any kind other than "acc" or "super" gives the brake item.
		GameObject prefab = kind == "acc" ? items.accitemPrefab : kind == "super" ? items.superPrefab : items.breakPrefab;
		for (int i = 1; i <= count; i++) {
			// Items go 10, 20, 30 units ahead in the car's lane, and the following 0.7 s lets the
			// car run through them.
			Put (prefab, -0.68f, 10f * i);
		}
		Engine.Run (0.7f);
	}

	// An obstacle where the car will be on the next frame, whatever its speed.
	static void Crash (int times)
	{
		for (int i = 0; i < times; i++) {
			// V / 60 is the distance covered in one frame at 60 frames a second, so the car meets
			// the obstacle on its next step.
			Put (Script<ObsObjGenerator> ().obsobjPrefab, -0.75f, V / 60f);
			Engine.Run (0.1f);
		}
	}

	static GameObject Ahead (string name)
	{
		// The first such object more than 100 units ahead of the car, or null when there is none.
		return Engine.objects.Find (go => go.name == name && go.transform.position.z > P.z + 100f);
	}

	// How far ahead a lane is clear; a moving obstacle blocks the lanes next to it.
	static float Clear (float lane)
	{
		// 400 is the answer when nothing in range blocks the lane.
		float near = 400f;
		foreach (GameObject go in Engine.objects) {
			Vector3 p = go.transform.position;
			// Hidden obstacles, with scale x 0, and those more than 4 units behind do not count;
			// one within 2.6 of the lane blocks it, a Yunomi within 6, so a Yunomi at x 5 blocks
			// lane 0 too.
			if (go.tag == "ObsObj" && go.transform.localScale.x != 0f && p.z > P.z - 4f && Math.Abs (p.x - lane) < (go.name.StartsWith ("Yunomi") ? 6f : 2.6f)) {
				near = Math.Min (near, p.z - P.z);
			}
		}
		return near;
	}

	// Plays on as a player would: steers onto the next item ahead when its lane is clear up to it,
	// else clear of obstacles; notes those seen ahead and returns the most within 500 units.
	static int Drive (float seconds)
	{
		int most = 0;
		seen.Clear ();
		// a swipe takes 8 frames
		for (int frame = 0; frame < seconds * 60f;) {
			GameObject item = null;
			foreach (GameObject go in Engine.objects) {
				float z = go.transform.position.z;
				// Picks the nearest item more than 5 units ahead.
				if ((go.tag == "AccItem" || go.tag == "SuperAccItem") && z > P.z + 5f && (item == null || z < item.transform.position.z)) {
					item = go;
				}
			}
			float best = P.x;
			// The car goes for the item only if nothing blocks its lane before the item is
			// reached.
			if (item != null && Clear (item.transform.position.x) > item.transform.position.z - P.z) {
				best = item.transform.position.x;
			} else {
				foreach (float lane in new[] { 0f, -5f, 5f }) {
					// A lane replaces the current pick only when it is clear more than 1 unit
					// further; ties keep the earlier of 0, -5, 5.
					if (Clear (lane) > Clear (best) + 1f) {
						best = lane;
					}
				}
			}
			// A swipe moves one lane, so the neighbouring lane toward the pick must be clear for
			// more than 30 units first.
			if (best != P.x && Clear (P.x + Math.Sign (best - P.x) * 5f) > 30f) {
				Do (best > P.x ? "swipe right" : "swipe left");
				frame += 8;
			} else {
				Engine.Run (0.05f);
				// 0.05 s is 3 frames at 60 a second.
				frame += 3;
			}
			// Counts obstacle clones between 50 and 550 units ahead and keeps the largest count
			// seen.
			most = Math.Max (most, Engine.objects.FindAll (go => go.name == "ObsObj(Clone)" && go.transform.position.z > P.z + 50f && go.transform.position.z < P.z + 550f).Count);
			foreach (GameObject go in Engine.objects) {
				Vector3 p = go.transform.position;
				if (go.tag == "ObsObj" && p.z > P.z) {
					// An x that is not a multiple of 5, such as 2.5, marks a moving obstacle; a y
					// between 0 and 50 marks a falling one.
					seen.Add (go.name + (p.x % 5f != 0f ? " moving" : "") + (p.y > 0f && p.y < 50f ? " falling" : ""));
				}
			}
		}
		return most;
	}

	[Fact]
	public void IntroEasesTheCameraInShowsReadyThenGoAndOpensInputPastZ0 ()
	{
		Load ("GameScene");
		Transform cam = GameObject.Find ("Main Camera").transform;
		// The camera starts high at y 40 and is partway down 1.6 s later.
		Assert.Equal (new Vector3 (7f, 40f, 3.5f), cam.localPosition);
		Engine.Run (1.6f);
		Assert.InRange (cam.localPosition.y, 16f, 39f);
		Engine.Run (1f);
		Assert.True (Shown ("readyText"));
		Engine.Run (1.7f);
		// A swipe before GO is ignored: the car stays in lane 0 and has not yet passed z 0.
		Do ("swipe right");
		Assert.InRange (P.z, -10f, 0f);
		Assert.Equal (0f, P.x);
		Assert.False (Shown ("goText"));
		Engine.Run (0.1f);
		Assert.False (Shown ("readyText"));
		Assert.True (Shown ("goText"));
		// Once GO shows, the camera has settled at about y 15.53, tilted about 12.2 degrees.
		Assert.Equal (15.53f, cam.localPosition.y, 0.1f);
		Assert.Equal (12.2f, cam.localEulerAngles.x, 0.1f);
		Do ("swipe right");
		Assert.Equal (5f, P.x);
		Engine.Run (1.5f);
		Assert.False (Shown ("goText"));
	}

	[Fact]
	public void ASwipeMovesOneLaneAndNeverPastTheOuterLanes ()
	{
		// Each platform is tried with both FLICK settings.
		foreach ((string platform, int flick) in new[] { ("desktop", 0), ("desktop", 1), ("android", 0), ("android", 1) }) {
			PlayerPrefs.SetInt ("FLICK", flick);
			Do ("platform " + platform);
			Load ("GameScene");
			Engine.Run (4.6f);
			// Two swipes right reach 5 and stop there; three left reach -5 and stop; one right
			// comes back to 0.
			foreach ((string side, float x) in new[] { ("right", 5f), ("right", 5f), ("left", 0f), ("left", -5f), ("left", -5f), ("right", 0f) }) {
				Do ("swipe " + side);
				Assert.Equal (x, P.x);
			}
		}
	}

	[Fact]
	public void ATapFiresABeamWhileAmmoLastsAndAHitHidesTheObstacle ()
	{
		Load ("GameScene");
		Engine.Run (4.6f);
		Drive (30f);
		// At least 150, that is 300 km/h on the HUD.
		Assert.True (V >= 150f);
		// where a beam as shallow as the obstacle would pass it between two frames
		GameObject obstacle = Put (Script<ObsObjGenerator> ().obsobjPrefab, -0.75f, 64f);
		Do ("tap");
		// Ammo drops from 3 to 2, and a second tap while the beam is out fires nothing.
		Assert.Equal ("2", TextOf ("Tama"));
		Assert.True (Shown ("Beam(Clone)"));
		Do ("tap");
		Assert.Equal ("2", TextOf ("Tama"));
		Engine.Run (0.5f);
		Assert.Equal (0f, obstacle.transform.localScale.x);
		Assert.True (GameObject.Find ("Explosion01b").GetComponent<ParticleSystem> ().isPlaying);
		Assert.True (obstacle.transform.position.z < P.z);
		// A beam hit hides the obstacle without costing a life.
		Assert.Equal ("3", TextOf ("Life"));
		Do ("screen");
		// The screen dump lists the playing explosion and leaves out the hidden obstacle.
		Assert.Contains ("Explosion01b playing\n", output.ToString ());
		Assert.DoesNotContain ("[ObsObj] at " + obstacle.transform.position, output.ToString ());
		Drive (1.5f);
		// Ammo left after each later tap: 1, then 0, and a tap at 0 fires nothing.
		foreach (string left in new[] { "1", "0", "0" }) {
			Drive (2f);
			Do ("tap");
			Assert.Equal (left, TextOf ("Tama"));
		}
		Assert.False (Shown ("Beam(Clone)"));
	}

	[Fact]
	public void ItemsPushTheSpeedUpOrDownUnderASteadyDragAndTheCap ()
	{
		Load ("GameScene");
		// only the items put here, on a road with no obstacles
		Script<AccItemGenerator> ().enabled = false;
		Script<ObsObjGenerator> ().enabled = false;
		Engine.Run (5.6f);
		Do ("swipe left");
		float v = V;
		Engine.Run (1f);
		// With no items and no obstacles the speed falls about 2.6 each second.
		Assert.Equal (v - 2.6f, V, 1);
		// Speed change per single item, including the drag over the 0.7 s run: acc adds 42 to 46,
		// brake takes 52 to 56, super adds 183 to 188.
		foreach ((string kind, float low, float high) in new[] { ("acc", 42f, 46f), ("break", -56f, -52f), ("super", 183f, 188f) }) {
			v = V;
			Items (kind, 1);
			Assert.InRange (V - v, low, high);
		}
		Assert.False (Shown ("limit"));
		Assert.False (Shown ("PartcleEmitter04"));
		Items ("super", 4);
		// Four more supers reach the cap of 400, 800 km/h, which shows LIMIT and starts the
		// emitter.
		Assert.Equal (400f, V);
		Assert.Equal ("LIMIT", TextOf ("limit"));
		Assert.True (GameObject.Find ("PartcleEmitter04").GetComponent<ParticleSystem> ().isPlaying);
		Engine.Run (2f);
		Items ("break", 1);
		// A brake item 2 s later puts the speed back under the cap and turns LIMIT and the emitter
		// off.
		Assert.InRange (V, 340f, 375f);
		Assert.False (Shown ("limit"));
		Assert.False (Shown ("PartcleEmitter04"));
	}

	[Fact]
	public void TheScoreGrowsWithTheSquareOfSpeedAndTheHudShowsTheRun ()
	{
		PlayerPrefs.SetInt ("LEVEL", 4);
		Load ("GameScene");
		Engine.Run (5f);
		int score = int.Parse (TextOf ("Distance"));
		Engine.Run (1f);
		// 10 ticks at about 196 km/h: 196 * 196 / 7000 = 5.5, so 5 each
		Assert.Equal (score + 50, int.Parse (TextOf ("Distance")));
		// The speed text is twice V with one decimal.
		Assert.Equal ((V * 2f).ToString ("F1"), TextOf ("Speed"));
		// Life, ammo, points and level at the start, level read from the LEVEL pref.
		Assert.Equal (new[] { "3", "3", "0", "4" }, new[] { TextOf ("Life"), TextOf ("Tama"), TextOf ("Point"), TextOf ("LevelText") });
		// The first click shows the speed HUD in km/h; the second hides it.
		Do ("click GameDirector SpeedButtonDown");
		Assert.Equal ((V * 2f).ToString ("F1") + "km/h", TextOf ("HUD"));
		Do ("click GameDirector SpeedButtonDown");
		Assert.False (Shown ("HUD"));
		GameObject coin = Put (Script<KobanGenerator> ().kobanPrefab, 1f, 10f);
		Engine.Run (0.2f);
		// A picked coin is hidden by scale x 0 and adds 1 to 3 points, echoed as "+N pt" for under
		// 0.7 s.
		Assert.Equal (0f, coin.transform.localScale.x);
		Assert.InRange (int.Parse (TextOf ("Point")), 1, 3);
		Assert.Equal ("+" + TextOf ("Point") + "pt", TextOf ("addpointText"));
		Engine.Run (0.7f);
		Assert.False (Shown ("addpointText"));
		// Five supers are enough to reach the speed cap.
		Items ("super", 5);
		score = int.Parse (TextOf ("Distance"));
		Engine.Run (1f);
		// at the top speed of 800 km/h a tick brings about 90
		Assert.InRange (int.Parse (TextOf ("Distance")) - score, 880, 915);
	}

	[Fact]
	public void ObstaclesCostLivesAndTheChasingCubeEndsTheRun ()
	{
		Load ("GameScene");
		Engine.Run (4.6f);
		// One swipe, then 11.4 s without steering or items.
		Do ("swipe left");
		Engine.Run (11.4f);
		Assert.True (Shown ("dangerText"));
		Assert.Equal ("DANGER", TextOf ("dangerText"));
		Assert.False (Shown ("tooslowText"));
		// One crash costs a life, flashes the red screen for under 0.2 s and shows TOO SLOW.
		Crash (1);
		Assert.Equal ("2", TextOf ("Life"));
		Assert.True (Shown ("redscreen"));
		Assert.Equal ("TOO SLOW", TextOf ("tooslowText"));
		Engine.Run (0.2f);
		Assert.False (Shown ("redscreen"));
		Engine.Run (3f);
		// With no further crash, Life falls to 0 within 3 s, no continue window is offered and the
		// game over scene follows.
		Assert.Equal ("0", TextOf ("Life"));
		Assert.False (Shown ("ContinueWindow"));
		Engine.Run (3f);
		Assert.Equal ("GameoverScene", Scene);

		Load ("GameScene");
		// the results scene paused the game behind its hint
		Time.timeScale = 1f;
		Engine.Run (4.6f);
		Drive (36f);
		// Three crashes take all three lives, yet the speed stays between 100 and 400.
		Crash (3);
		Assert.Equal ("0", TextOf ("Life"));
		Assert.InRange (V, 100f, 400f);
		float x = P.x;
		Do (x > 0f ? "swipe left" : "swipe right");
		// Once the lives are gone a swipe no longer moves the car.
		Assert.Equal (x, P.x);
		Engine.Run (1f);
		Assert.Equal (0f, V);
		// Within a second the car stops and its model has turned through 720 degrees.
		Assert.Equal (720f, GameObject.Find ("PlayerAnim").transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void TheCourseIsLaidAheadClearedBehindAndHardensOverTime ()
	{
		Load ("GameScene");
		Engine.Run (4.6f);
		Drive (13f);
		GameObject[] placed = { Ahead ("ObsObj(Clone)"), Ahead ("AccItem(Clone)"), Ahead ("Koban(Clone)"), Ahead ("Spotlight(Clone)") };
		// After 13 s, obstacles, items, coins and lights all lie more than 100 units ahead.
		Assert.DoesNotContain (null, placed);
		// In the next 12 s at most one obstacle is ever in view between 50 and 550 units ahead,
		// and every object picked above is gone once passed.
		Assert.Equal (1, Drive (12f));
		foreach (GameObject go in placed) {
			Assert.DoesNotContain (go, Engine.objects);
		}
		// The two road pieces, 1000 apart, leapfrog forward: 3000 and 2000 here, 11000 and 13000
		// later.
		Assert.Equal (new[] { 3000f, 2000f }, new[] { GameObject.Find ("Highway1").transform.position.z, GameObject.Find ("Highway2").transform.position.z });
		Assert.Equal (2, Drive (31f));
		Assert.Equal (new[] { 11000f, 13000f }, new[] { GameObject.Find ("Highway1").transform.position.z, GameObject.Find ("Highway2").transform.position.z });
		// By then the light's red has dimmed to between 16/255 and 0.5.
		Assert.InRange (GameObject.Find ("Directional Light").GetComponent<Light> ().color.r, 16f / 255f, 0.5f);
		Drive (2f);
		Assert.True (Shown ("zoneDisp"));
		Assert.Equal ("TUNNEL ZONE", TextOf ("zoneText"));
		Drive (27f);
		// Moving Yunomi come only after VERY HARD ZONE, falling knives by NIGHTMARE ZONE.
		Assert.DoesNotContain ("Yunomi(Clone) moving", seen);
		Drive (3f);
		Assert.Equal ("VERY HARD ZONE", TextOf ("zoneText"));
		Drive (27f);
		Assert.Contains ("Yunomi(Clone) moving", seen);
		Assert.DoesNotContain ("Knife(Clone) falling", seen);
		Drive (3f);
		Assert.Equal ("NIGHTMARE ZONE", TextOf ("zoneText"));
		Assert.Contains ("Knife(Clone) falling", seen);
	}

	[Fact]
	public void TheBackKeyPausesResumeGoesOnWithoutFiringAndRetireGoesHome ()
	{
		Do ("platform android");
		Load ("GameScene");
		Engine.Run (4.6f);
		// On android the escape key pauses: time scale 0, the panel shows and the car holds still
		// for a second.
		Do ("key escape");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Shown ("pausePanel"));
		float z = P.z;
		Engine.Run (1f);
		Assert.Equal (z, P.z);
		Do ("click Player resumeButton");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Shown ("pausePanel"));
		Do ("tap");
		// The first tap after resuming fires nothing; ammo stays 3 until the next tap.
		Assert.Equal ("3", TextOf ("Tama"));
		Assert.True (P.z > z);
		Do ("tap");
		Assert.Equal ("2", TextOf ("Tama"));
		Do ("key escape");
		Do ("click Player retireButton");
		Engine.Frame ();
		Assert.Equal ("TitleScene", Scene);
		// Retiring reaches the title scene after one frame and sets the time scale back to 1.
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void TheContinueCountsDownAndRestoresTheRunAfterTheRewardVideo ()
	{
		Do ("platform android");
		Load ("GameScene");
		Engine.Run (4.6f);
		Do ("tap");
		Drive (36f);
		Crash (3);
		Engine.Run (1f);
		float restart = PlayerPrefs.GetFloat ("GAMEOVER SPEED");
		// The speed at game over is saved and offered, doubled, as the restart speed.
		Assert.InRange (restart, 151f, 400f);
		Assert.True (Shown ("ContinueWindow"));
		Assert.Equal ("Restart at " + (restart * 2f).ToString ("F1") + "km/h", TextOf ("contspText"));
		Do ("click GameDirector YesButtonDown");
		// Yes plays the reward video, then restores three lives and three ammo.
		Assert.Contains ("[ad] reward movie played", output.ToString ());
		Assert.False (Shown ("ContinueWindow"));
		Assert.Equal (new[] { "3", "3" }, new[] { TextOf ("Life"), TextOf ("Tama") });
		// The countdown shows 3, 2, 1 a second each with the car held at speed 0.
		foreach (string count in new[] { "count3", "count2", "count1" }) {
			Assert.True (Shown (count));
			Assert.Equal (0f, V);
			Engine.Run (1f);
		}
		Assert.True (Shown ("goText"));
		// After GO the car runs at the saved speed, less under 0.5.
		Assert.InRange (V, restart - 0.5f, restart);
		Engine.Run (0.1f);
		// The car blinks, shown at 0.1 s, hidden at 0.4 s, shown again 3 s later, while CubeOver
		// moves forward.
		Assert.True (Shown ("PlayerAnim"));
		Engine.Run (0.3f);
		Assert.False (Shown ("PlayerAnim"));
		Engine.Run (3f);
		Assert.True (Shown ("PlayerAnim"));
		Assert.True (GameObject.Find ("CubeOver").GetComponent<Rigidbody> ().velocity.z > 0f);
	}

	[Fact]
	public void KpointPlusAdds1For60Percent2For35And3For5 ()
	{
		int[] counts = new int[4];
		for (int seed = 0; seed < 60; seed++) {
			UnityEngine.Random.InitState (seed);
			float roll = UnityEngine.Random.Range (0f, 100f);
			// Reseeding makes KpointPlus draw the same first roll as this one, so the points added
			// are read from it: below 60 adds 1, below 95 adds 2, else 3.
			UnityEngine.Random.InitState (seed);
			int before = GameDirector.GetPoint ();
			GameDirector.KpointPlus ();
			int added = GameDirector.GetPoint () - before;
			Assert.Equal (roll < 60f ? 1 : roll < 95f ? 2 : 3, added);
			counts [added]++;
		}
		// All three outcomes turn up among the 60 seeds.
		Assert.All (counts [1..], n => Assert.True (n > 0));
	}

	[Fact]
	public void TheContinueNeedsTheNetworkAndRestartsAtLeastAt150AfterACrashAnd100AtAll ()
	{
		// With this MY CHR value the run starts with 10 ammo.
		PlayerPrefs.SetInt ("MY CHR", 11);
		Load ("GameScene");
		Engine.Run (4.6f);
		Do ("tap");
		Crash (3);
		Engine.Run (1f);
		// Crashing right after the start still offers the restart at 300 km/h, V 150.
		Assert.Equal ("Restart at 300.0km/h", TextOf ("contspText"));
		Do ("network off");
		// With the network off, Yes shows the error panel and keeps the continue window.
		Do ("click GameDirector YesButtonDown");
		Assert.True (Shown ("errorPanel"));
		Assert.True (Shown ("ContinueWindow"));
		Do ("click GameDirector ErrorOkButtonDown");
		Assert.False (Shown ("errorPanel"));
		Do ("network on");
		PlayerPrefs.SetFloat ("GAMEOVER SPEED", 40f);
		Do ("click GameDirector YesButtonDown");
		Assert.Equal (new[] { "3", "10" }, new[] { TextOf ("Life"), TextOf ("Tama") });
		Engine.Run (3f);
		// A saved game over speed of 40 still restarts at V 100.
		Assert.Equal (100f, V, 0);
	}

	[Fact]
	public void NoSavesTheTotalsAndOnlyANewHighScoreOf5000LeadsToSaveScore ()
	{
		// A short run below 5000 and a long run under a higher record both go to GameoverScene;
		// only a long run from a record of 0 goes to SaveScore.
		foreach ((int high, float drive, string scene) in new[] { (0, 3f, "GameoverScene"), (0, 60f, "SaveScore"), (1000000, 60f, "GameoverScene") }) {
			PlayerPrefs.SetInt ("HIGH SCORE", high);
			PlayerPrefs.SetInt ("TOTAL POINT", 10);
			PlayerPrefs.SetInt ("ACC SCORE", 100);
			PlayerPrefs.SetFloat ("MAX SPEED", 999f);
			Load ("GameScene");
			// the last results scene paused the game behind its hint
			Time.timeScale = 1f;
			Engine.Run (4.6f);
			Drive (drive);
			Crash (3);
			Engine.Run (2f);
			Do ("click GameDirector NoButtonDown");
			Assert.False (Shown ("ContinueWindow"));
			Engine.Run (3.1f);
			int score = GameDirector.GetScore ();
			Assert.Equal (scene, Scene);
			// 60 s of driving reach 5000, 3 s do not.
			Assert.Equal (drive > 5f, score >= 5000);
			Assert.Equal (Math.Max (high, score), PlayerPrefs.GetInt ("HIGH SCORE"));
			// MAX SPEED is replaced only along with a new high score.
			Assert.Equal (score > high ? GameDirector.GetMaxSpeed () : 999f, PlayerPrefs.GetFloat ("MAX SPEED"));
			Assert.Equal (10 + GameDirector.GetPoint (), PlayerPrefs.GetInt ("TOTAL POINT"));
			// Points and score are added to the saved totals whichever scene follows.
			Assert.Equal (100 + score, PlayerPrefs.GetInt ("ACC SCORE"));
		}
	}
}
