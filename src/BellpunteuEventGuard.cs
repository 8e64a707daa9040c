/*
 * Starts the guard's dialog once when the player enters the trigger, by passing its keys to
 * PlayerManager and pressing Use; leaving clears them and rearms it.
 */
using UnityEngine;

public class BellpunteuEventGuard : MonoBehaviour {

	public string[] dialogKey;

	bool isTalking = true;

	void Start()
	{

	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(isTalking)
		{
			if(coll.gameObject.tag == "Player")
			{
				isTalking = false;

				PlayerManager.instance.dialogKey = dialogKey;
				PlayerManager.instance.ButPress_Use();
			}
		}
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			PlayerManager.instance.dialogKey = null;

			isTalking = true;
		}
	}
}
