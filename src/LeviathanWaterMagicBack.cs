/*
 * Drives the rear part of the water wave and spawns its front part, linked to it by a
 * DistanceJoint2D. Start replaces the waterFront prefab reference with the spawned instance,
 * copies the facing to it and schedules both objects for destruction after 8 seconds. On each
 * physics step the back moves like the front and releases the joint once the front's
 * CircleCollider2D is off. It stops itself through Remove when a platform lies between its check
 * points, and touching the player costs a tenth of HealthMax per contact and per stay step.
 */
using UnityEngine;

public class LeviathanWaterMagicBack : MonoBehaviour 
{
	public bool checkFront;
	public Transform frontcheck;
	public Transform centercheck;
	public Transform frontMakePoint;
	public GameObject waterFront;
	public bool facingRight;
	public float moveSpeed = 0.2f;
	bool isMove = true;

	void Start ()
	{
		waterFront = Instantiate (waterFront, frontMakePoint.position, frontMakePoint.rotation) as GameObject;
		GetComponent<DistanceJoint2D> ().connectedBody = waterFront.GetComponent<Rigidbody2D> ();
		waterFront.GetComponent<LeviathanWaterMagic> ().facingRight = facingRight;
		Destroy (this.gameObject, 8.0f);
		Destroy (waterFront, 8.0f);
	}

	/// <summary>
	/// Also rescales the front, so it must run after Start has swapped waterFront for the spawned
	/// instance.
	/// </summary>
	void Flip (bool _facing)
	{
		facingRight = _facing;
		Debug.Log ("facingRight : " + facingRight);
		if (facingRight) {
			Vector3 theScale;
			theScale = transform.localScale;
			theScale.x = 1;
			transform.localScale = theScale;
			waterFront.transform.localScale = theScale;
		} else {
			Vector3 theScale;
			theScale = transform.localScale;
			theScale.x = -1;
			transform.localScale = theScale;
			waterFront.transform.localScale = theScale;
		}
	}

	void FixedUpdate ()
	{
		checkFront =  Physics2D.Linecast (centercheck.transform.position, frontcheck.transform.position, 1 << LayerMask.NameToLayer("OnPlatform"));
		if (checkFront) {
			Remove ();
		}
		if (!waterFront.GetComponent<CircleCollider2D> ().enabled) {
			GetComponent<DistanceJoint2D> ().enabled = false;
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
	/// Stops movement and releases the joint; the Destroy calls from Start still remove the object
	/// later.
	/// </summary>
	public void Remove ()
	{
		Debug.Log ("Magic Remove");
		GetComponent<Animator> ().SetTrigger ("Remove");
		GetComponent<Rigidbody2D> ().isKinematic = true;
		GetComponent<Collider2D> ().enabled = false;
		GetComponent<DistanceJoint2D> ().enabled = false;
		isMove = false;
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
