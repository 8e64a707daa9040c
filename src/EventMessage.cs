using UnityEngine;

/// <summary>
/// One-shot message zone that shows the localized message for key and then removes itself.
/// </summary>
public class EventMessage : MonoBehaviour {

	public string key;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			UIManager.instance.ShowMsg(key);
			// Destroying the object makes sure the message is shown only once per scene load.
			Destroy(gameObject);
		}
	}
}
