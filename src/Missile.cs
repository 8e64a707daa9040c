using UnityEngine;

public class Missile : MonoBehaviour {
	public Transform point;
	
	private int damage = 5;
	public bool check_Front = false;

	public bool isWork = true;
	

	// Use this for initialization
	void Start () {
		isWork = true;
	}
		void FixedUpdate()
	{
		if(isWork){
		check_Front = Physics2D.Linecast(
		point.position, this.transform.position
		, 1 << LayerMask.NameToLayer("OnPlatform")
		| 1 << LayerMask.NameToLayer("Default"));
		
		if(check_Front)
		{
				OffMissile();
		}
		
		this.transform.position = point.position;
		
	}
	}
	public void Reset()
	{
			this.GetComponent<Animator>().SetTrigger("Reset");
			this.GetComponent<Collider2D>().enabled = true;
			isWork = true;
	}
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			PlayerManager.instance.TakeMissileDamage(damage + PlayerStats.instance.Level * 2);
		}
		
		OffMissile();
	}
	
	void OffMissile()
	{
					isWork = false;
					this.GetComponent<Animator>().SetTrigger("Hit");
			this.GetComponent<Collider2D>().enabled = false;
	}
}
