using UnityEngine;

public class MonsterSetup : MonoBehaviour {
	public GameObject[] monsterList_Normal;
	public GameObject[] monsterList_Top;
	public GameObject[] monsterList_Fly;
		public Transform monsterPoint;
		public Transform monsterPoint_Top;
			public Transform monsterPoint_Fly;
	// Use this for initialization
	void Start () 
		{
			int ranNormal = Random.Range(0, monsterList_Normal.Length);
			Transform [] point = monsterPoint.GetComponentsInChildren<Transform>();
			foreach(Transform tra in point)
			{
				if(tra.position != Vector3.zero)
				{
				Instantiate(monsterList_Normal[ranNormal], tra.position, tra.rotation);
				}
			}
			Transform [] point_Top = monsterPoint_Top.GetComponentsInChildren<Transform>();
			int ranTop;

			foreach(Transform tra in point_Top)
			{
				if(tra.position!= Vector3.zero && 5>Random.Range(1,10))
				{
					ranTop = Random.Range(0, monsterList_Top.Length);
					Instantiate(monsterList_Top[ranTop], tra.position, tra.rotation);
				}
			}
			
			Transform [] point_fly = monsterPoint_Fly.GetComponentsInChildren<Transform>();
			int ranFly;
			
			foreach(Transform tra in point_fly)
			{
				if(tra.position!= Vector3.zero && 5>Random.Range(1,10))
				{
					ranFly = 0;
					Instantiate(monsterList_Fly[ranFly], tra.position, tra.rotation);
				}
			}
		}
	
	// Update is called once per frame
	void Update () {
		
	}
}
