using UnityEngine;

public class LeviathanLock : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			PlayerManager.instance.gateTag = this.gameObject.tag;
			PlayerManager.instance.gate = this.gameObject;
			UIManager.instance.But_Setup_Gate();
		}
	}
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			PlayerManager.instance.gateTag = null;
			PlayerManager.instance.gate = null;
			UIManager.instance.But_Setup_Attack();
		}
	}

}
