/*
 * Runs a timed offer whose end time is stored through SaveManager under "EventStart". Start reads
 * that time and shows or hides the event button set. While eventOn, Update recomputes the
 * remaining time each frame, shows it as a countdown and hides the button once the seconds part
 * goes negative. EventSetup opens a twelve-hour window and BoughtEventItem closes it by saving the
 * current time. ShowEvent and HideEvent keep the button and eventOn in step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class EventPackManager : MonoBehaviour {
	public static EventPackManager instance = null;
	public GameObject eventButSet;
	public Text eventTimer;
	public GameObject eventPackWindow;
	private float show_clock = 11;
	private float show_Minute = 59;
	private float show_sec = 59;

	private DateTime eventStart;
	private TimeSpan eventTime;
	public bool eventOn;
	int result;

	void Awake () {
		Debug.Log("Root : UIManager GameObject Find");
		if ( instance == null ) {
			instance = this;
		} else if ( instance != this ) {
			Debug.Log("Root! You try to make same instans! Check it Here");
			Destroy(gameObject);
			DontDestroyOnLoad(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		CheckEventStart();
	}
	
	// Update is called once per frame
	void Update () {
		if( eventOn) {
			// Remaining time is end minus now, so it turns negative once the end has passed.
			eventTime = (eventStart - DateTime.Now);
			if( eventTime.Seconds < 0 ) {
				HideEvent();			
			}
			if( eventTimer) {
				if( eventTime.Hours < 1 ) {
					eventTimer.color = Color.red;
				}
				// Fields are not zero-padded, so 2 h 5 min 3 s shows as "2:5:3".
				eventTimer.text = string.Empty + eventTime.Hours + ":" + eventTime.Minutes + ":" + eventTime.Seconds;
			}
		}
	}

	IEnumerator checkTimeDone() {
		if( eventOn ) {
			result = DateTime.Compare(eventStart, DateTime.Now);
			if( result < 0) {
				HideEvent();
				yield return null;		
			}
		} else {
			yield return new WaitForSeconds(1);
			StartCoroutine("checkTimeDone");
		}
	}

	public void EventSetup() {
		eventStart = DateTime.Now.AddHours(12);
		// Rebuilds the time from its parts, which drops the sub-second fraction before saving.
		eventStart = new DateTime(eventStart.Year, eventStart.Month, eventStart.Day, eventStart.Hour, eventStart.Minute, eventStart.Second);
		Debug.Log("TEST! : " + eventStart.Hour);
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! Start Time : " + eventStart); 

		SaveManager.instance.SaveDataTime("EventStart", eventStart);

		CheckEventStart();
	}

	public void CheckEventStart() {
		eventStart = SaveManager.instance.LoadDataTime("EventStart");
		// Compare is positive only while the end lies in the future, so an end equal to now
		// already hides the event.
		result = DateTime.Compare(eventStart, DateTime.Now);
		if ( result > 0 ) {
			ShowEvent();	
		} else {
			HideEvent();
		}
	}
	public void BoughtEventItem() {
		SaveManager.instance.SaveDataTime("EventStart", DateTime.Now);
		HideEvent();
	}

	public void ShowEvent() {
		eventButSet.SetActive(true);
		eventOn = true;
	}

	public void HideEvent() {
		eventButSet.SetActive(false);
		eventOn = false;
	}

	public void OnClick_EventPack() {
		SoundManager.instance.ButSound("Click");

		UIManager.instance.OffController();

		eventPackWindow.SetActive( true );
	}
	public void OnClick_EventPackClose() {
		SoundManager.instance.ButSound("Click");

		eventPackWindow.SetActive( false );

		UIManager.instance.OnController();
	}

	public void BuyEventItem() {
		GoogleIAB.purchaseProduct("root.loniasaga.startpack", "EventPack");
	}

}
