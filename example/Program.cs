// The start: does the engine's part. It builds the objects that the editor's three scenes would
// hold (0 splash, 1 menu, 2 game; missing art is a blank object) and feeds typed commands to them,
// one a line: wait SECONDS, tap, escape, tilt X, press Type.method, set Type.field VALUE, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	// The editor's On Value Changed wiring of the menu's sliders and toggles.
	static readonly Dictionary<string, string> wiring = new Dictionary<string, string> {
		["MenuScript.volume"] = "submitsound", ["MenuScript.sensitivity"] = "submitsenc",
		["MenuScript.sound"] = "tooglesound", ["MenuScript.vbibration"] = "tooglevibration",
	};

	/// <summary>
	/// Runs until a script calls Application.Quit, which sets Engine.quit, or until input ends and
	/// ReadLine gives null; each line read is one command.
	/// </summary>
	public static void Main () {
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Command (line);
	}

	/// <summary>
	/// Engine.Start resets the clock, timeScale and tilt and builds scene 0 through Build; Engine
	/// calls Build again whenever SceneManager.LoadScene asks for another scene.
	/// </summary>
	public static void Start () => Engine.Start (Build);

	/// <summary>
	/// The GameObject constructor adds the object to Engine.scene, so anything made here is live in
	/// the current scene at once.
	/// </summary>
	static T Add<T> (string name) where T : Component, new () => new GameObject (name).AddComponent<T> ();

	/// <summary>
	/// An inactive object gets no Start or Update and is skipped by Script, show and
	/// FindObjectOfType until a script calls SetActive (true) on it.
	/// </summary>
	static GameObject Hidden (string name) {
		var go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	static void Build (int scene) {
		Add<Camera> ("Main Camera");
		if (scene == 0)
			Add<scenemanager> ("scenemanager");
		if (scene == 1) {
			var menu = Add<MenuScript> ("menu");
			menu.audio = menu.gameObject.AddComponent<AudioSource> ();
			menu.score = Add<Text> ("High");
			menu.Star = Add<Text> ("Star");
			menu.volume = Add<Slider> ("volume");
			menu.sensitivity = Add<Slider> ("sensitivity");
			menu.sound = Add<Toggle> ("sound");
			menu.vbibration = Add<Toggle> ("vibration");
			menu.settingsScreen = Hidden ("settings screen");
			menu.marketscreen = Hidden ("market screen");
			var shop = Add<cart> ("cart");
			shop.star = Add<Text> ("cart stars");
			shop.check = new GameObject [7];
			for (int i = 0; i < 7; i++)
				shop.check [i] = new GameObject ("check " + (i + 1));
			Add<playservices> ("playservices").leaderboard = "best-score-board";
		}
		if (scene == 2) {
			var models = Add<modelselection> ("modelselection");
			models.models = new GameObject [7];
			for (int i = 0; i < 7; i++) {
				// Engine.Prefab takes each rocket back out of the scene list, so it gets no Start
				// or Update and meets no collider; only a copy made by Instantiate enters the
				// scene.
				var rocket = Engine.Prefab ("rocket " + (i + 1));
				rocket.transform.position = new Vector3 (0, -4, 0);
				rocket.AddComponent<Collider2D> ();
				var player = rocket.AddComponent<PlayerController> ();
				player.boom = new AudioClip { name = "boom" };
				player.record = new AudioClip { name = "record" };
				player.partical = Engine.Prefab ("partical");
				player.text = Engine.Prefab ("text");
				player.plus2 = Engine.Prefab ("plus2");
				models.models [i] = rocket;
			}
			var over = Add<GameOver> ("GameOver");
			over.gameOverScreen = Hidden ("game over screen");
			over.score = over.gameOverScreen.AddComponent<Text> ();
			var block = Engine.Prefab ("Falling Block");
			block.tag = "Falling Block";
			block.AddComponent<Collider2D> ();
			block.AddComponent<FallingBlock> ().speedMinMax = new Vector2 (3, 9);
			var spawner = Add<Spawner> ("Spawner");
			spawner.FallingBlockPrefab = block;
			spawner.secondbetweenspawnMInMax = new Vector2 (0.3f, 1.2f);
			spawner.SpawnAngleMax = 20;
			spawner.spawnSizeMinMax = new Vector2 (0.4f, 1.2f);
			spawner.tips = Add<Text> ("tips");
			spawner.tap = new GameObject ("tap to start");
			var ads = Add<Admanager> ("Admanager");
			ads.bannerID = "banner-id";
			ads.VideoId = "video-id";
			Add<sounds> ("sounds").gameObject.AddComponent<AudioSource> ();
		}
	}

	/// <summary>
	/// Invariant culture, so 0.5 reads the same on any machine; text that is not a number throws
	/// FormatException, which Command catches.
	/// </summary>
	static float Number (string text) => float.Parse (text, CultureInfo.InvariantCulture);

	/// <summary>The active script that Type.member names, and the member's name.</summary>
	static (MonoBehaviour, string) Script (string name) {
		// For MenuScript.volume the parts are MenuScript and volume; a name with no dot makes
		// parts [1] throw IndexOutOfRangeException, which Command turns into Can't read.
		var parts = name.Split ('.');
		// Matches the class name exactly on the first active object that has it; when none has it,
		// go is null and the next line throws NullReferenceException, also caught.
		var go = Engine.scene.Find (g => g.activeSelf && g.GetComponent (parts [0]) is MonoBehaviour);
		return ((MonoBehaviour)go.GetComponent (parts [0]), parts [1]);
	}

	public static void Command (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try {
			switch (words [0]) {
			case "wait":
				// Whole frames of Engine.step: wait 1.1 runs 55 frames of 0.02 s, and a time under
				// half a frame runs none.
				Engine.Wait (Number (words [1]));
				return;
			case "tap":
				Engine.Frame (tap: true);
				return;
			case "escape":
				Engine.Frame (escape: true);
				return;
			case "tilt":
				Input.acceleration = new Vector3 (Number (words [1]), 0, 0);
				return;
			case "press": {
				var (script, method) = Script (words [1]);
				// Only a public, parameterless method that the script's own class declares can be
				// pressed; any other name falls out of the switch to Can't read.
				if (script.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) == null)
					break;
				Engine.Send (script, method);
				Engine.Frame ();
				return;
			}
			case "set": {
				var (script, field) = Script (words [1]);
				var control = script.GetType ().GetField (field).GetValue (script);
				if (control is Slider slider)
					slider.value = Number (words [2]);
				else
					((Toggle)control).isOn = bool.Parse (words [2]);
				// As with the editor's wiring, the handler runs after the new value is in place:
				// set MenuScript.volume 0.7 sets the slider, then calls submitsound.
				if (wiring.TryGetValue (words [1], out var method))
					Engine.Send (script, method);
				Engine.Frame ();
				return;
			}
			case "show":
				foreach (var go in Engine.scene.FindAll (g => g.activeSelf))
					Console.WriteLine (FormattableString.Invariant ($"{go.name} ({go.transform.position.x:0.##}, {go.transform.position.y:0.##}){Value (go)}"));
				return;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is NullReferenceException || e is FormatException || e is InvalidCastException) {
		}
		// Reached by an unknown command word, a press that found no method, or one of the four
		// caught exceptions; any other exception still leaves Command.
		Console.WriteLine ("Can't read: " + line);
	}

	static string Value (GameObject go) {
		// Only the first of these kinds that the object has is shown, in this order, so the menu
		// object, with an AudioSource and no Text, shows its volume.
		if (go.GetComponent<Text> () is Text text)
			return " \"" + text.text + "\"";
		if (go.GetComponent<Slider> () is Slider slider)
			return FormattableString.Invariant ($" {slider.value:0.##}");
		if (go.GetComponent<Toggle> () is Toggle toggle)
			return toggle.isOn ? " on" : " off";
		if (go.GetComponent<AudioSource> () is AudioSource audio)
			return FormattableString.Invariant ($" volume {audio.volume:0.##}");
		return "";
	}
}
