/*
 * Sets EventFlow to 3 when the player touches it, then removes itself.
 */
using UnityEngine;

public class RemoveTip : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
		PlayerStats.instance.EventFlow = 3;

			
			Destroy(gameObject);
		}

	}
}
