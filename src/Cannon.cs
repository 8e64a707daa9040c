/*
 * A stationary turret that fires through MissileManager from point every showSpeed seconds while a
 * Player_Culling trigger has switched it on. The ShotMissile coroutine restarts itself after each
 * wait and stops once onDead is set. Damage has no cooldown, and Dead grants experience, quest
 * credit and a coin once, hides the sprite and removes the object after 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class Cannon : MonsterStats {
    public bool onDead;
    /// <summary>
    /// Defaults to false, so nothing fires until OnTriggerEnter2D calls DoWork.
    /// </summary>
    bool onMonster;
    public float showSpeed = 4.0f;
    public Transform point;

	// Use this for initialization
	void Start () {
        StartCoroutine("ShotMissile");
	}

    /// <summary>
    /// Each run waits showSpeed and then starts a fresh copy of itself; while asleep the loop
    /// continues without firing, and it ends when onDead is found.
    /// </summary>
    IEnumerator ShotMissile()
    {
        if (!onDead)
        {
            if (onMonster)
            {
                MissileManager.instance.MakeMissile(point);
                this.GetComponent<AudioSource>().Play();
            }
            yield return new WaitForSeconds(showSpeed);
            StartCoroutine("ShotMissile");
        }
        else
            yield return null;
    }
    /// <summary>
    /// Every hit removes damage minus def, at least 1; with def 2, a 1-point hit still removes 1
    /// hp.
    /// </summary>
    public void GetDamage(int damage)
    {
        MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Hit;
        MonsterManager.instance.audio.Play();

        damage -= def;
        if (0 >= damage)
        {
            damage = 1;
        }
        hp -= damage;
        if (0 >= hp)
        {
            Dead();
        }
    }
    /// <summary>
    /// As in Bee, a second call after death grants nothing.
    /// </summary>
    public void Dead()
    {
        if (onDead) return;
        MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Die;
        MonsterManager.instance.audio.Play();
        
        PlayerStats.instance.Exp += exp;
        if (PlayerStats.instance.sages)
        {
            PlayerStats.instance.Exp += exp;
        }
        foreach (Collider2D col in this.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }
        onDead = true;
        // The sprite is hidden at once while the object lingers for 10 seconds; the coroutine
        // stops at its next wake-up.
        this.GetComponent<SpriteRenderer>().enabled = false;
        if (monsterName == PlayerStats.instance.quest_MonsterName)
        {
            PlayerStats.instance.quest_Count += 1;
        }

        MonsterManager.instance.DieParticle(this.transform.position);

        MakeCoin();
        Destroy(this.gameObject, 10.0f);
    }
    public void MakeCoin()
    {
        CoinManager.instance.MakeCoin();
        CoinManager.instance.useCoin.transform.position = this.transform.position;
        CoinManager.instance.useCoin.GetComponent<Coin>().coinValue = coin;
        CoinManager.instance.useCoin.GetComponent<Rigidbody2D>().AddForce(CoinManager.instance.throwCoin);
    }
    public void DoNotWork()
    {
        onMonster = false;
        this.GetComponent<SpriteRenderer>().enabled = false;
    }
    public void DoWork()
    {
        onMonster = true;
        this.GetComponent<SpriteRenderer>().enabled = true;
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player_Culling")
        {
            DoWork();
        }
    }
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player_Culling")
        {
            DoNotWork();
        }
    }
}
