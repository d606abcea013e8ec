/*
 * Each frame this enemy steps toward the player position taken from GameSystem. On touching a
 * trigger tagged "Attack" or "Player", it removes itself from EnemyManager's list and destroys its
 * GameObject.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	int hp;

	public int HP{
		get{ return hp; }
	}
	// Use this for initialization
	void Start () {
		hp = 1;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 distance = GameSystem.I.GetPlayerPosition() - transform.localPosition;
		// Planar distance; multiplying by speed/length makes each frame's step exactly 0.1 units,
		// e.g. offset (3,4) gives length 5 and step (0.06,0.08).
		float length = Mathf.Sqrt (Mathf.Pow (distance.x, 2) + Mathf.Pow (distance.y, 2));
		float speed = 0.1f;
		transform.localPosition += new Vector3 (distance.x * (speed / length), distance.y * (speed / length), 0);
	}

	public Vector3 GetPosition(){
		return transform.localPosition;
	}

	void OnTriggerEnter2D(Collider2D c){
		if (c.tag == "Attack") {
			// Removal from the manager list happens before Destroy, so the manager can see its
			// list empty and end the game.
			EnemyManager.I.CheckEnemyList (this);
			Debug.Log ("通ってます");
			Destroy (gameObject);
		} else if (c.tag == "Player") {
			EnemyManager.I.CheckEnemyList (this);
			Debug.Log ("プレイヤーと当たりました");
			Destroy (gameObject);
		}
	}
}
