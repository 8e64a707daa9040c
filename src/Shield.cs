/*
 * When an object tagged Monster first touches this shield, and on each step it stays in contact,
 * the shield gives that object a Rigidbody2D with frozen rotation if it has none. The monster is
 * then moved by physics but cannot spin.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "Monster") {
            if (coll.gameObject.GetComponent<Rigidbody2D>() == null) {
                coll.gameObject.AddComponent<Rigidbody2D>();
                coll.gameObject.GetComponent<Rigidbody2D>().freezeRotation = true;
            }
        }
    }

    void OnCollisionStay2D(Collision2D coll) {
        if (coll.gameObject.tag == "Monster") {
            if (coll.gameObject.GetComponent<Rigidbody2D>() == null) {
                coll.gameObject.AddComponent<Rigidbody2D>();
                coll.gameObject.GetComponent<Rigidbody2D>().freezeRotation = true;
            }
        }
    }
}
