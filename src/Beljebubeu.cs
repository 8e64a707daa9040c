/*
 * Holds the boss's health and runs its death sequence. Hits arrive through GetDamage on the main
 * body or through Damage from its parts, and both apply defence with a one-point floor and copy hp
 * onto the slider that SetupBoss finds. Dead runs once: it pays coin and experience and starts
 * ShowParticle, which breaks the boss apart piece by piece with particles and cries before calling
 * the event script's WinEvent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Beljebubeu : MonsterStats
{
    public bool onDead, isCooltime;
    public float cooltime = 0.2f;
    public GameObject[] part_Body, part_Left, part_Right;
    public Slider hpGauge;

    /// <summary>
    /// Guards Dead; it is set once and never cleared in this class.
    /// </summary>
    bool dead;
    public BossEvent_Beljebubeu bossEvent;
    public ParticleSystem bossParticle_1, bossParticle_2;
    public Animator wing_Left, wing_Right;

    /// <summary>
    /// Must run before any damage, because Damage writes hpGauge.value; the slider is found by
    /// name, so it must be active at that moment.
    /// </summary>
    public void SetupBoss()
    {
        hpGauge = GameObject.Find("BossHealthGauge").GetComponent<Slider>();
    }

    /// <summary>
    /// Applies a cooldown of cooltime seconds with a red tint; each BeljebubeuPart keeps its own
    /// cooldown and calls Damage directly.
    /// </summary>
    public void GetDamage(int damage)
    {
        if (isCooltime)
            return;

        isCooltime = true;
        this.GetComponent<SpriteRenderer>().color = Color.red;
        Invoke("CoolTimeReset", cooltime);

        Damage(damage);
    }
    public void GetMagic()
    {
        bossEvent.anim.SetBool("WaterMagic", true);
    }
    public void Damage(int damage)
    {
        // Damage 12 against def 4 removes 8 hp, and damage 3 against def 4 still removes 1.
        damage -= def;
        if (0 >= damage)
        {
            damage = 1;
        }
        hp -= damage;
        // The slider shows raw hp, so its maxValue must equal the starting hp, which SetupGauge in
        // the event script sets.
        hpGauge.value = hp;

        if (0 >= hp)
        {
            Dead();
        }
    }
    void CoolTimeReset()
    {
        isCooltime = false;
        this.GetComponent<SpriteRenderer>().color = Color.white;
    }
    public void Dead()
    {
        if (!dead)
        {
            dead = true;

            MakeCoin();
            // StartPlayback takes the boss and wing animators out of normal playback before
            // ShowParticle disables them.
            bossEvent.anim.StartPlayback();
            wing_Left.StartPlayback();
            wing_Right.StartPlayback();
            StartCoroutine("ShowParticle");
            PlayerStats.instance.Exp += exp;
        }
    }

    /// <summary>
    /// part_Right[i] is used alongside part_Left[i], so part_Right needs at least as many entries.
    /// Each pair becomes a falling body with colliders off, gets particles and a cry, and is
    /// destroyed after 10 s, with 0.8 s between pairs; body parts follow at 1 s each. With 3 pairs
    /// and 2 body parts, WinEvent runs after 2.4 + 2 = 4.4 s.
    /// </summary>
    public IEnumerator ShowParticle()
    {
        bossEvent.anim.enabled = false;
        wing_Left.enabled = false;
        wing_Right.enabled = false;

        GameObject.Find("BGM").GetComponent<AudioSource>().Stop();
        bossEvent.hp.SetActive(false);
        for (int i = 0; i < part_Left.Length; i++)
        {
            if (part_Left[i].GetComponent<Rigidbody2D>())
                part_Left[i].GetComponent<Rigidbody2D>().isKinematic = false;
            else
                part_Left[i].AddComponent<Rigidbody2D>();
            if (part_Right[i].GetComponent<Rigidbody2D>())
                part_Right[i].GetComponent<Rigidbody2D>().isKinematic = false;
            else
                part_Right[i].AddComponent<Rigidbody2D>();
            if (part_Left[i].GetComponent<Collider2D>())
                part_Left[i].GetComponent<Collider2D>().enabled = false;
            if (part_Right[i].GetComponent<Collider2D>())
                part_Right[i].GetComponent<Collider2D>().enabled = false;

            BigParticle1(part_Left[i].transform.position);
            BigParticle2(part_Right[i].transform.position);
            bossEvent.SoundCry4();
            Destroy(part_Left[i], 10f);
            Destroy(part_Right[i], 10f);

            yield return new WaitForSeconds(0.8f);
        }
        for (int i = 0; i < part_Body.Length; i++)
        {
            // Each body part must carry a Collider2D, because the lookup result is used without a
            // check.
            part_Body[i].GetComponent<Collider2D>().enabled = false;
            part_Body[i].AddComponent<Rigidbody2D>();
            BigParticle1(part_Body[i].transform.position);
            bossEvent.SoundCry4();
            Destroy(part_Body[i], 10f);

            yield return new WaitForSeconds(1f);
        }
        bossEvent.WinEvent();
        yield return null;
    }
    /// <summary>
    /// Both helpers move one shared particle system and replay it, so each new call restarts it at
    /// the new spot.
    /// </summary>
    public void BigParticle1(Vector3 vec)
    {
        bossParticle_1.transform.position = vec;
        bossParticle_1.Play();
    }
    public void BigParticle2(Vector3 vec)
    {
        bossParticle_2.transform.position = vec;
        bossParticle_2.Play();
    }

    public void MakeCoin()
    {
        CoinManager.instance.MakeCoin();
        // The coin spawns at the object named Player, not at the boss.
        CoinManager.instance.useCoin.transform.position = GameObject.Find("Player").transform.position;
        CoinManager.instance.useCoin.GetComponent<Coin>().coinValue = coin;
        CoinManager.instance.useCoin.GetComponent<Rigidbody2D>().AddForce(CoinManager.instance.throwCoin);
    }
}
