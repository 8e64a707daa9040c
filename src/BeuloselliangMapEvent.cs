using UnityEngine;

public class BeuloselliangMapEvent : MonoBehaviour
{
    public GameObject keybox;
    public GameObject crystal;
    public GameObject BeuloselliangGata;
    public GameObject beljebubeuDoorLock;
    public GameObject beljebubeuGate;
   
    public void MapStart()
	{
        BeuloselliangGata.GetComponent<BoxCollider2D>().enabled = true;

        // From EventFlow 13 on, the door is open and the key and crystal are removed.
        if (PlayerStats.instance.EventFlow>=13)
		{
			Destroy(beljebubeuDoorLock);
			Destroy(keybox);
			Destroy(crystal);

            beljebubeuGate.GetComponent<BoxCollider2D>().enabled = true;
        }
		else
        {
            // 이미 획득한 아이템이라면 다시 획득할 수 없도록 삭제 처리
            for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++)
            {
                // A stored YellowKey means the key box must not appear again.
                if(PlayerStats.instance.itemStorage[i].Name=="YellowKey")
                {
                    Destroy(keybox);
                    break;
                }
            }

            // 이미 획득한 아이템이라면 다시 획득할 수 없도록 삭제 처리
            if (PlayerStats.instance.Crystal)
			{
				Destroy(crystal);
			}
        }

        GoogleDataManager.instance.LogScreen("Beuloselliang");
    }
}
