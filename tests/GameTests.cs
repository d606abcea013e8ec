/*
 * Each test builds the "prototype" scene with Prototype.Run, feeding it input lines. Some tests
 * play more lines with Prototype.Play. Then the test checks the live objects, their texts and what
 * was written to Console. Run clears the engine's live objects and rebuilds the scene, but the
 * engine's state stays static and shared by the whole process. Frame counts turn into time at the
 * stub's fixed step of 1/60 second. Screen pixels turn into world units at 60 pixels per unit,
 * measured from the camera, with the screen centre at (400, 300).
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static: these tests stay in one class, so that they run one at a time.
public class GameTests {

	StringWriter log = new StringWriter ();

	/// <summary>
	/// Debug.Log in the stub writes to Console, so this redirect lets a test search the log text;
	/// xUnit makes a new instance, and so a new writer, for each test.
	/// </summary>
	public GameTests () {
		Console.SetOut (log);
	}

	static GameObject[] Live (string name) {
		return Engine.live.Where (g => g.name == name).ToArray ();
	}

	/// <summary>
	/// GameObject.Find skips inactive objects, so this throws if the named object is inactive or
	/// absent.
	/// </summary>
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

	[Fact]
	public void PlayerRunsAndGroundIsLaidAheadInTurn () {
		Prototype.Run (new StringReader ("wait 23\n"));
		// 4.6 is 23 times the 0.2 that the retry test finds after a single frame.
		Assert.Equal (4.6f, GameObject.Find ("Player").transform.position.x, 3);
		Assert.Empty (Live ("Ground"));
		Assert.Equal (8f, Live ("Stage2(Clone)").Single ().transform.position.x);
		Prototype.Play (new StringReader ("wait 40\n"));
		Assert.Empty (Live ("Stage2(Clone)"));
		Assert.Equal (16f, Live ("Stage1(Clone)").Single ().transform.position.x);
	}

	[Fact]
	public void AnEnemyComesEveryThreeSecondsTowardThePlayer () {
		// 190 frames are about 3.17 seconds at the fixed step; Build places the enemy prefab at x
		// 400, so this clone has moved less than one unit.
		Prototype.Run (new StringReader ("wait 190\n"));
		Assert.InRange (Live ("Enemy(Clone)").Single ().transform.position.x, 399, 399.9f);
		Prototype.Play (new StringReader ("wait 180\n"));
		Assert.Equal (2, Live ("Enemy(Clone)").Length);
	}

	[Fact]
	public void AnEnemyThatReachesThePlayerCostsOneHpAndZeroHpIsGameOver () {
		Prototype.Run (new StringReader ("wait 1400\n"));
		var player = GameObject.Find ("Player");
		Assert.Equal (2, player.GetComponent<Player> ().playerHP);
		Assert.Null (GameObject.Find ("HP3"));
		Assert.Equal (6, Live ("Enemy(Clone)").Length);
		Assert.Equal ("", Text ("Debug Text"));
		Prototype.Play (new StringReader ("wait 150\n"));
		Assert.Equal ("GameOver", Text ("Debug Text"));
		Assert.Equal (Color.clear, player.GetComponent<SpriteRenderer> ().color);
	}

	[Fact]
	public void OnceAllTenEnemiesAreGoneItIsGameOver () {
		// 1000 pairs of a press 5 units right of the camera, (700 - 400) / 60, and an empty
		// release line, for 2000 frames in all.
		Prototype.Run (new StringReader (string.Concat (Enumerable.Repeat ("mouse 700 300\n\n", 1000))));
		Assert.Equal (3, GameObject.Find ("Player").GetComponent<Player> ().playerHP);
		Assert.Equal ("GameOver", Text ("Debug Text"));
	}

	[Fact]
	public void RetryLoadsThePrototypeAfresh () {
		Prototype.Run (new StringReader ("wait 1450\nretry\n"));
		Assert.Equal (3, GameObject.Find ("Player").GetComponent<Player> ().playerHP);
		Assert.NotNull (GameObject.Find ("HP3"));
		Assert.Equal (0.2f, GameObject.Find ("Player").transform.position.x);
		Assert.Empty (Live ("Enemy(Clone)"));
	}

	[Fact]
	public void DragLaysLinesAndReleaseLeavesZangekiThatSakuraClears () {
		// Screen x 400, 460 and 470 map to 0, 1 and about 1.17 units right of the camera.
		Prototype.Run (new StringReader ("mouse 400 300\nmouse 460 300\nmouse 470 300\n"));
		Assert.Equal (2, Live ("Line(Clone)").Length);
		Assert.Equal (Color.clear, Live ("Line(Clone)")[0].GetComponent<SpriteRenderer> ().color);
		Prototype.Play (new StringReader (string.Concat (Enumerable.Range (0, 30).Select (i => "mouse " + (480 + i * 40) + " 300\n"))));
		Assert.Equal (20, Live ("Line(Clone)").Length);
		Prototype.Play (new StringReader ("\n"));
		Assert.Empty (Live ("Line(Clone)"));
		Assert.Equal (20, Live ("Zangeki(Clone)").Length);
		Assert.Contains ("リセットしました", log.ToString ());
		Prototype.Play (new StringReader ("wait 8\n"));
		Assert.Equal (20, Live ("Zangeki(Clone)").Length);
		Prototype.Play (new StringReader ("\n"));
		Assert.Empty (Live ("Zangeki(Clone)"));
	}

	[Fact]
	public void ClickPutsZyuuThatGoesWhenItsAnimationEnds () {
		// Screen (520, 360) maps to 2 units right of and 1 unit above the camera.
		Prototype.Run (new StringReader ("mouse 520 360\n\nwait 29\n"));
		var zyuu = Live ("Zyuu(Clone)").Single ().transform.position;
		Assert.Equal (2.4f, zyuu.x, 3);
		Assert.Equal (1f, zyuu.y, 3);
		Prototype.Play (new StringReader ("wait 2\n"));
		Assert.Empty (Live ("Zyuu(Clone)"));
	}

	[Fact]
	public void AnAttackThatTouchesAnEnemyDestroysIt () {
		// The drag runs 4, 5 and 6 units right of the camera, then releases.
		Prototype.Run (new StringReader ("wait 1370\nmouse 640 300\nmouse 700 300\nmouse 760 300\n\nwait 40\n"));
		Assert.Contains ("通ってます", log.ToString ());
		Assert.Equal (6, Live ("Enemy(Clone)").Length);
		Assert.Equal (3, GameObject.Find ("Player").GetComponent<Player> ().playerHP);
	}

	[Fact]
	public void ShortTouchIsATapThatShootsAndLongOneIsASwipe () {
		// A 5-pixel move from 400 to 405 here and a 50-pixel one below, the nagasa values that
		// each text shows.
		Prototype.Run (new StringReader ("touch 400 300\ntouch 405 300\n\n"));
		Assert.Equal ("5=nagasa  touchLength=10タップです", Text ("Text"));
		Assert.Equal (0.683f, Live ("Zyuu(Clone)").Single ().transform.position.x, 3);
		Prototype.Play (new StringReader ("touch 400 300\ntouch 450 300\n\n"));
		Assert.Equal ("50=nagasa  touchLength=10スワイプです", Text ("Text"));
		Assert.Single (Live ("Zyuu(Clone)"));
	}
}
