using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static: these tests stay in one class, so that they run one at a time.
public class GameTests {

	StringWriter log = new StringWriter ();

	public GameTests () {
		Console.SetOut (log);
	}

	static GameObject[] Live (string name) {
		return Engine.live.Where (g => g.name == name).ToArray ();
	}

	static string Text (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	[Fact]
	public void SceneLoadsAndItsScriptsStartAndRunAFrame () {
		Prototype.Run (new StringReader ("touch 400 300\n"));
		Assert.Contains (GameSystem.I.gameObject, Engine.live);
		Assert.Equal (3, GameObject.Find ("Player").GetComponent<Player> ().playerHP);
		Assert.Equal ("タッチ数=1", Text ("Debug Text"));
	}
}
