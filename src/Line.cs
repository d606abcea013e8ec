using UnityEngine;

public class Line : MonoBehaviour {

	public Vector3 originPosition;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Spawns the effect where this segment sits, which is its midpoint or the anchor point.
	/// </summary>
	public void Zangeki(GameObject zangekiPrefab){
		//斬撃アニメーション
		GameObject zangeki = Instantiate (zangekiPrefab);
		zangeki.transform.localPosition = transform.localPosition;
	}
}
