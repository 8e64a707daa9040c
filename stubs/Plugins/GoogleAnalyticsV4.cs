// Stands in for the Google Analytics v4 plugin's GoogleAnalyticsV4 component: screens, events and
// session ends are printed.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("Analytics: screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }

    public void StopSession()
    {
        Debug.Log("Analytics: session stopped");
    }
}
