using UnityEngine;
using System.Collections;

public class LeviathanMapEvent : MonoBehaviour {
	public GameObject gate_Dyurak;
	public GameObject gate_Swindon;
	public void MapStart () {
		if(PlayerStats.instance.EventFlow >= 5)
		{
			Destroy(GameObject.Find("BossEvent"));
			gate_Dyurak.SetActive(true);
			gate_Swindon.SetActive(true);
			PlayerStats.instance.isVillage = true;
			GoogleDataManager.instance.AchievementUnlock("Leviathan");
		}
		else
		{
			gate_Dyurak.SetActive(false);
			gate_Swindon.SetActive(false);
			StartCoroutine("LoadingCheck");
		}
		GoogleDataManager.instance.LogScreen("Leviathan");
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
			GameObject.Find("BossEvent").GetComponent<BossEvent_Leviathan>().EventStart();
			yield return null; // 종료
		}
	}
}
