/*
 * Makes a turtle melee through MonsterBehavior: while the monster is active, it plays the attack
 * animation whenever the player is in range and alive. Attack rechecks range when it runs, so a
 * player who has left by then takes no damage.
 */
using UnityEngine;

public class Turtle : MonoBehaviour {

	Animator anim;
	MonsterBehavior mb;

	


	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		mb = GetComponent<MonsterBehavior>();
	}
	
	// Update is called once per frame
	void Update () {
		if( mb.onMonster && !mb.onDead) {
			if( mb.check_Player && !PlayerManager.instance.isPlayerDead) {
				anim.SetBool("Attack", true);
			} else {
				anim.SetBool("Attack", false);
			}
		}
	}

	void Attack() {
		if( mb.check_Player ) {
			PlayerManager.instance.TakeDamage( mb.atk );
		}
		
	}
	
	
	
	
	// ===============================================================
	// 사운드
	// ===============================================================
	void Sound_Hit() {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Turtle_Hit;
		MonsterManager.instance.audio.Play();
	}
	
	void Sound_Dead() {
		// Each death sound also reports the "Turtle" achievement.
		GoogleDataManager.instance.Achievement("Turtle");
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Turtle_Die;
		MonsterManager.instance.audio.Play();
		MonsterManager.instance.DieParticle(transform.position);
	}
	
}
