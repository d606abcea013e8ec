// The start: builds the scene "prototype" in code, as the Unity editor had it set up, and plays a frame for each line of input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Prototype {

	static void Main () {
		Run (Console.In);
		// Each live object, in scene order: its name and position, "inactive" if switched off, its
		// text in quotes, and "clear" if its sprite is fully transparent. Prefabs are not in the
		// live list, so they never show.
		foreach (var g in Engine.live) {
			var text = g.GetComponent<Text> ();
			var sprite = g.GetComponent<SpriteRenderer> ();
			Console.WriteLine (g.name + " " + g.transform.position + (g.activeSelf ? "" : " inactive")
				+ (text == null ? "" : " \"" + text.text + "\"") + (sprite != null && sprite.color.a == 0 ? " clear" : ""));
		}
	}

	public static void Run (TextReader input) {
		// The build must be registered before LoadLevel, which looks it up by name and runs it.
		Engine.scenes["prototype"] = Build;
		Application.LoadLevel ("prototype");
		Play (input);
	}

	// A line is one frame: "mouse X Y" holds the left button, "touch X Y" one finger, at screen pixel X Y;
	// "wait N" lets N frames pass with nothing held; "retry" presses the retry button; an empty line holds nothing.
	public static void Play (TextReader input) {
		for (string line; (line = input.ReadLine ()) != null;) {
			var word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			string command = word.Length > 0 ? word[0] : "";
			// Button and finger are set again on every line, so nothing held on one line carries
			// over to the next, and an empty line releases.
			Input.mouseButton = command == "mouse";
			Input.touches = new Touch[0];
			if (command == "mouse" || command == "touch") {
				// Both coordinates are required: a missing one throws, and float.Parse reads them
				// in the current culture.
				Input.mousePosition = new Vector3 (float.Parse (word[1]), float.Parse (word[2]));
			}
			if (command == "touch") {
				Input.touches = new[] { new Touch { position = Input.mousePosition } };
			}
			if (command == "retry") {
				GameSystem.I.LoadScene ();
			}
			// A wait of zero or less runs no frame. Every other line, retry included, runs exactly
			// one.
			for (int i = command == "wait" ? int.Parse (word[1]) : 1; i > 0; i--) {
				Engine.Frame ();
			}
		}
	}

	static void Build () {
		var player = Make ("Player", "Player");
		var playerScript = player.AddComponent<Player> ();
		player.AddComponent<SpriteRenderer> ();
		player.AddComponent<Collider2D> ();
		Set (playerScript, "hpList", new List<GameObject> { Make ("HP1"), Make ("HP2"), Make ("HP3") });
		// The camera rides on the player, so a screen point maps to a world point that moves with
		// the player.
		Make ("Main Camera").AddComponent<Camera> ().transform.parent = player.transform;
		Make ("Ground");
		var debugText = Make ("Debug Text").AddComponent<Text> ();
		var system = Make ("GameSystem").AddComponent<GameSystem> ();
		Set (system, "stage1Prefab", Prefab ("Stage1"));
		Set (system, "stage2Prefab", Prefab ("Stage2"));
		Set (system, "player", playerScript);
		Set (system, "debugText", debugText);

		var enemy = Prefab ("Enemy", "Enemy");
		enemy.transform.localPosition = new Vector3 (400, 0);
		enemy.AddComponent<Collider2D> ();
		Set (Make ("EnemyManager").AddComponent<EnemyManager> (), "enemyPrefab", enemy.AddComponent<Enemy> ());

		var line = Prefab ("Line");
		line.AddComponent<SpriteRenderer> ();
		var zyuu = Prefab ("Zyuu", "Attack");
		zyuu.AddComponent<Zyuu> ();
		var animator = zyuu.AddComponent<Animator> ();
		// At 1/60 s a frame this is about 30 frames.
		animator.length = 0.5f;
		animator.endEvent = "OnAnimationFinish";
		zyuu.AddComponent<Collider2D> ();
		var zangeki = Prefab ("Zangeki", "Attack");
		zangeki.AddComponent<Sakura> ();
		zangeki.AddComponent<Collider2D> ();
		var input = Make ("InputManager").AddComponent<InputManager> ();
		Set (input, "linePrefab", line.AddComponent<Line> ());
		Set (input, "zyuuPrefab", zyuu);
		Set (input, "zangekiPrefab", zangeki);
		Set (input, "text", Make ("Text").AddComponent<Text> ());
		Set (input, "debugText", debugText);
	}

	static GameObject Make (string name, string tag = "Untagged") {
		return new GameObject (name) { tag = tag };
	}

	// A prefab stays off the scene: it does not run.
	static GameObject Prefab (string name, string tag = "Untagged") {
		var prefab = Make (name, tag);
		// The GameObject constructor put it on the live list. Taking it off keeps Start, Update
		// and contacts from running on it, while Instantiate still copies it onto the list.
		Engine.live.Remove (prefab);
		return prefab;
	}

	// As the editor sets a script's [SerializeField] field.
	static void Set (object script, string field, object value) {
		// Only non-public instance fields are found. A misspelt or public field gives null here
		// and throws.
		script.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (script, value);
	}
}
