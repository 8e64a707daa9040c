/*
 * Moves the boss's water wave front sideways until a platform blocks it, then plays its removal
 * animation, freezes its body and turns off its collider. While it touches the player it deals a
 * tenth of HealthMax on contact and again on each physics step of contact, so a HealthMax of 250
 * costs 25 per call.
 */
using UnityEngine;

public class LeviathanWaterMagic : MonoBehaviour
{
	public bool checkFront; // 물마법의 앞쪽
	public Transform frontcheck; // 하단부
	public Transform centercheck; // 중간 부분
	public Transform back; //상단부
	public bool facingRight; // 앞 플립값
	public float moveSpeed = 0.2f; // 물마법 속도
	bool isMove = true; // 물마법이 이동하는지 안하는지에 대한 확인값


	void FixedUpdate()
	{
		// Casts from centercheck to frontcheck against the OnPlatform layer only. Any hit ends
		// movement for good, because nothing sets isMove back to true.
		checkFront =  Physics2D.Linecast (centercheck.transform.position, frontcheck.transform.position, 1 << LayerMask.NameToLayer("OnPlatform"));
		if (checkFront) {
			GetComponent<Animator> ().SetTrigger ("Remove");
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponent<Collider2D>().enabled = false;
			isMove = false;
		}
		if (isMove) {
			if (facingRight) {
				transform.position += Vector3.right / moveSpeed * Time.deltaTime;
			} else {
				transform.position += Vector3.left / moveSpeed * Time.deltaTime;
			}
		}
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            PlayerManager.instance.TakeDamage(PlayerStats.instance.HealthMax / 10);
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            PlayerManager.instance.TakeDamage(PlayerStats.instance.HealthMax / 10);
        }
    }
}
