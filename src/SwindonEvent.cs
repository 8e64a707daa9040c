using UnityEngine;

public class SwindonEvent : MonoBehaviour {

	public GameObject gateLockLeviathan;
	public GameObject gateLeviathan;
	public GameObject gateLockSalisbury;
	public GameObject gateSalisbury;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Called by name through SendMessage("MapStart") after a boss fight, which is why it is
	/// private yet still reached.
	/// </summary>
	private void MapStart(){
		GateOpenChecker ();
		GoogleDataManager.instance.LogScreen ("Swindon");
	}
	
	//리바이어던 나날이 게이트 확인.
	public void GateOpenChecker(){
		
		try {
			// Nothing is checked unless at least one of the first two etc slots is set.
			if (PlayerStats.instance.etc [0] == null && PlayerStats.instance.etc [1] == null) {
				return;
			}
			// Compares the date part (MM/dd/yyyy) of the current time, written in the invariant
			// culture, against that of the stored "GateTime" string.
			string[] time = System.DateTime.Now.ToString (System.Globalization.CultureInfo.InvariantCulture).Split (' ');
			string[] gateTime = PlayerPrefs.GetString ("GateTime").Split (' ');
			if(gateTime == null) {return;}
			Debug.Log ("현재 날짜 : " + time[0]);
			Debug.Log ("저장된 날짜 : " + gateTime[0]);
			//현재 날짜와 저장된 날짜가 같으면
			if (time [0] == gateTime [0]) {
				Destroy (gateLockLeviathan);
				Destroy (gateLockSalisbury);
				
				// The gate colliders are only enabled after their locks are destroyed, so the
				// gates can't be used while locked.
				gateLeviathan.GetComponent<BoxCollider2D> ().enabled = true;
				gateSalisbury.GetComponent<BoxCollider2D> ().enabled = true;
			}
		} catch (System.Exception) {
			
		}
	}
}
