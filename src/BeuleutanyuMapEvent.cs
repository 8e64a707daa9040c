using UnityEngine;

public class BeuleutanyuMapEvent : MonoBehaviour
{
	public GameObject gateLockAmaimon;
	public GameObject gateAmaimon;
    public GameObject gateLockBeuloselliang;
    public GameObject gateBeuloselliang;
    
	// Use this for initialization
	void Start ()
	{
	}

    /// <summary>
    /// Opens the timed gates and logs the screen.
    /// </summary>
    void MapStart()
    {
        GateOpenChecker();

        GoogleDataManager.instance.LogScreen("Beuleutanyu");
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

            // Both gates open together when the dates match.
            if (time[0] == checkTime[0])
            {
                Destroy(gateLockAmaimon);
                Destroy(gateLockBeuloselliang);
                gateAmaimon.GetComponent<BoxCollider2D>().enabled = true;
                gateBeuloselliang.GetComponent<BoxCollider2D>().enabled = true;
            }

        }
        catch (System.Exception)
        {

        }
    }
}
