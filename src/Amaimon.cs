/*
 * Drives the boss's health and death: hits pass a short cooldown gate, lose def and update the
 * boss health slider, and reaching zero hp starts a timed collapse sequence. The hands forward
 * their hits into Damage, so body and hands share one hp pool, while the cooldown here gates only
 * hits on the body. SetupBoss must run before any hit, since Damage writes to hpGauge. The
 * collapse coroutine drives bossEvent for sounds, particles and the final win event, then destroys
 * the pieces.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Amaimon : MonsterStats {

	public bool onDead;
	//일정시간대로 전솔, 히트한번으로 데미지 딱하나만 주는(쿨타임)용도
	public bool isCooltime;

	public float cooltime = 0.2f;

	public GameObject[] part_Left;
	public GameObject[] part_Right;

	public Slider hpGauge;
	
	private bool dead;
	
	public BossEvent_Amaimon bossEvent;

	public ParticleSystem bossParticle_1;
	public ParticleSystem bossParticle_2;


	public void SetupBoss(){
		hpGauge = GameObject.Find ("BossHealthGauge").GetComponent<Slider> ();
	}
	
	//데미지 받으면
	public void GetDamage(int damage){
		// While isCooltime is set, further hits are dropped; CoolTimeReset clears it and the red
		// tint after cooltime seconds, 0.2 by default.
		if (isCooltime) {
			return;
		} else {
			isCooltime = true;
			GetComponent<SpriteRenderer>().color = Color.red;
			Invoke ("CoolTimeReset", cooltime);
			Damage (damage);
		}
	}
	
	public void Damage(int damage){
		damage -= def;
		if ( 0 >= damage) {
			damage = 1;
		}
		hp -= damage;
		hpGauge.value = hp;
		if (hp <= 0) {
			Dead ();
		}
	}

	private void CoolTimeReset(){
		isCooltime = false;
		GetComponent<SpriteRenderer>().color = Color.white;
	}
	
	//몬스터 사망
	public void Dead(){
		// The private dead flag keeps the rewards and the collapse coroutine from starting twice
		// if hits keep arriving.
		if (!dead) {
			dead = true;
			GetComponent<Collider2D>().enabled = false;
			part_Left[0].GetComponent<Collider2D>().enabled = false;
			part_Right[0].GetComponent<Collider2D>().enabled = false;
			//코인 생성
			MakeCoin ();
			
			//아마이몬 죽음 처리
			bossEvent.anim.StartPlayback();
			
			StartCoroutine("showParticle");

			if(GetComponent<Rigidbody2D>() != null){
				GetComponent<Rigidbody2D>().isKinematic = true;
			}

			PlayerStats.instance.Exp += exp;
		}
	}
	
	/// <summary>
	/// Pieces fall in three waves 1.2 seconds apart, so each part array needs at least three
	/// entries; the first pieces only have isKinematic cleared, while the second and third get a
	/// new Rigidbody2D first. About 5.6 seconds after it starts, the win event fires and the body
	/// is destroyed, with the pieces lasting 3 seconds longer.
	/// </summary>
	public IEnumerator showParticle(){
		
		bossEvent.anim.enabled = false;
		GameObject.Find ("BGM").GetComponent<AudioSource> ().Stop ();
		bossEvent.hp.SetActive (false);
		bossEvent.SoundCry3 ();
		BigParticle1 (part_Left [0].transform.position);
		BigParticle2 (part_Right [0].transform.position);
		part_Left[0].GetComponent<Rigidbody2D>().isKinematic = false;
		part_Right[0].GetComponent<Rigidbody2D>().isKinematic = false;
		
		yield return new WaitForSeconds (1.2f);

		bossEvent.SoundCry3 ();
		//파편
		BigParticle1 (part_Left [1].transform.position);
		BigParticle2 (part_Right [1].transform.position);
		part_Left [1].AddComponent<Rigidbody2D>();
		part_Right [1].AddComponent<Rigidbody2D>();
		part_Left[1].GetComponent<Rigidbody2D>().isKinematic = false;
		part_Right[1].GetComponent<Rigidbody2D>().isKinematic = false;
		
		yield return new WaitForSeconds (1.2f);

		bossEvent.SoundCry3 ();
		//파편
		BigParticle1 (part_Left [2].transform.position);
		BigParticle2 (part_Right [2].transform.position);
		part_Left [2].AddComponent<Rigidbody2D>();
		part_Right [2].AddComponent<Rigidbody2D>();
		part_Left[2].GetComponent<Rigidbody2D>().isKinematic = false;
		part_Right[2].GetComponent<Rigidbody2D>().isKinematic = false;

		bossEvent.StartParticle ();
		
			yield return new WaitForSeconds (1.2f);
			gameObject.AddComponent<Rigidbody2D> ();
			GetComponent<Rigidbody2D> ().gravityScale = 0.2f;

		yield return new WaitForSeconds (2.0f);
			
		bossEvent.StopParticle ();
		Debug.Log ("5");
		bossEvent.WinEvent ();
		Debug.Log ("6");
		
		Destroy(part_Left[0], 3.0f);
		Destroy(part_Left[1], 3.0f);
		Destroy(part_Left[2], 3.0f);
		Destroy(part_Right[0], 3.0f);
		Destroy(part_Right[1], 3.0f);
		Destroy(part_Right[2], 3.0f);
		Destroy(gameObject);
			
		yield return null;
	}
	
	public void BigParticle1(Vector3 vec){
		bossParticle_1.transform.position = vec;
		bossParticle_1.Play ();
	}
	
	public void BigParticle2(Vector3 vec){
		bossParticle_2.transform.position = vec;
		bossParticle_2.Play ();
	}
	
	/// <summary>
	/// The coin spawns at the player's position rather than the boss's, then is thrown with
	/// CoinManager.throwCoin.
	/// </summary>
	public void MakeCoin(){
		//1. 활성화 되어있지 않은 또는 가장 오래된 코인 생성
		CoinManager.instance.MakeCoin ();
		//2. 몬스터 위치로 이동
		CoinManager.instance.useCoin.transform.position = GameObject.Find ("Player").transform.position;
		//3. 몬스터 코인값 이전
		CoinManager.instance.useCoin.GetComponent<Coin> ().coinValue = coin;
		//4. 물리 힘으로 튀어오르기
		CoinManager.instance.useCoin.GetComponent<Rigidbody2D> ().AddForce (CoinManager.instance.throwCoin);
	}
}
