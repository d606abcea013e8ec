/*
 * Spawns one enemy from the prefab each time more than 3 seconds have accumulated, up to 10 in
 * total, and keeps them in a list. Once all 10 have spawned and every one has been removed, it
 * calls GameSystem.GameOver.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour {

	public static EnemyManager I;

	List<Enemy> enemy = new List<Enemy>();

	[SerializeField]
	Enemy enemyPrefab;

	[SerializeField]
	Text enemyCountText;

	float enemyGenerationTime = 3;
	float totalTime;

	int generationCount = 10;

	void Start(){
		// Enemy reaches this manager only through I, so calls work only after this Start has run.
		I = this;
		totalTime = 0;
		generationCount = 10;
	}

	void Update(){
		totalTime += Time.deltaTime;
		if (totalTime > enemyGenerationTime && generationCount > 0) {
			totalTime = 0;
			generationCount--;
			enemy.Add (Instantiate( enemyPrefab)) ;
		}
	}

	public void CheckEnemyList(Enemy deleteEnemy){
		for (int i = 0; i < enemy.Count; i++) {
			if (deleteEnemy == enemy[i]) {
				enemy.Remove (enemy [i]);
				// Checked after each removal, so game over fires only when spawning is exhausted
				// and the list is empty.
				if (generationCount == 0 && enemy.Count == 0) {
					GameSystem.I.GameOver ();
				}
			}
		}
	}
}
