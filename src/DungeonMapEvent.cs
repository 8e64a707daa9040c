using UnityEngine;

public class DungeonMapEvent : MonoBehaviour {
	public GameObject dungeonExit;
	public GameObject dungeonGate;
	public GameObject redKeyBox;

	public Transform[] gatePoint;

	public Sprite[] BackGroundImageList;
	public AudioClip[] BackGroundMusic;

	public Transform startPoint;

	void MapStart () {
		GameObject.Find("ScrollImage").GetComponent<SpriteRenderer>().sprite = BackGroundImageList[Random.Range(0, BackGroundImageList.Length)];
		GameObject.Find("BGM").GetComponent<AudioSource>().clip = BackGroundMusic[Random.Range(0, BackGroundMusic.Length)];
		GameObject.Find("BGM").GetComponent<AudioSource>().Play();
		dungeonExit.name = PlayerStats.instance.lastStage;
		GameObject.Find("Player").transform.position = startPoint.position;

		if(4 >= Random.Range(1,10))
		{
			dungeonGate.transform.position = gatePoint[Random.Range(0,gatePoint.Length)].position;
		}
		else
		{
			Destroy(dungeonGate);
			if(PlayerStats.instance.ItemDropOdd >= Random.Range(1,30))
			{
				int point = Random.Range(0,gatePoint.Length);
				Instantiate(redKeyBox, gatePoint[point].transform.position, gatePoint[point].transform.rotation);
			}



		}
	}
}
