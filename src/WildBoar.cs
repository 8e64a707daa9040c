/*
 * Runs a charging boar. Each frame, linecast probes look for the player ahead, an obstacle ahead
 * or missing ground, and FixedUpdate moves the boar by editing its position directly. Touching a
 * shielded player blocks the charge, knocks the boar back and starts a cooldown. When that
 * cooldown ends, or after a stop at an obstacle, the boar may turn around if the player is behind
 * it. Hits are gated by short timers, and death hands out rewards before the object is destroyed
 * ten seconds later.
 */
using UnityEngine;

public class WildBoar : MonsterStats {
	private Animator anim;
	public bool isAttackCooltime = false;
	public bool isKnokbackTiem = false;
	private bool isHitWait = false;
	public Transform center, groundCheck, attackLength, StopLength, backCheck;
	public bool isPlayer, isFront, isPlayerBack, isMove, onDead;
	public bool isCooltime;
	private bool onMonster;

	public float cooltime = 0.7f;
	public bool facingRight = true;
	public float attackCoolTime = 3f;
	public float knockbackTime = 0.2f;
	private float HitWaitTime = 0.3f;

	public bool isGround = true;

	// Use this for initialization
	void Start() {
		anim = GetComponent<Animator>();
		// Begins dormant, with gravity off and the animator and sprite disabled, until the culling
		// trigger calls DoWork.
		DoNotWork();
	}

	// Update is called once per frame
	void Update () {
		if( onMonster && !onDead ) {
			FileManager();
			if( isPlayer && !isAttackCooltime) {
				Attack();
			}

			// A wall, item or gate ahead, or no ground below, ends the charge and schedules a turn
			// check after attackCoolTime.
			if( isFront || !isGround ) {
				StopAttack();
			}
		}
	}

	void FileManager() {
		isPlayer = Physics2D.Linecast (center.position, attackLength.position, 1<<LayerMask.NameToLayer("Player"));
		isFront = Physics2D.Linecast (center.position, StopLength.position, 1<<LayerMask.NameToLayer("OnPlatform") | 1<<LayerMask.NameToLayer("Item") | 1<<LayerMask.NameToLayer("Gate"));
		isGround = Physics2D.Linecast (center.position, groundCheck.position, 1<<LayerMask.NameToLayer("OnPlatform") | 1<<LayerMask.NameToLayer("Item") | 1<<LayerMask.NameToLayer("Gate"));

	}

	void FixedUpdate() {
		if( onMonster && !onDead) {
			if( isMove ) {
				
				if( facingRight ) {
					// Speed is 1/moveSpeed units per second, so a larger moveSpeed is slower:
					// moveSpeed 2 gives 0.5. With facingRight set, the boar moves left.
					transform.position += Vector3.left/moveSpeed * Time.deltaTime;
				} else {
					transform.position += Vector3.right/moveSpeed * Time.deltaTime;
				}
			}
			
			// Knockback pushes the opposite way at half the walking speed, 0.25 units per second
			// for moveSpeed 2, until ResetKnockBackCooltime clears the flag.
			if( isAttackCooltime && isKnokbackTiem ) {
				if( !facingRight ) {
					transform.position += Vector3.left/ (moveSpeed*2f) * Time.deltaTime;
				} else {
					transform.position += Vector3.right/ (moveSpeed*2f) * Time.deltaTime;
				}
			}

			// 날라갈 경우
			if( !GetComponent<Rigidbody2D>() && !isGround ) {
				transform.position += Vector3.down/ (moveSpeed) * Time.deltaTime;				
			}
		}	
	}

	
	// ===============================================================
	// 사운드
	// ===============================================================
	void Sound_Hit() {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_WildBoar_Hit;
		MonsterManager.instance.audio.Play();
	}
	
	void Sound_Dead() {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_WildBoar_Die;
		MonsterManager.instance.audio.Play();
		MonsterManager.instance.DieParticle(transform.position);
	}

	void Attack() {
		if( !anim.GetBool("Attack") ) {
			anim.SetBool("Attack", true);
		}
	}

	void BlockAttack() {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_WildBoar_Block;
		MonsterManager.instance.audio.Play();
		anim.SetBool("Attack", false);
		anim.SetBool("IsAttackCoolTime", true);

		// The cooldown and knockback ends are scheduled once per block, also while a hit is being
		// recovered from.
		if( !isAttackCooltime ) {
			Invoke("ResetAttackCooltime", attackCoolTime);
			Invoke("ResetKnockBackCooltime", knockbackTime);
			
		}
		
		isAttackCooltime = true;
		isKnokbackTiem = true;
		isMove = false;
	}

	void StopAttack() {	// 뒤로 돌기
		anim.SetBool("Attack", false);
		isMove = false;
		Invoke("AttackAfterTrun", attackCoolTime);
	}

	void AttackAfterTrun() {
		CheckBack();
		ResetKnockBackCooltime();
	}

	void ResetAttackCooltime() {
		anim.SetBool("IsAttackCoolTime", false);
		isAttackCooltime = false;
		CheckBack();					
	}
	/// <summary>
	/// Runs only after a cooldown or a stop, so the boar turns around only when the player has
	/// moved behind it by then.
	/// </summary>
	void CheckBack() {
		isPlayerBack = Physics2D.Linecast (center.position, backCheck.position, 1<<LayerMask.NameToLayer("Player"));
		if( isPlayerBack && !anim.GetBool("Attack") && !onDead) {
			File();
		}
	}
	
	void ResetKnockBackCooltime() {
		isKnokbackTiem = false;
	}

	public void MoveOn() {
		isMove = true;
	}
	
	public void MoveOff() {
		isMove = false;
		anim.SetBool("Attack", false);
	}

	void File() {
		// Negating the x scale mirrors the sprite and every child transform together with the
		// facing flag.
		facingRight = !facingRight;
		Vector3 Scale = transform.localScale;
		Scale.x *= -1;
		transform.localScale = Scale;
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if( coll.gameObject.tag == "Player_Culling" ) {
			DoWork();
		}
	}
	
	void OnTriggerExit2D(Collider2D coll) {
		if( coll.gameObject.tag == "Player_Culling" ) {
			DoNotWork();
		}
	}
	
	public void DoNotWork() {
		// Gravity is zeroed while dormant so the boar does not fall while its sprite and animator
		// are off.
		GetComponent<Rigidbody2D>().gravityScale = 0;
		onMonster = false;
		anim.enabled = false;
		GetComponent<SpriteRenderer>().enabled = false;
	}
	
	public void DoWork() {
		GetComponent<Rigidbody2D>().gravityScale = 1;
		onMonster = true;
		GetComponent<SpriteRenderer>().enabled = true;
		anim.enabled = true;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if( onMonster && coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(atk);
			// The player takes the hit first; a raised shield then also triggers a block, unless a
			// cooldown is already running.
			if( PlayerManager.instance.isShield && !isAttackCooltime) {
				BlockAttack();
			}
		}
	}
	
	void OnCollisionStay2D(Collision2D coll) {
		if( onMonster ) {
			if( coll.gameObject.tag == "Player") {
				
				PlayerManager.instance.TakeDamage(atk);
				
				if( PlayerManager.instance.isShield && !isAttackCooltime) {
					BlockAttack();
				}
			}
			
			if( coll.gameObject.tag == "Thorn") {
				// Passing 10+def makes the thorn deal exactly 10 after defence.
				GetDamage(10+def);
			}
		}

	}

	public void MakeItem() {
		// Rolling against 0 to 399 makes drops four times rarer than in a 0 to 99 roll: an
		// ItemDropOdd of 40 gives 10%.
		if( PlayerStats.instance.ItemDropOdd > Random.Range(0, 400)) {
			int selected =0;
			if( 60 > Random.Range(0, 100) ) {
				selected = Random.Range(0, 3);							
			} else if( 60 > Random.Range(0, 100) ) {
				selected = Random.Range(4, 7);
			} else	{
				selected = Random.Range(8, 10);
			}
			GameObject cloneItem = Instantiate(ItemDatabase.instance.fieldItemObject[selected],
			                                   transform.position, transform.rotation) as GameObject;
			// Instantiate appends "(Clone)"; cutting at the first '(' restores the prefab name.
			cloneItem.name = cloneItem.name.Remove(cloneItem.name.IndexOf('('));
			
			cloneItem.GetComponent<Rigidbody2D>().AddForce(CoinManager.instance.throwCoin);
		}
	}

	public void MakeCoin() {
		CoinManager.instance.MakeCoin();
		
		CoinManager.instance.useCoin.transform.position = transform.position;
		
		CoinManager.instance.useCoin.GetComponent<Coin>().coinValue = coin;
		
		
		CoinManager.instance.useCoin.GetComponent<Rigidbody2D>().AddForce(CoinManager.instance.throwCoin);
	}
	
	void HitWait() {
		isHitWait = false;
		isCooltime = false;
		anim.SetBool("IsAttackCoolTime", false);
	}
	public void GetDamage( int damage ) {
		// A hit at 0 s schedules HitWait for 0.3 s and CoolTimeReset for 0.7 s. HitWait clears
		// isCooltime early, so a second hit can land from 0.3 s while the hit tint stays until 0.7
		// s. isHitWait stops hits in that window from scheduling more HitWait calls.
		if( !isHitWait ) {
			isHitWait = true;
			Invoke("HitWait", HitWaitTime);
		}

		if( isCooltime ) {
			return;
		}
		isCooltime = true;
		GetComponent<SpriteRenderer>().color = MonsterManager.instance.hitColor;
		anim.SetTrigger( "Hit" );
		damage -= def;
		if( 0>= damage ) {
			damage = 1;
		}
		hp -= damage;
		Invoke("CoolTimeReset", cooltime);

		if(0>=hp) {
			Dead();
		}
	}	
	void CoolTimeReset() {
		isCooltime = false;
		GetComponent<SpriteRenderer>().color = Color.white;
	}

	public void Dead() {
		if( !onDead ) {
			onDead = true;
			anim.SetTrigger( "Die" );
			PlayerStats.instance.Exp += exp;
			if( PlayerStats.instance.sages ) {
				PlayerStats.instance.Exp += exp;
			}
			if (monsterName == PlayerStats.instance.quest_MonsterName) {
				PlayerStats.instance.quest_Count += 1;
			}
			Collider2D [] colls = GetComponentsInChildren<Collider2D>();
			foreach( Collider2D col in colls) {
				col.enabled = false;
			}		
			MakeCoin();
			MakeItem();
			GoogleDataManager.instance.Achievement("WildBoar");
			GoogleDataManager.instance.Achievement("Kill");
			// With its colliders off, the body is made kinematic so gravity does not pull it
			// through the ground during the ten seconds before removal.
			if( GetComponent<Rigidbody2D>() != null ) {
				GetComponent<Rigidbody2D>().isKinematic = true;
			}
			Destroy(gameObject, 10);
		}
	}
}
