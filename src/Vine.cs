/*
 * A stationary vine with MonsterStats values. It hurts the player on contact while active and
 * loses hp from hits after defence. On death it grants experience, quest progress and a coin, then
 * is removed at once. DoWork and DoNotWork, driven by the culling trigger, switch it on and off.
 */
using UnityEngine;

public class Vine : MonsterStats {
	public bool onDead = false;
	/// <summary>
	/// Starts false, so contact deals no damage until the culling trigger first calls DoWork.
	/// </summary>
	private bool onMonster;

	
	public void GetDamage( int damage ) {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Hit;
		MonsterManager.instance.audio.Play();
		// Hits always cost at least 1 hp: damage 4 against def 6 becomes 1.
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
		// A second hit before the destroy takes effect gives no second reward.
		if( onDead ) return;
		onDead = true;
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Die;
		MonsterManager.instance.audio.Play();
		PlayerStats.instance.Exp += exp;
		if( PlayerStats.instance.sages ) {
			// With sages set, the same exp is added a second time, doubling the reward.
			PlayerStats.instance.Exp += exp;
		}
		if (monsterName == PlayerStats.instance.quest_MonsterName) {
			PlayerStats.instance.quest_Count += 1;
		}
		Collider2D [] colls = GetComponentsInChildren<Collider2D>();
		foreach( Collider2D col in colls) {
			col.enabled = false;
		}
		MonsterManager.instance.DieParticle(transform.position);
		MakeCoin();
		Destroy(gameObject);
	}
	
	public void MakeCoin() {
		CoinManager.instance.MakeCoin();
		
		CoinManager.instance.useCoin.transform.position = transform.position;
		
		CoinManager.instance.useCoin.GetComponent<Coin>().coinValue = coin;
	}
	
	
	public void DoNotWork() {
		onMonster = false;
		GetComponent<SpriteRenderer>().enabled = false;
	}
	
	public void DoWork() {
		onMonster = true;
		GetComponent<SpriteRenderer>().enabled = true;
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		if( onMonster && coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(atk);
		}
	}
	
	void OnCollisionStay2D(Collision2D coll) {
		// Stay fires on each physics step of contact, so the player is hit repeatedly while
		// touching.
		if( onMonster && coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(atk);
		}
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
