using UnityEngine;

public class DyurakMapEvent : MonoBehaviour {
	public GameObject keybox;
	public GameObject crystal;
	public GameObject bellpunteuGata;
	public GameObject leviathanDoorLock;
	public GameObject leviathanGate;

	public GameObject TipMsg;

	public void MapStart () {
		bellpunteuGata.GetComponent<BoxCollider2D>().enabled = true;
		if(PlayerStats.instance.EventFlow >= 3)
		{
			Destroy(TipMsg);
		}
		if(PlayerStats.instance.EventFlow >= 4)
		{
			Destroy(leviathanDoorLock);
			Destroy(keybox);
			Destroy(crystal);
			leviathanGate.GetComponent<BoxCollider2D>().enabled = true;
		}
		else
		{
			for(int i = 0; PlayerStats.instance.itemStorage.Length > i; i ++)
			{
				if(PlayerStats.instance.itemStorage[i].Name == "YellowKey")
				{
					Destroy(keybox);
					break;
				}
			}
			if(PlayerStats.instance.Crystal)
			{
				Destroy(crystal);
			}
		}
		GoogleDataManager.instance.LogScreen("Dyurak");
	}
}
