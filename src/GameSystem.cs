/*
 * Keeps one ground object under the moving player. When the player's x passes the current ground's
 * x plus 4.4, the ground is destroyed and replaced 8 units further right. The replacement
 * alternates between the stage2 and stage1 prefabs. The class also relays the player position to
 * enemies and shows game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSystem :MonoBehaviour {

	public static GameSystem I;

	[SerializeField]
	GameObject stage1Prefab;

	[SerializeField]
	GameObject stage2Prefab;

	[SerializeField]
	Player player;

	[SerializeField]
	Text debugText;

	GameObject nowGround;

	float groundX;

	int groundCount;

	float newGroundGenerationX = 8;
	float judgeX = 4.4f;

	// Use this for initialization
	void Start () {
		I = this;
		// Requires a scene object named "Ground" at start, or the next line has nothing to read.
		nowGround = GameObject.Find ("Ground");
		groundX = nowGround.transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		if (CheckNecessaryGenerationGround ()) {
			groundCount++;
			Vector3 groundPosition = nowGround.transform.localPosition;
			Destroy (nowGround);
			// Odd counts use stage2 and even counts use stage1, so the first replacement is
			// stage2, then stage1, and so on.
			if (groundCount % 2 == 1) {
				nowGround = Instantiate( stage2Prefab );
			} else {
				nowGround = Instantiate( stage1Prefab );
			}
			nowGround.transform.localPosition = groundPosition + new Vector3 (newGroundGenerationX, 0, 0 );
			groundX = nowGround.transform.localPosition.x;
		}
	}

	bool CheckNecessaryGenerationGround(){
		// Example: with ground at x 0, a player at x 4.5 triggers a replacement. The new ground
		// sits at 8, so the next trigger comes past 12.4.
		if (player.ReturnLocalPositionX () > judgeX + groundX) {
			return true;
		}
		return false;
	}

	public void LoadScene(){
		Application.LoadLevel ("prototype");
	}

	public void GameOver(){
		//ゲームオーバー処理
		debugText.text = "GameOver";
		// Hides the player by making its sprite fully transparent rather than disabling it.
		player.GetComponent<SpriteRenderer> ().color = Color.clear;
	}

	public Vector3 GetPlayerPosition(){
		return player.ReturnPosition ();
	}
}
