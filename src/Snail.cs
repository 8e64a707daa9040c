/*
 * Drives a snail's ranged attack on top of MonsterBehavior. While the monster is active and sees
 * the player, it halts movement and raises the attack animation flag at most once per cooltime
 * seconds. It also stores the throw force that Attack later gives an acid missile spawned at
 * point.
 */
using UnityEngine;

public class Snail : MonoBehaviour {
	Animator anim;
	MonsterBehavior mb;
	public Transform point;

	private Rigidbody2D missileRig;

	private Vector2 power;

	public bool isCooltime;

	public float powerX = 60f;
	public float powerY = 120f;

	public float cooltime = 2f;


	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		mb = GetComponent<MonsterBehavior>();
	}
	
	// Update is called once per frame
	void Update () {
		if( mb.onMonster && !mb.onDead) {
			if( mb.check_Player ) {
				
				mb.isMove = false;

				// Horizontal throw force follows facing: +80 when not facing right, -80 when
				// facing right.
				if( !mb.facingRight ) {
					powerX = 80f;			
				} else {
					powerX = -80f;
				}

				if( !isCooltime) {
					isCooltime = true;
					// Power is captured only when an attack starts, so the missile keeps that
					// direction even if facing changes during the cooldown.
					power.Set( powerX, powerY );
					anim.SetBool("Attack", true);
					Invoke("CoolTimeReset", cooltime);
					
				} else {
					anim.SetBool("Attack", false);
				}
			} else {
				mb.isMove = true;
				anim.SetBool("Attack", false);
			}
		}
	}


	void CoolTimeReset() {
		isCooltime = false;
	}
	void Attack() {
		missileRig = MissileManager.instance.MakeAcidMissileToSnail(point);
		missileRig.AddForce(power);
	}

	// ===============================================================
	// 사운드
	// ===============================================================
	void Sound_Hit() {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Snail_Hit;
		MonsterManager.instance.audio.Play();
	}

	void Sound_Dead() {
		GoogleDataManager.instance.Achievement("Murloc");
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Snail_Die;
		MonsterManager.instance.audio.Play();
		MonsterManager.instance.DieParticle(transform.position);
	}

}
