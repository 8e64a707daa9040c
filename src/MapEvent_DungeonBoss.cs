using UnityEngine;
using System.Collections;

public class MapEvent_DungeonBoss : MonoBehaviour {
	public GameObject gate;
	public GameObject box;

	public bool isDone = false;
	
	public void MapStart()
	{
		GameObject.Find("Player").transform.position = GameObject.Find("StartPoint").transform.position;
		gate.SetActive(false);
		box.SetActive(false);
		StartCoroutine("LoadingCheck");
	}

	public void Done()
	{
		isDone = true;
		Destroy(GameObject.Find("BossEvent"));
		
		gate.SetActive(true);
		box.SetActive(true);

		gate.name = PlayerStats.instance.lastStage;
	}


	IEnumerator LoadingCheck()
	{
		if(UIManager.instance.loadingImg.active)
		{
			yield return new WaitForSeconds(1f);
			StartCoroutine("LoadingCheck");
		}
		else
		{
			GameObject.Find("BossEvent").SendMessage("EventStart", SendMessageOptions.DontRequireReceiver);
			yield return null; // 종료
		}
	}
}
