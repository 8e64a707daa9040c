/*
 * Acid missile that plays its hit animation on any collision, sticks where it lands on a platform
 * by turning kinematic, and passes damage plus the player's level to the player on contact.
 * WaitForReset puts it into an idle state with both colliders off, and Reset makes it live again
 * with only the circle collider on. The box collider is switched on only after the missile hits
 * the player.
 */
using UnityEngine;

public class AcidMissile : MonoBehaviour
{
    public Transform point;
    public int damage = 10;
    public bool isWork=true;

    bool move;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        GetComponent<Animator>().SetTrigger("Hit");

        if(coll.gameObject.tag=="OnPlatform")
        {
                GetComponent<Rigidbody2D>().isKinematic=true;
                GetComponent<CircleCollider2D>().enabled=false;
        }
        if (coll.gameObject.tag == "Player")
        {
            GetComponent<Animator>().SetTrigger("Hit");
            // The amount grows with the player's level, so with damage 10 and level 3 this passes
            // 13.
            PlayerManager.instance.TakeMissileDamage(damage+PlayerStats.instance.Level);
            GetComponent<BoxCollider2D>().enabled=true;
        }
    }

    void  OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // This runs on every physics step the player overlaps a trigger collider of this
            // object, so the amount is passed again each step, not once.
            PlayerManager.instance.TakeMissileDamage(damage+PlayerStats.instance.Level);
        }
        
        if(coll.gameObject.tag=="OnPlatform")
        {
            GetComponent<Rigidbody2D>().isKinematic=true;
        }
    }

	public	void	WaitForReset()
	{
		isWork=false;
		GetComponent<Rigidbody2D>().isKinematic=true;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled=false;
	}

	public	void	Reset()
	{
        isWork = true;
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<BoxCollider2D>().enabled=false;
		GetComponent<Animator>().SetTrigger("Reset");
	}

}
