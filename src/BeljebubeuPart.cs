/*
 * Makes one piece of the boss a hit box that passes damage to the owning Beljebubeu through
 * Damage, with its own red-tint cooldown. Parts flagged attackPart hurt the player on contact, and
 * any Magic-tagged object touching a part triggers the boss's water-magic animation and is told to
 * RemoveFromBoss.
 */
using UnityEngine;

public class BeljebubeuPart : MonoBehaviour {
    public bool isCooltime;
    public float cooltime = 0.2f;
    public Beljebubeu bel;
    public bool attackPart;

    public void GetDamage(int damage)
    {
        if (isCooltime)
            return;

        isCooltime = true;
        this.GetComponent<SpriteRenderer>().color = Color.red;
        Invoke("CoolTimeReset", cooltime);

        bel.Damage(damage);
    }
    void CoolTimeReset()
    {
        isCooltime = false;
        this.GetComponent<SpriteRenderer>().color = Color.white;
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (attackPart && coll.gameObject.tag == "Player")
        {
            PlayerManager.instance.TakeDamage(bel.atk);
        }
    }
    void OnCollisionStay2D(Collision2D coll)
    {
        if (attackPart && coll.gameObject.tag == "Player")
        {
            PlayerManager.instance.TakeDamage(bel.atk);
        }
        // Runs on every stay step whether or not attackPart is set; the magic object may ignore
        // the message, since no receiver is required.
        if (coll.gameObject.tag == "Magic")
        {
            Debug.Log("Magic : " + coll.gameObject.name);

            bel.GetMagic();

            coll.gameObject.SendMessage("RemoveFromBoss", SendMessageOptions.DontRequireReceiver);
        }
    }
}
