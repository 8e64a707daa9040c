using UnityEngine;

public class Mace : MonoBehaviour {
	public MaceCenter center;

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(center.onMonster && coll.gameObject.tag == "Player")
		{
			PlayerManager.instance.TakeDamage(center.atk);
		}
	}
	void OnCollisionStay2D(Collision2D coll)
	{
		if(center.onMonster && coll.gameObject.tag == "Player")
		{
			PlayerManager.instance.TakeDamage(center.atk + (PlayerStats.instance.Level * 2)); // 3단계 피격
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player_Culling")
		{
			center.DoWork();
		}
	}
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player_Culling")
		{
			center.DoNotWork();
		}
	}
}
