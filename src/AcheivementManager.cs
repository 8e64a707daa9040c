/*
 * Reports full progress on its single listed achievement through Unity's Social API, ignoring the
 * result.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AcheivementManager : MonoBehaviour {

	private string[] acheivement = {"YOUR_ACHIEVEMENT_ID"}; 

	
	private void UnLockAcheivement()
	{
		Social.ReportProgress (acheivement [0], 100f, (bool success) => {
		});
	}
}
