/*
 * While the mouse button is held, this builds a chain of up to 20 Line objects that follow the
 * pointer. On release, a chain of more than one spawns a zangeki at every line and destroys them.
 * A single point instead spawns a zyuu at the cursor. Touches are tracked separately: the first
 * touch's start and last position are compared on release. A short move counts as a tap and spawns
 * a zyuu, a long one is labelled a swipe, and the result is written to the text field.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InputManager : MonoBehaviour {

	private int touchCount;
	private bool mouseFlag;

	[SerializeField]
	Line linePrefab;

	[SerializeField]
	Text text;

	[SerializeField]
	GameObject zyuuPrefab;

	[SerializeField]
	GameObject zangekiPrefab;

	[SerializeField]
	Text debugText;

	bool isTouch;	//タッチされたか判定するのに使います

	Vector2 touchPosition;	///タップ操作用
	Vector2 oldPosition;

	float touchLength = 10;

	private const int ZangekiCount = 20;

	List<Line> touchLine = new List<Line>();
	List<List<Line>> touchTotalLine = new List<List<Line>>();
	void Start () {
		touchLine.Clear ();
		isTouch = false;
		touchCount = 0;
		mouseFlag = false;
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			debugText.text = "タッチ数=" + Input.touchCount;
		}
		// Once 20 lines exist this branch stops. The release branch also needs the button up, so a
		// long drag just freezes until release.
		if (Input.GetMouseButton (0)&&ZangekiCount > touchLine.Count) {
			//マウスが押されたときに呼ばれる
			//座標取得
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
			if (touchLine.Count > 0) {


				//前回までのLineオブジェクトのある点から今回作るLineオブジェクトの点との距離を計算
				Vector2 length = new Vector3 (point.x, point.y, 0) - touchLine [touchLine.Count - 1].originPosition;
				//今回作るLineオブジェクトの大きさを計算（縦の大きさを出している）
				float distance = Mathf.Sqrt (Mathf.Pow (length.x, 2) + Mathf.Pow (length.y, 2));

				// Pointer moves of 0.5 units or less add nothing, and the last origin stays as the
				// anchor for the next measurement.
				if (distance > 0.5f) {
				
					//Line生成
					float yokoSize = 1;

					// Short segments get a width equal to their length and a height of 1. Example:
					// 1.2 gives scale (1.2,1,1), while 2 gives (1,2,1).
					if (distance < 1.5) {
						yokoSize = distance;
						distance = 1;
					}

					touchLine.Add (Instantiate (linePrefab));
					//配列に追加

					//生成した最新のLineオブジェクトの場所を指定
					touchLine [touchLine.Count - 1].originPosition = new Vector3(point.x, point.y, 0)  ;
					//生成した最新のLineオブジェクトのスケールを指定
					touchLine [touchLine.Count - 1].transform.localScale =  new Vector3(yokoSize, distance, 1) ;


					//Lineオブジェクトを回転する（Lineの長さを変えるのだから、回転されると違和感）
					double angle = Mathf.Atan2 (touchLine [touchLine.Count - 1].originPosition.y - touchLine [touchLine.Count - 2].originPosition.y,
						           touchLine [touchLine.Count - 1].originPosition.x - touchLine [touchLine.Count - 2].originPosition.x);
					// The sprite's length runs along local y (scale y holds the distance), hence
					// the minus 90. A segment pointing right gets -90 degrees.
					float value = (float)(angle * 180 / Mathf.PI) - 90;
					//回転
					touchLine [touchLine.Count - 1].transform.eulerAngles = new Vector3 (0, 0, value);
				
					//座標計算
					touchLine [touchLine.Count - 1].transform.localPosition = touchLine [touchLine.Count - 2].originPosition + new Vector3 (length.x / 2, length.y / 2);

				}
			} else {

				//1個目
				//座標取得（新規追加なので、座標を取得すべき場所は一つだけ！）
				touchLine.Add (Instantiate (linePrefab));
				// The first Line is an invisible anchor whose origin is the press point.
				touchLine [touchLine.Count - 1].transform.localPosition = touchLine [touchLine.Count - 1].originPosition = new Vector3(point.x, point.y, 0)  ;
				touchLine [touchLine.Count - 1].GetComponent<SpriteRenderer> ().color = Color.clear;
			}
		} else if(!Input.GetMouseButton(0) && touchLine.Count > 0 ){
		
			// More than one entry means at least one visible segment was drawn.
			if (touchLine.Count > 1) {
				for (int i = 0; i < touchLine.Count; i++) {
					//斬撃アニメーションを作る
					//斬撃アニメーション
					touchLine [i].Zangeki (zangekiPrefab);
					//終わったLineオブジェクトを消す
					Destroy (touchLine [i].gameObject);
				}
			} else {
				

				//マウスがクリックされていない時に呼ばれる
				Vector3 point2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				GameObject zyuu = Instantiate (zyuuPrefab);
				zyuu.transform.localPosition = new Vector3 (point2.x, point2.y, 0);
			}
			// Emptying the list makes the next press start a fresh chain.
			touchLine.Clear ();
			Debug.Log ("リセットしました");
		}



		if (Input.touchCount > 0) {
			if (!isTouch) {
				// The start is recorded only on the first touched frame. oldPosition is then
				// overwritten every frame, so on release it holds the last position.
				touchPosition = Input.touches [0].position;
			}
			//移動中の座標を随時上書き
			oldPosition = Input.touches [0].position;
			isTouch = true;
		}

		// Release is detected on the first frame with zero touches after touching.
		if (isTouch && Input.touchCount == 0) {
			//指が離されたタイミングで呼ばれます
			isTouch = false;
			Vector2 vec = oldPosition - touchPosition;
			float distance = Mathf.Sqrt (vec.x * vec.x + vec.y * vec.y);
			string touchType = "タップです";
			// Compared in screen pixels. Example: a move of (6,8) is exactly 10, which is not
			// above 10, so it counts as a tap.
			if (touchLength < distance) {
				touchType = "スワイプです";

			} else {
				Vector3 point2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				GameObject zyuu = Instantiate (zyuuPrefab);
				zyuu.transform.localPosition = new Vector3 (point2.x, point2.y, 0);
			}
			text.text = distance + "=nagasa" + "  touchLength=" + touchLength + touchType;
		}
	}



}
