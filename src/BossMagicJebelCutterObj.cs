/*
 * Hit zone of the boss cutter: deals a fixed 60 damage when the player enters the trigger and
 * again on every physics step the player stays inside, ignoring monster stats.
 */
using UnityEngine;

public class BossMagicJebelCutterObj : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            Debug.Log("BossMagic");
            PlayerManager.instance.TakeDamage(60);
        }
    }
    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            Debug.Log("BossMagic");
            PlayerManager.instance.TakeDamage(60);
        }
    }
}
