/*
 * Applies the player's MagicDMG to monsters in this trigger, on entry and again on each physics
 * step they remain. It calls MonsterBehavior.GetDamage for "Monster" tags and sends a GetDamage
 * message to "NoAniMonster" tags.
 */
using UnityEngine;

public class JebulCutterObjet : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
            Debug.Log("Enter Monster");
            Debug.Log("Object : " + this.gameObject.name);

			coll.gameObject.GetComponent<MonsterBehavior> ().GetDamage (PlayerStats.instance.MagicDMG);
        }
        if (coll.gameObject.tag == "NoAniMonster")
        {
            // SendMessage with default options logs an error if no component on the target has a
            // GetDamage method.
            coll.gameObject.SendMessage("GetDamage", PlayerStats.instance.MagicDMG);
            // 몬스터 데미지를 닳게 하는 스크립트
        }
    }
    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
            Debug.Log("Stay Monster");
			coll.gameObject.GetComponent<MonsterBehavior> ().GetDamage (PlayerStats.instance.MagicDMG);
        }
        if (coll.gameObject.tag == "NoAniMonster")
        {
            coll.gameObject.SendMessage("GetDamage", PlayerStats.instance.MagicDMG);
            // 몬스터 데미지를 닳게 하는 스크립트
        }
    }
}
