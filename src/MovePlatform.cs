using UnityEngine;

public class MovePlatform : MonoBehaviour {
	public Transform target;
	public float moveSpeed = 1.0f;
	private bool onPlatform = true;

	// Use this for initialization
	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("position", target.position, "time", moveSpeed,
		                                        "easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.pingPong));
	}

	void DoWork()
	{
		onPlatform = true;
	}

	void DoNotWork()
	{
		onPlatform = false;
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player_Culling")
		{
			DoWork();
		}
		
	}
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player_Culling")
		{
			DoNotWork();
		}
	}
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			coll.gameObject.transform.parent = this.gameObject.transform;
		}
	}
	void OnCollisionStay2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			coll.gameObject.transform.parent = this.gameObject.transform;
		}
	}
	void OnCollisionExit2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			coll.gameObject.transform.parent = GameObject.Find("PlayerSet(Clone)").transform;
		}
	}
}
