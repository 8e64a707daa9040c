/*
 * Runs a stationary monster that fires an acid missile from point every showSpeed seconds while it
 * is inside the player's culling trigger, takes damage reduced by def, and on death pays
 * experience, quest progress and a coin. The missile loop and the onMonster flag are linked only
 * through the culling trigger callbacks, and onDead ends both the loop and any further rewards.
 */
using UnityEngine;
using System.Collections;

public class AcidRoot : MonsterStats {

	public bool onDead;
	public Transform point;

	private bool onMonster;
	public float showSpeed = 6.0f;

	void Start () {
		StartCoroutine ("ShotAcidMissile");
	}
	
	/// <summary>
	/// Each pass starts a fresh coroutine after the wait instead of looping, so the chain ends only
	/// when a pass sees onDead set.
	/// </summary>
	IEnumerator ShotAcidMissile () {
		if (!onDead) {
			if(onMonster){
				MissileManager.instance.MakeAcidMissile (point);
				//미사일 소리
				this.GetComponent<AudioSource> ().Play ();
			}
			yield return new WaitForSeconds (showSpeed);
			StartCoroutine ("ShotAcidMissile");
		} else {
			yield return null;
		}
	}
	
	public void GetDamage(int damage){
		
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Hit;
		MonsterManager.instance.audio.Play ();
		// Hits always cost at least 1 hp: damage 5 against def 8 gives -3, which is clamped to 1.
		damage -= def;
		if ( 0 >= damage) {
			damage = 1;
		}
		hp -= damage;
		if (hp <= 0) {
			Dead ();
		}
	}
	
	public void Dead(){
		if (onDead) return;
		
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Die;
		MonsterManager.instance.audio.Play ();
		
		PlayerStats.instance.Exp += exp;
		if (PlayerStats.instance.sages) {
			PlayerStats.instance.Exp += exp;
		}
		
		foreach (Collider2D collider in GetComponentsInChildren<Collider2D>()) {
			collider.enabled = false;
		}
		
		onDead = true;

		GetComponent<SpriteRenderer> ().enabled = false;
		
		// 퀘스트 시스템
		if (monsterName == PlayerStats.instance.quest_MonsterName) {
			PlayerStats.instance.quest_Count ++;
		}
		
		MonsterManager.instance.DieParticle (transform.position);
		MakeCoin ();
		
		Destroy (gameObject, 10.0f);
	}
	
	public void MakeCoin(){
		CoinManager.instance.MakeCoin ();
		CoinManager.instance.useCoin.transform.position = point.position;
		
		CoinManager.instance.useCoin.GetComponent<Coin> ().coinValue = coin;
	}

	//화면 밖 제외
	public void DoNotWork(){
		onMonster = false;
		GetComponent<SpriteRenderer> ().enabled = false;
	}
	
	public void DoWork(){
		onMonster = true;
		GetComponent<SpriteRenderer> ().enabled = true;
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Player_Culling") {
			DoWork();
		}
	}
	
	void OnTriggerExit2D(Collider2D coll){
		if (coll.gameObject.tag == "Player_Culling") {
			DoNotWork();
		}
	}
}
