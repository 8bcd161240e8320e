/*
 * Plays the game through Program.Start and Program.Command, as typed commands would, then checks
 * Engine.scene, PlayerPrefs and the console output. The constructor wipes PlayerPrefs and points
 * Console at a fresh StringWriter, so each test starts with no saved data and counts only its own
 * printed lines. Engine, Time, Input, PlayerPrefs and Console are static and shared, which is why
 * parallel runs are turned off. The helpers build on one another: Menu waits out the splash, Play
 * presses loadGame from the menu, and Hit also drops a block on the rocket.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Drives the game as the start does: the example's scenes and its commands.</summary>
public class GameTests {
	readonly StringWriter output = new StringWriter ();

	public GameTests () {
		// DeleteAll clears the values and deletes playerprefs.txt, so nothing saved by an earlier
		// test leaks in.
		PlayerPrefs.DeleteAll ();
		System.Console.SetOut (output);
	}

	static void Run (params string [] lines) {
		foreach (var line in lines)
			Program.Command (line);
	}

	static void Menu () {
		Program.Start ();
		Run ("wait 1.1");
	}

	static void Play () {
		Menu ();
		// The press frame loads the game scene at its end; the extra frame sends the new scene's
		// scripts their Start.
		Run ("press MenuScript.loadGame", "wait 0.02");
	}

	/// <summary>Once the game runs, holds the blocks off, so that how long the rocket lives doesn't depend on chance.</summary>
	static void NoBlocks () {
		// An inactive Spawner gets no Update; the clones are taken straight off the scene list
		// rather than through Destroy, so they are gone at once.
		Find ("Spawner").SetActive (false);
		Engine.scene.RemoveAll (g => g.name == "Falling Block(Clone)");
	}

	static GameObject Find (string name) => Engine.scene.Find (g => g.name == name);
	static string Text (string name) => Find (name).GetComponent<Text> ().text;
	static GameObject [] Blocks () => Engine.scene.FindAll (g => g.name == "Falling Block(Clone)").ToArray ();
	/// <summary>
	/// Counts printed lines that contain text as a substring, so Ad: matches every kind of ad line.
	/// </summary>
	int Lines (string text) => output.ToString ().Split ('\n').Count (l => l.Contains (text));

	[Fact]
	public void SplashOpensTheMenuAfterOneSecond () {
		Program.Start ();
		// 0.9 s is 45 frames and 0.2 s ten more, bracketing the one second the splash is expected
		// to last.
		Run ("wait 0.9");
		Assert.Null (Object.FindObjectOfType<MenuScript> ());
		Run ("wait 0.2");
		Assert.NotNull (Object.FindObjectOfType<MenuScript> ());
	}

	[Fact]
	public void MenuShowsTheBestAndTheStars () {
		PlayerPrefs.SetInt ("High", 600);
		PlayerPrefs.SetInt ("star", 40);
		Menu ();
		Assert.Equal ("600", Text ("High"));
		Assert.Equal ("40", Text ("Star"));
		Assert.Equal ("40", Text ("cart stars"));
	}

	[Fact]
	public void SettingsAreKeptAndReachTheAudio () {
		Menu ();
		Run ("press MenuScript.settings");
		Assert.True (Find ("settings screen").activeSelf);
		// Each set also calls its wiring handler; the next Menu () starts over from scene 0, so
		// what the new sliders and toggles show must come from PlayerPrefs.
		Run ("set MenuScript.volume 0.7", "set MenuScript.sensitivity 0.5", "set MenuScript.sound true", "set MenuScript.vbibration true", "press MenuScript.back");
		Assert.False (Find ("settings screen").activeSelf);
		Menu ();
		Assert.Equal (0.7f, Find ("volume").GetComponent<Slider> ().value);
		Assert.Equal (0.5f, Find ("sensitivity").GetComponent<Slider> ().value);
		Assert.True (Find ("sound").GetComponent<Toggle> ().isOn);
		Assert.True (Find ("vibration").GetComponent<Toggle> ().isOn);
		Assert.Equal (0.7f, Find ("menu").GetComponent<AudioSource> ().volume);
		Run ("press MenuScript.loadGame", "wait 0.04");
		Assert.Equal (0.7f, Find ("sounds").GetComponent<AudioSource> ().volume);
	}

	[Fact]
	public void ShopSellsEachRocketAtItsPrice () {
		// prices [model - 2]: rocket 2 costs 150, up to rocket 7 at 1000; setting stars to the
		// exact price means a sale leaves 0.
		int [] prices = { 150, 250, 300, 500, 775, 1000 };
		Menu ();
		Run ("press MenuScript.market");
		Assert.True (Find ("market screen").activeSelf);
		for (int model = 2; model <= 7; model++) {
			PlayerPrefs.SetInt ("star", prices [model - 2]);
			Run ("press cart.r" + model);
			Assert.Equal (0, PlayerPrefs.GetInt ("star"));
			Assert.Equal (model, PlayerPrefs.GetInt ("Model"));
			Assert.True (Find ("check " + model).activeSelf);
			Assert.False (Find ("check 1").activeSelf);
		}
		Run ("press MenuScript.mback");
		Assert.False (Find ("market screen").activeSelf);
	}

	[Fact]
	public void ShopRules () {
		Menu ();
		// 249 is one short of rocket 3's 250, so nothing changes; rocket 2 then costs 150, leaving
		// 99, and pressing it again once owned costs nothing.
		PlayerPrefs.SetInt ("star", 249);
		Run ("press cart.r3");
		Assert.Equal (249, PlayerPrefs.GetInt ("star"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Model"));
		Run ("press cart.r2", "press cart.r1");
		Assert.Equal (99, PlayerPrefs.GetInt ("star"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Model"));
		Run ("press cart.r2");
		Assert.Equal (99, PlayerPrefs.GetInt ("star"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Model"));
		Run ("press cart.reset");
		Assert.Equal (0, PlayerPrefs.GetInt ("star"));
		Assert.Equal ("bo", PlayerPrefs.GetString ("rocket2"));
	}

	[Fact]
	public void ResetSelectsRocketOneForTheNextGame () {
		PlayerPrefs.SetInt ("Model", 2);
		PlayerPrefs.SetString ("rocket2", "bought");
		Menu ();
		Run ("press cart.reset");
		Assert.True (Find ("check 1").activeSelf);
		Run ("press MenuScript.loadGame", "wait 0.02");
		Assert.Equal ("rocket 1(Clone)", Object.FindObjectOfType<PlayerController> ().name);
	}

	[Fact]
	public void PlayOpensTheGamePausedWithTheChosenRocketAndATip () {
		PlayerPrefs.SetInt ("Model", 3);
		PlayerPrefs.SetString ("rocket3", "bought");
		Play ();
		Assert.Equal ("rocket 3(Clone)", Object.FindObjectOfType<PlayerController> ().name);
		Assert.Contains (Text ("tips"), new [] { "Change player sensitivity through settings.", "To avoid ads buy pro version through store.", "Unlock rocket models to earn achivement" });
		Run ("wait 1");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Find ("tap to start").activeSelf);
		Run ("tap");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Find ("tap to start").activeSelf);
	}

	[Fact]
	public void TiltMovesTheRocketAtTheSensitivityAndWraps () {
		// With sp 2 and tilt 0.5, x is expected to reach 1 after one second, 0.5 × 2 × 1; tilt 5
		// for 0.3 s at that rate adds 3 more, and a negative x then shows it wrapped.
		PlayerPrefs.SetFloat ("sp", 2);
		Play ();
		var rocket = Object.FindObjectOfType<PlayerController> ().transform;
		Run ("tilt 0.5", "tap");
		NoBlocks ();
		Run ("wait 1");
		Assert.Equal (1, rocket.position.x, 2);
		Run ("tilt 5", "wait 0.3");
		Assert.True (rocket.position.x < 0);
	}

	[Fact]
	public void BlocksFallFasterAndComeMoreOftenAsDifficultyRises () {
		Play ();
		Run ("tap");
		(float speed, int spawns) Measure () {
			var seen = Blocks ().ToHashSet ();
			int before = seen.Count;
			GameObject newest = null;
			for (int frame = 0; frame < 150; frame++) {
				Run ("wait 0.02");
				foreach (var block in Blocks ().Where (seen.Add)) {
					newest = block;
					Assert.Equal (Camera.main.orthographicSize + block.transform.localScale.y, block.transform.position.y, 4);
				}
			}
			float y = newest.transform.position.y;
			Run ("wait 0.02");
			return ((y - newest.transform.position.y) / 0.02f, seen.Count - before);
		}
		var early = Measure ();
		// After seventy more seconds the late figures match the top of the ranges set in Build:
		// speed 9, and a spawn every 0.3 s gives about 10 in 3 s, against about 2.5 at the early
		// 1.2 s.
		Run ("wait 70");
		var late = Measure ();
		Assert.InRange (early.speed, 3, 4);
		Assert.Equal (9, late.speed, 1);
		Assert.InRange (early.spawns, 2, 4);
		Assert.InRange (late.spawns, 9, 11);
		// No block is left further below the bottom edge than its own height.
		Assert.All (Blocks (), b => Assert.True (b.transform.position.y >= -Camera.main.orthographicSize - b.transform.localScale.y));
	}

	[Fact]
	public void StarsEveryTenSecondsAndTheRecordOnce () {
		PlayerPrefs.SetInt ("High", 30);
		PlayerPrefs.SetInt ("boom", 1);
		Play ();
		Run ("tap");
		NoBlocks ();
		Run ("wait 15");
		Assert.Equal (2, PlayerPrefs.GetInt ("star"));
		Assert.NotNull (Find ("plus2(Clone)"));
		Assert.Null (Find ("partical(Clone)"));
		Run ("wait 2");
		Assert.NotNull (Find ("partical(Clone)"));
		Assert.NotNull (Find ("text(Clone)"));
		Run ("wait 2");
		Assert.Equal (1, Lines ("Sound: record"));
		Assert.Single (Engine.scene, g => g.name == "plus2(Clone)");
	}

	void Hit (string wait = "wait 0") {
		Play ();
		Run ("tap");
		NoBlocks ();
		Run (wait);
		// A copy of the block prefab placed right on the rocket overlaps it; the two frames that
		// follow let the trigger fire and a Destroy take effect at the end of a frame.
		var block = Object.Instantiate (Find ("Spawner").GetComponent<Spawner> ().FallingBlockPrefab);
		block.transform.position = Object.FindObjectOfType<PlayerController> ().transform.position;
		Run ("wait 0.04");
	}

	[Fact]
	public void HitVibratesBoomsAndDestroysTheRocket () {
		PlayerPrefs.SetInt ("vib", 1);
		PlayerPrefs.SetInt ("boom", 1);
		Hit ();
		Assert.Null (Object.FindObjectOfType<PlayerController> ());
		Assert.Equal (1, Lines ("Vibrate"));
		Assert.Equal (1, Lines ("Sound: boom"));
	}

	[Fact]
	public void HitWithVibrationAndSoundOff () {
		Hit ();
		Assert.Null (Object.FindObjectOfType<PlayerController> ());
		Assert.Equal (0, Lines ("Vibrate") + Lines ("Sound:"));
		Assert.Equal (1, Lines ("Phussss"));
	}

	[Fact]
	public void GameOverKeepsTheBestShowsTheScoreAndAnAd () {
		// Twelve seconds of play before the hit; the score shown then becomes the High the menu
		// shows after escape.
		Hit ("wait 12");
		Assert.True (Find ("game over screen").activeSelf);
		Assert.Equal ("24", Text ("game over screen"));
		Assert.Equal (1, Lines ("Ad: "));
		Run ("escape", "wait 0.02");
		Assert.Equal ("24", Text ("High"));
	}

	[Fact]
	public void GameOverLeavesAHigherBest () {
		PlayerPrefs.SetInt ("High", 100);
		// A hit straight after the tap scores 0, below the stored 100, so High stays.
		Hit ();
		Assert.Equal ("0", Text ("game over screen"));
		Assert.Equal (100, PlayerPrefs.GetInt ("High"));
	}

	[Fact]
	public void EscapeReturnsToTheMenuFromTheGameAndQuitsFromTheMenu () {
		Play ();
		Run ("escape", "wait 0.02");
		Assert.NotNull (Object.FindObjectOfType<MenuScript> ());
		Assert.False (Engine.quit);
		// In the menu, escape quits: Application.Quit sets Engine.quit, which would end Main's
		// loop.
		Run ("escape");
		Assert.True (Engine.quit);
		Assert.Equal (1, Lines ("Quit"));
	}

	[Fact]
	public void AdsShowOneKindUnlessNoAds () {
		Play ();
		Run ("press Admanager.AdCallingFuntion");
		Assert.Equal (1, Lines ("Ad: "));
		// Sixty calls print sixty ad lines; once noads is 1, a call prints NO ADS and no ad.
		for (int i = 1; i < 60; i++)
			Run ("press Admanager.AdCallingFuntion");
		Assert.Equal (60, Lines ("Ad: "));
		PlayerPrefs.SetInt ("noads", 1);
		Run ("press Admanager.AdCallingFuntion");
		Assert.Equal (60, Lines ("Ad: "));
		Assert.Equal (1, Lines ("NO ADS"));
	}

	[Fact]
	public void PlayGamesSignsInAndUnlocksByThresholds () {
		PlayerPrefs.SetInt ("High", 600);
		PlayerPrefs.SetInt ("star", 301);
		Menu ();
		Assert.Equal (1, Lines ("Play Games: the local player signed in"));
		Run ("press playservices.ShowAchivements");
		// The Play Games stub keeps unlocked achievements in a SortedSet, so they print in name
		// order whatever order they were reported in.
		Assert.Equal (1, Lines ("Achievements unlocked: YOUR_ACHIEVEMENT_ID_1, YOUR_ACHIEVEMENT_ID_2, YOUR_ACHIEVEMENT_ID_4"));
	}

	[Fact]
	public void LeaderboardShowsTheStoredBest () {
		PlayerPrefs.SetInt ("High", 600);
		Menu ();
		Run ("press playservices.ShowLeaderBoard");
		Assert.Equal (1, Lines ("Leaderboard best-score-board: best 600"));
	}

	[Fact]
	public void LinksOpenTheirAddresses () {
		Menu ();
		Run ("press MenuScript.fb", "press MenuScript.KT_apps");
		Assert.Equal (1, Lines ("Open URL: fb://page/000000000000000"));
		Assert.Equal (1, Lines ("Open URL: https://play.google.com/store/apps/developer?id=BRADATIA&hl=en"));
	}
}
