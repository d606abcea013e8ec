/*
 * Destroys its own GameObject when OnAnimationFinish is invoked.
 */
using UnityEngine;

public class Zyuu : MonoBehaviour {

	void OnAnimationFinish(){
		Destroy (gameObject);
	}
}
