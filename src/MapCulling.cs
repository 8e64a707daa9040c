using UnityEngine;

public class MapCulling : MonoBehaviour {
	public GameObject map;
	
	// Use this for initialization
	void Start () {
		MapOff();
	}

	void MapOn()
	{
		map.SetActive(true);
	}

	void MapOff()
	{
		map.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player_Culling")
		{
			MapOn();
		}
	}
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player_Culling")
		{
			MapOff();
		}
	}
}
