/*
 * Drives a melee goblin through its MonsterBehavior. Each frame, while the goblin is active and
 * alive, it stops and plays the attack animation if check_Player is set and the player is alive;
 * otherwise it walks.
 */
using UnityEngine;

public class Goblin : MonoBehaviour {
	
	Animator anim;
	MonsterBehavior mb;
	
	void Start () {
		anim = GetComponent<Animator> ();
		mb = GetComponent<MonsterBehavior>();
	}
	
	void Update () {
		if (mb.onMonster && !mb.onDead) {
			if (mb.check_Player && !PlayerManager.instance.isPlayerDead) {
				mb.isMove = false;
				anim.SetBool ("Attack", true);
			} else {
				mb.isMove = true;
				anim.SetBool ("Attack", false);
			}
		}
	}
	
	/// <summary>
	/// Damage is dealt only if check_Player is still set when this runs, so a player who has left
	/// range takes no hit.
	/// </summary>
	void Attack () {
		if (mb.check_Player) {
			PlayerManager.instance.TakeDamage (mb.atk);
		}
	}

	void Sound_Hit () {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Murloc_Hit;
		MonsterManager.instance.audio.Play ();
	}

	void Sound_Dead () {
		GoogleDataManager.instance.Achievement("Goblin");
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Murloc_Die;
		MonsterManager.instance.audio.Play ();
		MonsterManager.instance.DieParticle (transform.position);
	}
}
