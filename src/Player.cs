/*
 * The player moves right 0.2 units every frame and starts with 3 HP. Each hit by an "Enemy"
 * trigger lowers HP, hides the icon at the new HP index, and calls GameOver when HP reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {

	public int playerHP;

	const int  MaxHp  = 3;
	private const float moveSpeed = 0.2f;

	[SerializeField]
	List<GameObject> hpList;

	// Use this for initialization
	void Start () {
		playerHP = MaxHp;
	}
	
	// Update is called once per frame
	void Update () {
		MovePlayer ();
	}

	void MovePlayer(){
		transform.localPosition += new Vector3 (moveSpeed, 0, 0);
	}

	public Vector3 ReturnPosition(){
		return transform.localPosition;
	}

	public float ReturnLocalPositionX(){
		return transform.localPosition.x;
	}

	void DamageHP(){
		Debug.Log ("ダメージをくらいました" + playerHP);
		// Hits after HP is zero do nothing, so the list is never indexed at -1 and GameOver is not
		// repeated.
		if (playerHP <= 0) {
			return;
		}
		playerHP--;
		// Going from 3 to 2 hides hpList[2], so the list needs at least 3 entries.
		hpList [playerHP].SetActive (false);
		if (playerHP == 0) {
			//ゲームオーバー
			GameSystem.I.GameOver ();
		}
	}

	void OnTriggerEnter2D(Collider2D c){
		if (c.tag == "Enemy") {
			Debug.Log ("enemyとあたりました");
			DamageHP ();
		}
	}
		
}
