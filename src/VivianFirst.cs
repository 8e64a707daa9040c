/*
 * A one-time meeting event. On the first player entry it starts the dialog, grants 3 diamonds,
 * plays this object's audio, fades the mixer to shot1, sets EventFlow to 2 and removes the guard
 * NPC. On exit it disables its collider, fades to shot2, saves and destroys itself 10 seconds
 * later.
 */
using UnityEngine;
using UnityEngine.Audio;

public class VivianFirst : MonoBehaviour {
	
	public string[] dialogKey;

	public AudioSource bga1;
	public AudioSource bga2;
	
	public AudioMixerSnapshot shot1;
	public AudioMixerSnapshot shot2;
	
	private BoxCollider2D collider;

	public float shotSpeed = 5.0f;

	public GameObject eventMsg_meetVivian;
	
	/// <summary>
	/// Cleared on the first entry, so the dialog, reward and audio run once per object.
	/// </summary>
	bool isTalking = true;
	
	// Use this for initialization
	void Start () 
	{
		bga1 = GameObject.Find("BGM").GetComponent<AudioSource>();
		bga2 = GetComponent<AudioSource>();
		
		collider = GetComponent<BoxCollider2D>();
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
				PlayerStats.instance.Diamond += 3;

				bga2.Play ();
				shot1.TransitionTo (shotSpeed);
				
				PlayerStats.instance.EventFlow = 2;

				Destroy(GameObject.Find("Event_NPC_Guard"));
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			// Disabling the collider stops any further trigger calls during the 10-second destroy
			// delay.
			collider.enabled = false;
			
			PlayerManager.instance.dialogKey = null;
			
			shot2.TransitionTo (shotSpeed);
			// Saving here stores the diamonds and EventFlow that were set on entry.
			SaveManager.instance.Save();

			if(eventMsg_meetVivian != null)
			{
				Destroy(eventMsg_meetVivian);
			}

			Destroy (gameObject,10);
		}
	}
}
