/*
 * Drives a bow goblin through its MonsterBehavior. Each frame it turns the "Attack" animation on
 * while check_Player is set and the player is alive, and off in every other case. Unlike the melee
 * goblin, it never changes mb.isMove.
 */
using UnityEngine;

public class Goblin_Bow : MonoBehaviour {
	
	Animator anim;
	MonsterBehavior mb;
	public Transform arrowPoint;
	
	void Start () {
		anim = GetComponent<Animator> ();
		mb = GetComponent<MonsterBehavior>();
	}
	
	void Update () {
		if (mb.onMonster && !mb.onDead) {
			if (mb.check_Player) {
				if (!PlayerManager.instance.isPlayerDead) anim.SetBool ("Attack", true);
				else anim.SetBool ("Attack", false);
			} else {
				anim.SetBool ("Attack", false);
			}
		}
	}
	
	/// <summary>
	/// Passes arrowPoint and this object's horizontal scale to MissileManager.MakeArrow.
	/// </summary>
	void Attack () {
		MissileManager.instance.MakeArrow(arrowPoint, transform.localScale.x);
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
