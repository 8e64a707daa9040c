/*
 * Moves the player's water magic sideways at 1 / moveSpeed units per second, which is 5 for 0.2,
 * until a platform lies between centercheck and frontcheck, and then removes it. While it moves it
 * deals MagicDMG to monsters through both collision and trigger contacts, on entry and again on
 * every physics step of contact.
 */
using UnityEngine;

public class WaterMagic : MonoBehaviour
{
	public bool checkFront;
	public Transform frontcheck;
	public Transform centercheck;

	public Transform back; //상단부
	public bool facingRight;
	public float moveSpeed = 0.2f;
	bool isMove = true;

	void FixedUpdate()
	{
		checkFront = Physics2D.Linecast(centercheck.transform.position, frontcheck.transform.position, 1 << LayerMask.NameToLayer("OnPlatform"));
		if (checkFront)
		{
			Remove();
		}
		
		if (isMove) {
			if (facingRight) {
				transform.position += Vector3.right / moveSpeed * Time.deltaTime;
			} else {
				transform.position += Vector3.left / moveSpeed * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Plays the removal animation, freezes the body and disables the collider, which also ends the
	/// collision and trigger damage. isMove is never set back to true, so the wave stays stopped.
	/// </summary>
	public void Remove()
	{
		GetComponent<Animator>().SetTrigger("Remove");
		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<Collider2D>().enabled = false;
		isMove = false;
	}
    /// <summary>
    /// Delays Remove by one second, so the wave keeps moving and hitting for that time.
    /// </summary>
    public void RemoveFromBoss()
    {
		Invoke ("Remove", 1.0f);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
            // A monster without a body is sent "DoWork" and given a non-rotating Rigidbody2D, so
            // later hits go straight to damage.
            if (coll.gameObject.GetComponent<Rigidbody2D>() == null) {
                Debug.Log("Rig : " + coll.gameObject.GetComponent<Rigidbody2D>());
                coll.gameObject.SendMessage("DoWork", SendMessageOptions.DontRequireReceiver);
                coll.gameObject.AddComponent<Rigidbody2D>();
				coll.gameObject.GetComponent<Rigidbody2D> ().freezeRotation = true;
            } else {
                Debug.Log("Rig2 : " + coll.gameObject.GetComponent<Rigidbody2D>());
            }
            // Damage is applied whether or not a Rigidbody2D was just added.
            coll.gameObject.GetComponent<MonsterBehavior>().GetDamage(PlayerStats.instance.MagicDMG);
        }
        if (coll.gameObject.tag == "NoAniMonster")
        {
			// NoAniMonster targets get a GetDamage message, which with default options logs an
			// error if the target has no receiver.
			coll.gameObject.SendMessage("GetDamage", PlayerStats.instance.MagicDMG);
            // 몬스터 데미지를 닳게 하는 스크립트
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
			coll.gameObject.GetComponent<MonsterBehavior> ().GetDamage (PlayerStats.instance.MagicDMG);
        }
        if (coll.gameObject.tag == "NoAniMonster")
        {
			coll.gameObject.SendMessage("GetDamage", PlayerStats.instance.MagicDMG);
            // 몬스터 데미지를 닳게 하는 스크립트
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
			// The trigger handlers apply the same damage when either collider in the contact is a
			// trigger.
			coll.gameObject.GetComponent<MonsterBehavior> ().GetDamage (PlayerStats.instance.MagicDMG);
        }
        if (coll.gameObject.tag == "NoAniMonster")
        {
			coll.gameObject.SendMessage("GetDamage", PlayerStats.instance.MagicDMG);
            // 몬스터 데미지를 닳게 하는 스크립트
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
			coll.gameObject.GetComponent<MonsterBehavior> ().GetDamage (PlayerStats.instance.MagicDMG);
        }
        if (coll.gameObject.tag == "NoAniMonster")
        {
			coll.gameObject.SendMessage("GetDamage", PlayerStats.instance.MagicDMG);
            // 몬스터 데미지를 닳게 하는 스크립트
        }
    }
}
