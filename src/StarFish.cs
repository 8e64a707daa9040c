/*
 * Runs a starfish that moves and shoots only while DoWork has switched it on. Each physics step
 * spins the star sprite, picks a drift direction from four wall probes and moves the starfish onto
 * the offset point. A self-restarting coroutine fires missiles in four directions every showSpeed
 * seconds. Damage, rewards and drops use the MonsterStats values.
 */
using UnityEngine;
using System.Collections;

public class StarFish : MonsterStats {
	public GameObject star;
	public Transform left, right, up, down;
	public bool onDead = false;
	public Transform point;
	public Vector2 vel;
	public Transform looK_left, looK_right, looK_up, looK_down;
	public bool check_left, check_right, check_up, check_dowm;
	public float moveX, moveY;
	public float trunVal = 1f;
	public float showSpeed = 4f;
	/// <summary>
	/// Starts false, so the starfish neither drifts nor fires until the culling trigger calls
	/// DoWork.
	/// </summary>
	private bool onMonster;

	public bool isMove = true;
	// Use this for initialization
	void Start () {
		StartCoroutine("ShotMissile");
	}

	void FixedUpdate() {
		if( onMonster && !onDead && isMove) {
			star.transform.Rotate(0, 0, trunVal);
			Movement();
			transform.position = point.position;

		}
	}

	void Movement() {
		// Each probe is a linecast from a look point to the centre against OnPlatform and Default;
		// a hit means a wall on that side.
		check_left = Physics2D.Linecast(looK_left.position, transform.position, 1 << LayerMask.NameToLayer( "OnPlatform" ) | 1 << LayerMask.NameToLayer("Default"));
		check_right = Physics2D.Linecast(looK_right.position, transform.position, 1 << LayerMask.NameToLayer( "OnPlatform" ) | 1 << LayerMask.NameToLayer("Default"));
		check_up = Physics2D.Linecast(looK_up.position, transform.position, 1 << LayerMask.NameToLayer( "OnPlatform" ) | 1 << LayerMask.NameToLayer("Default"));
		check_dowm = Physics2D.Linecast(looK_down.position, transform.position, 1 << LayerMask.NameToLayer( "OnPlatform" ) | 1 << LayerMask.NameToLayer("Default"));

		// A hit pushes away from that side, and the value holds until the opposite probe hits, so
		// the starfish bounces between walls. If both probes hit, the later check, right or down,
		// wins.
		if( check_left ) {
			moveX = 0.01f;
		}
		if( check_right ) {
			moveX = -0.01f;
		}
		if( check_up ) {
			moveY = -0.01f;
		}
		if( check_dowm ) {
			moveY = 0.01f;
		}

		vel.Set(moveX, moveY);
		// The point is offset by (moveX, moveY) locally, and FixedUpdate then moves the starfish
		// onto it.
		point.localPosition = vel;

	}

	IEnumerator ShotMissile() {
		if( !onDead ) {
			if( onMonster ) {
				MissileManager.instance.MakeMissile(left);
				MissileManager.instance.MakeMissile(right);
				MissileManager.instance.MakeMissile(up);
				MissileManager.instance.MakeMissile(down);
				GetComponent<AudioSource>().Play();
			}
			yield return new WaitForSeconds(showSpeed);
			// Restarting itself schedules the next volley; the chain ends on the first run after
			// onDead is set.
			StartCoroutine("ShotMissile");			
		} else {
			yield return null;
		}

	}

	public void GetDamage( int damage ) {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Hit;
		MonsterManager.instance.audio.Play();
		// Defence is subtracted with a floor of 1: damage 5 against def 8 still removes 1 hp, and
		// damage 7 against def 3 removes 4.
		damage -= def;
		if( 0>= damage ) {
			damage = 1;
		}
		hp -= damage;
		if(0>=hp) {
			Dead();	
		}
	}

	public void Dead() {
		if( onDead ) return;
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Die;
		MonsterManager.instance.audio.Play();
		PlayerStats.instance.Exp += exp;
		if( PlayerStats.instance.sages ) {
			PlayerStats.instance.Exp += exp;
		}
		Collider2D [] colls = GetComponentsInChildren<Collider2D>();
		foreach( Collider2D col in colls) {
			col.enabled = false;
		}	
		onDead = true;
		star.GetComponent<SpriteRenderer>().enabled = false;
		if (monsterName == PlayerStats.instance.quest_MonsterName) {
			PlayerStats.instance.quest_Count += 1;
		}
		MonsterManager.instance.DieParticle(transform.position);
		MakeCoin();
		MakeItem();
		Destroy(gameObject, 10);
	}
	
	public void MakeItem() {
		// Random.Range(0, 100) yields 0 to 99, so an ItemDropOdd of 30 drops on 30% of kills.
		if( PlayerStats.instance.ItemDropOdd > Random.Range(0, 100)) {
		int selected =0;
		// Of the drops, 60% pick index 0 to 2, 24% pick 4 to 6 and 16% pick 8 or 9, since the
		// integer Range excludes its upper bound.
		if( 60 > Random.Range(0, 100) ) {
			selected = Random.Range(0, 3);							
		} else if( 60 > Random.Range(0, 100) ) {
			selected = Random.Range(4, 7);
		} else  {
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

	void OnCollisionEnter2D(Collision2D coll) {
		vel = (coll.transform.position - transform.position).normalized;

		if(coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(atk);
		}
	}

	void OnCollisionStay2D(Collision2D coll) {
		if( coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(atk);
		}
	}


	public void DoNotWork() {
		onMonster = false;
		star.GetComponent<SpriteRenderer>().enabled = false;
	}

	public void DoWork() {
		onMonster = true;
		star.GetComponent<SpriteRenderer>().enabled = true;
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
}
