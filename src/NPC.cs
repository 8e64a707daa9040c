/*
 * A walking NPC that paces between turn points and stops to offer dialog while the player stands
 * in its trigger, handing its dialog keys and ad flag to PlayerManager and switching the UI
 * buttons.
 */
using UnityEngine;

public class NPC : MonoBehaviour {

	public bool dontMove;

	public string[] dialogKey;

	private bool isTalking;

	public bool showAD;

	private Vector3 vec;

	public float speed = 2.0f;


	Animator anim;

	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator>();
	}
	
	private bool movingRight = true;
	private bool facingRight = true;
	
	void FixedUpdate()
	{	
		if(isTalking == false && dontMove == false)
		{
			if(movingRight)
			{
				// Dividing by speed makes a larger speed slower: speed 2 moves 0.5 units per
				// second. Movement halts while talking or when dontMove is set.
				transform.position += Vector3.right / speed * Time.deltaTime;
			}
			
			else
			{
				transform.position += Vector3.left / speed * Time.deltaTime;
			}
		}
	}	
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		// Touching a TurnPoint reverses direction and mirrors the sprite by negating the x scale.
		if(coll.gameObject.tag == "TurnPoint")
		{
			movingRight = !movingRight;
			Flip();
		}
		
		if(coll.gameObject.tag == "Player")
		{
			// Entering hands this NPC's keys and ad flag to PlayerManager and shows the NPC
			// buttons; the exit handler clears both and restores the attack buttons.
			PlayerManager.instance.dialogKey = dialogKey;
			PlayerManager.instance.showAD = showAD;

			TalkingStart();
			UIManager.instance.But_Setup_NPC();
		}
	}
	
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			PlayerManager.instance.dialogKey = null;
			PlayerManager.instance.showAD = false;

			TalkingFinshed();
			UIManager.instance.But_Setup_Attack();
		}
	}
	
	void TalkingStart()
	{
		isTalking = true;
		
		anim.StartPlayback();
	}
	
	void TalkingFinshed()
	{
		isTalking = false;
		
		anim.StopPlayback();
	}
	
	void Flip()
	{
		facingRight = !facingRight;
		vec = transform.localScale;
		vec.x *= -1;
		transform.localScale = vec;
	}
}
