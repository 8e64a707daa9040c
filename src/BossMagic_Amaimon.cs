/*
 * Boss spell hitbox that deals a fixed 36 damage to the player on entering and on every physics
 * step of overlap.
 */
using UnityEngine;

public class BossMagic_Amaimon : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.tag == "Player") {
			Debug.Log ("BossMagic");
			PlayerManager.instance.TakeDamage(36);
		}
	}
	
	void OnTriggerStay2D(Collider2D coll) {
		if(coll.gameObject.tag == "Player") {
			Debug.Log ("BossMagic");
			PlayerManager.instance.TakeDamage(36);
		}
	}
}
