using UnityEngine;

public class DungeonEnterManager : MonoBehaviour {
	public GameObject point;
	public Transform blueKeyBox = null;
	public Transform gate_Green = null;
	public Transform gate_Red = null;

	// Use this for initialization
	void Start () {
		
		Transform[] pointList = point.GetComponentsInChildren<Transform>();
		
		int randomKeyBox = Random.Range(1,pointList.Length);
		int randomGateGreen;
		
		while(true)
		{
			randomGateGreen = Random.Range(1,pointList.Length);
			if(randomKeyBox != randomGateGreen)
			{
				break;
			}
		}
		int randomGateRed;
		while(true)
		{
			randomGateRed = Random.Range(1,pointList.Length);
			if(randomGateRed != randomKeyBox && randomGateRed != randomGateGreen)
			{
				break;
			}
		}
		blueKeyBox.transform.position = pointList[randomKeyBox].position;
		gate_Green.transform.position = pointList[randomGateGreen].position;
		gate_Red.transform.position = pointList[randomGateRed].position;



	}
}
