/*
 * Deals the player's MagicDMG to monsters touching this effect's trigger, first on entry and then
 * again on every physics step they stay inside. Objects tagged "Monster" are hit through their
 * MonsterBehavior component, while "NoAniMonster" objects get a GetDamage message instead.
 */
using UnityEngine;

public class Amaimon_AniObject : MonoBehaviour 
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
            Debug.Log("Enter Monster");
            Debug.Log("Object : " + this.gameObject.name);

			// Every object tagged "Monster" must carry a MonsterBehavior, because its GetDamage is
			// called directly.
			coll.gameObject.GetComponent<MonsterBehavior> ().GetDamage (PlayerStats.instance.MagicDMG);
        }
        if (coll.gameObject.tag == "NoAniMonster")
        {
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
