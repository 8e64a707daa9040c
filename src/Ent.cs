/*
 * Turns a MonsterBehavior on the same object into an attacking tree. Each frame it stops movement
 * and sets the Attack animator flag while the player is in reach and alive, and resumes walking
 * otherwise. Attack re-checks reach before dealing the behaviour's atk, and the sound helpers play
 * hit and death clips; the death helper also reports an achievement and spawns particles.
 */
using UnityEngine;

public class Ent : MonoBehaviour {
    private Animator anim;
    private MonsterBehavior mb;
    
    // Use this for initialization
    void Start () {
        anim = this.GetComponent<Animator>();
        mb = this.GetComponent<MonsterBehavior>();
	}
    
    void Update()
    {
        // The else pairs with the inner if, so while the tree is inactive or dead, neither isMove
        // nor the Attack flag changes.
        if (mb.onMonster && !mb.onDead)
            if (mb.check_Player && !PlayerManager.instance.isPlayerDead)
            {
                mb.isMove = false;
                anim.SetBool("Attack", true);
            }
            else
            {
                mb.isMove = true;
                anim.SetBool("Attack", false);
            }
    }

    void Attack()
    {
        // Reach is checked again at the moment of the strike, so a player who has left reach takes
        // no damage.
        if(mb.check_Player)
            PlayerManager.instance.TakeDamage(mb.atk);
    }
    void Sound_Hit()
    {
        MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Mushroom_Hit;
        MonsterManager.instance.audio.Play();
    }
    void Sound_Dead()
    {
        GoogleDataManager.instance.Achievement("Ent");
        MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Slime_Die;
        MonsterManager.instance.audio.Play();
        MonsterManager.instance.DieParticle(this.transform.position);
    }
}
