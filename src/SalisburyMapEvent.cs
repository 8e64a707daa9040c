/*
 * Sets up the Salisbury map from saved progress: it enables the Swindon gate, and below EventFlow
 * 8 it removes the key box once any stored item is named YellowKey and removes the crystal once
 * the Crystal flag is set.
 */
using UnityEngine;

public class SalisburyMapEvent : MonoBehaviour {

	public GameObject keybox;
	public GameObject crystal;

	public GameObject SwindonGata;

	public GameObject amaimonDoorLock;
	public GameObject amaimonGate;

	public void MapStart()
	{
		SwindonGata.GetComponent<BoxCollider2D>().enabled = true;

		// From EventFlow 8 the door, key box and crystal are gone for good and the gate opens.
		if(PlayerStats.instance.EventFlow >= 8)
		{
			Destroy(amaimonDoorLock);
			Destroy (keybox);
			Destroy (crystal);
			amaimonGate.GetComponent<BoxCollider2D>().enabled = true;
		}

		else
		{
			for(int i=0; i<PlayerStats.instance.itemStorage.Length; i++)
			{
				if(PlayerStats.instance.itemStorage[i].Name == "YellowKey")
				{
					Destroy (keybox);
					break;
				}				
			}
			
			if(PlayerStats.instance.Crystal == true)
			{
				Destroy (crystal);
			}
		}

		GoogleDataManager.instance.LogScreen("Sailsbury");
	}
}
