/*
 * Projectile arrow that flies under a constant relative force with slight gravity and damages the
 * player on a collision while it is live. After a hit, or after maxTime seconds in flight, it
 * falls under full gravity. A second later it is hidden and reUse is set, and Ready arms it again.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	Rigidbody2D rig;
	ConstantForce2D con;	
	public Vector2 arrowPower;
	public ParticleSystem ps;
	public Sprite arrowImg;
	public float timer;
    public bool reUse;
    public int damage=15;
    public bool isWork = true;
    public float maxTime=8;
	
	void Start ()
	{
		rig=GetComponent<Rigidbody2D>();
		con=GetComponent<ConstantForce2D>();
		Ready();
    }

	public	void Ready()
	{
		rig.isKinematic=false;	
		reUse=false;
		timer=0;
		// Low gravity gives a slight drop in flight; HitEvent raises it to 1.
		rig.gravityScale=0.02f;
		con.relativeForce=arrowPower;
		ps.Play();
		GetComponent<Collider2D>().enabled=true;
        GetComponent<SpriteRenderer>().sprite = arrowImg;
        isWork = true;
    }

    void  Update()
    {
        if(isWork)
        {
                // 통과하는것을 대비해서 maxTime 후에 자동으로 없어진다.
                timer += Time.deltaTime;

                if (timer >= maxTime)
                {
                HitEvent();
                    timer = 0;
                }
        }
	}

	void OnCollisionEnter2D	(Collision2D coll)
	{
        if (isWork)
        {
            if (coll.gameObject.tag == "Player")
            {
                // With level 4 this is 15 + 4 * 3 = 27.
                PlayerManager.instance.TakeDamage(damage + PlayerStats.instance.Level * 3);
            }
        }

        // HitEvent runs on every collision, even when the arrow is no longer live, so each extra
        // contact schedules another RemoveArrow.
        HitEvent();
    }

    private void HitEvent()
    {
        isWork = false;
        rig.gravityScale = 1f;
        con.relativeForce = Vector2.zero;
        ps.Stop();
        Invoke("RemoveArrow", 1.0f);
    }

    private void RemoveArrow()
    {
        // If Ready re-armed the arrow during the one-second delay, the pending call leaves it
        // alone.
        if(!isWork)
        {
            rig.gravityScale=0;
            rig.isKinematic=true;
            GetComponent<Collider2D>().enabled=false;
            GetComponent<SpriteRenderer>().sprite=null;
            reUse=true;
        }
    }
}
