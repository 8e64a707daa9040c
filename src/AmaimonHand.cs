/*
 * Makes a boss hand a separate hit target that forwards damage into the shared Amaimon hp with its
 * own 0.2 second cooldown, hurts the player by the boss's atk on contact, and sends RemoveFromBoss
 * to touching Magic objects.
 */
using UnityEngine;

public class AmaimonHand : MonoBehaviour {

	public Amaimon amaimon;

	private bool isCooltime;
	
	private float cooltime = 0.2f;

	//데미지 받으면
	public void GetDamage(int damage){
		if (isCooltime) {
			return;
		} else {
			isCooltime = true;
			GetComponent<SpriteRenderer>().color = Color.red;
			Invoke ("CoolTimeReset", cooltime);
			amaimon.Damage (damage);
		}
	}
	
	private void CoolTimeReset(){
		isCooltime = false;
		GetComponent<SpriteRenderer>().color = Color.white;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(amaimon.atk);
			
		}
	}
	
	/// <summary>
	/// Contact damage repeats on every physics step while touching, not only on the first hit.
	/// </summary>
	void OnCollisionStay2D(Collision2D coll) {
		if(coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(amaimon.atk);
		}
		
		if(coll.gameObject.tag == "Magic") {
			Debug.Log ("Magic : " + coll.gameObject.name);
			coll.gameObject.SendMessage("RemoveFromBoss",SendMessageOptions.DontRequireReceiver);
		}
	}
}
