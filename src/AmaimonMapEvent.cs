/*
 * On map start, checks story progress: from EventFlow 10 on, the boss event object is removed,
 * both gates are shown, the village flag is set and an achievement is unlocked. Below 10 the gates
 * are hidden and LoadingCheck waits until the loading image is gone before starting the boss
 * event.
 */
using UnityEngine;
using System.Collections;

public class AmaimonMapEvent : MonoBehaviour
{
	public GameObject gate_Salisbury;
	public GameObject gate_Beuleutanyu;

	public void MapStart()
	{
		if(PlayerStats.instance.EventFlow>=10)
		{
			Destroy(GameObject.Find("BossEvent"));
			gate_Salisbury.SetActive(true);
			gate_Beuleutanyu.SetActive(true);

            PlayerStats.instance.isVillage = true;
            GoogleDataManager.instance.AchievementUnlock("Amaimon");
        }
        else
        {
            gate_Salisbury.SetActive(false);
            gate_Beuleutanyu.SetActive(false);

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
            GameObject.Find("BossEvent").GetComponent<BossEvent_Amaimon>().EventStart();
            yield return null;
        }
    }
}
