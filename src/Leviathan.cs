using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Body of the first boss. BossEvent_Leviathan drives the fight through animation events and
/// owns the sounds; this class takes the hits, keeps the hp gauge, hurts the player on contact and
/// ends the fight with bossEvent.WinEvent.
/// </summary>
public class Leviathan : MonsterStats {

	public bool isCooltime;
	public float cooltime = 0.2f;

	public Slider hpGauge;

	private bool dead;

	public BossEvent_Leviathan bossEvent;

	/// <summary>
	/// Called by BossEvent_Leviathan.CameraBack; has to run before any damage arrives, because
	/// Damage writes to hpGauge.
	/// </summary>
	public void SetupBoss(){
		hpGauge = GameObject.Find ("BossHealthGauge").GetComponent<Slider> ();
	}

	public void GetDamage(int damage){
		if (isCooltime) {
			return;
		} else {
			isCooltime = true;
			GetComponent<SpriteRenderer>().color = Color.red;
			Invoke ("CoolTimeReset", cooltime);
			Damage (damage);
		}
	}

	/// <summary>
	/// At least 1 damage per hit: 30 damage against def 10 takes 20 hp.
	/// </summary>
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

	public void Dead(){
		// Later hits can take hp further below 0; the rewards are given once.
		if (!dead) {
			dead = true;
			GetComponent<Collider2D>().enabled = false;
			MakeCoin ();
			StartCoroutine("ShowDeath");
			if(GetComponent<Rigidbody2D>() != null){
				GetComponent<Rigidbody2D>().isKinematic = true;
			}
			PlayerStats.instance.Exp += exp;
		}
	}

	/// <summary>
	/// The boss stops, cries twice 1.2 s apart, then the win event runs and the body is removed.
	/// </summary>
	public IEnumerator ShowDeath(){
		bossEvent.anim.enabled = false;
		GameObject.Find ("BGM").GetComponent<AudioSource> ().Stop ();
		bossEvent.hp.SetActive (false);
		bossEvent.SoundCry ();

		yield return new WaitForSeconds (1.2f);

		bossEvent.SoundCry ();

		yield return new WaitForSeconds (1.2f);

		bossEvent.WinEvent ();
		// Nothing may run on this object after this point.
		Destroy(gameObject);
	}

	public void MakeCoin(){
		CoinManager.instance.MakeCoin ();
		// The reward coin drops at the player, as with the other bosses.
		CoinManager.instance.useCoin.transform.position = GameObject.Find ("Player").transform.position;
		CoinManager.instance.useCoin.GetComponent<Coin> ().coinValue = coin;
		CoinManager.instance.useCoin.GetComponent<Rigidbody2D> ().AddForce (CoinManager.instance.throwCoin);
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(atk);
		}
	}

	/// <summary>
	/// Sent every physics step while in contact; PlayerManager limits how often it applies.
	/// </summary>
	void OnCollisionStay2D(Collision2D coll) {
		if(coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(atk);
		}
	}
}
