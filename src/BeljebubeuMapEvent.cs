/*
 * On map start, checks story progress: from EventFlow 15 on, the boss event object is removed,
 * both gates are shown, the village flag is set and an achievement is unlocked. Otherwise the
 * gates are hidden and LoadingCheck waits until loading is finished to start the boss event.
 */
using UnityEngine;
using System.Collections;

public class BeljebubeuMapEvent : MonoBehaviour
{
	public GameObject gate_Beuloselliang;
	public GameObject gate_Cornwall;
	
	public void MapStart()
	{
		if(PlayerStats.instance.EventFlow>=15)
		{
			Destroy(GameObject.Find("BossEvent"));
			gate_Beuloselliang.SetActive(true);
			gate_Cornwall.SetActive(true);
            PlayerStats.instance.isVillage = true;
            GoogleDataManager.instance.AchievementUnlock("Belijebubeu");
        }
        else
        {
            gate_Beuloselliang.SetActive(false);
            gate_Cornwall.SetActive(false);
            StartCoroutine("LoadingCheck");
        }
    }

    IEnumerator LoadingCheck()
    {
        if(UIManager.instance.loadingImg.active)
        {
            yield return new WaitForSeconds(1);
            // Waits a second and then starts a fresh copy of itself, so the check repeats until
            // the loading image is inactive.
            StartCoroutine("LoadingCheck");
        }
        else
        {
            GameObject.Find("BossEvent").GetComponent<BossEvent_Beljebubeu>().EventStart();
            yield return null;
        }
    }
}
