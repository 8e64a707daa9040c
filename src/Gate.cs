using UnityEngine;

public class Gate : MonoBehaviour {
	public bool isLock = false;
	
	public Collider2D targetGate = null;
	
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
	
	public void OpenGate()
	{
		GetComponent<BoxCollider2D>().enabled = false;
		SoundManager.instance.ButSound("GateOpen");
		GetComponent<Animator>().enabled = true;
		targetGate.enabled = true;
		Destroy(this.gameObject, 5f);
	}
}
