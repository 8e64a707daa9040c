/*
 * Forwards every 2D collision and trigger enter or exit on this object to PlayerManager, passing
 * the GameObject's current name so a single handler can tell which part was touched.
 */
using UnityEngine;

public class ColliderPart : MonoBehaviour {

	string partName;
	// Use this for initialization
	void Start () {
		partName = gameObject.name;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		partName = gameObject.name;

		PlayerManager.instance.ColliderEventEnter( partName, coll );
	}


	void OnCollisionExit2D(Collision2D coll) {
		partName = gameObject.name;

		PlayerManager.instance.ColliderEventExit( partName, coll );
	}

	void OnTriggerEnter2D(Collider2D collider) {
		partName = gameObject.name; 
		PlayerManager.instance.TriggerEventEnter( partName, collider );
	}
	
	void OnTriggerExit2D(Collider2D collider) {
		partName = gameObject.name;
	
		PlayerManager.instance.TriggerEventExit( partName, collider );
	}
}
