using UnityEngine;

public class BellpunteuEvent : MonoBehaviour
{
    public GameObject gateLock;
    public GameObject gateDyurak;

    public void MapStart()
    {
        // GUI가 없어서 생기는 오류 방지
        UIManager.instance.UISetup();
        Debug.Log("벨푼트 마을 이벤트 시작 - 에널라이즈 작동");

        Debug.Log("벨푼트 마을 이벤트 시작 - 에널라이즈 데이터 전달 완료");

        // Before EventFlow 2 the opening event runs and the training weapon is given.
        if (PlayerStats.instance.EventFlow>=2)
        {
            Destroy(GameObject.Find("EventObject"));
        }
        else
        {
            ItemManager.instance.SetItem("Weapon", "Training");
            GoogleDataManager.instance.AchievementUnlock("Bellpunteu");

            EventPackManager.instance.EventSetup();
        }

        GameObject.Find("Valonia").GetComponent<BoxCollider2D>().enabled = true;
        GoogleDataManager.instance.LogScreen("Bellpunteu");

        GateOpenChecker();
    }

    public void GateOpenChecker()
    {
        try
        {
            // The gate check is skipped only when both etc slots are null.
            if (PlayerStats.instance.etc[0] == null && PlayerStats.instance.etc[1] == null)
            {
                return;
            }

            // The date part (MM/dd/yyyy) of the current time, written in the invariant culture, is
            // compared with that of GateTime.
            string[] time = System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture).Split(' ');
            string[] checkTime = PlayerPrefs.GetString("GateTime").Split(' ');

            if(checkTime==null)
            {
                return;
            }

            Debug.Log("현재 날짜 : " + time[0]);
            Debug.Log("저장된 날짜 : " + checkTime[0]);

            // The gate opens only when that date matches the one saved in GateTime.
            if (time[0] == checkTime[0])
            {
                Destroy(gateLock);
                gateDyurak.GetComponent<BoxCollider2D>().enabled = true;
            }

        }
        catch (System.Exception)
        {

        }
    }
}
