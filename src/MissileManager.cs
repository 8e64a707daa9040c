using UnityEngine;

public class MissileManager : MonoBehaviour {
	public static MissileManager instance = null;
	
	public GameObject missile;
	public GameObject missileObj;

	public GameObject acidMissile;
	public GameObject acidMissileObj;
	public GameObject acidMissileObj_2;

	public GameObject arrow;
	public GameObject arrowObj;

	// Use this for initialization
	void Awake()
	{
		if (instance == null) // 인스턴스 변수가 비어있다면 여기에 생성합니다.
			instance = this;
		else if (instance != this) { // 인스턴스 변수가 비어있지 않고 자기 자신이 아니라면
			Debug.Log ("Root! You try to make same instans! Check it Here");
			Destroy(gameObject); // 자기 자신을 파괴합니다. (만들지 않음)
			DontDestroyOnLoad(gameObject); // 객체를 파괴하지 않습니다.
		}
	}	
	void Start () {	

	}
	
	public void MakeMissile(Transform tra)
	{
		Missile[] missileArray = GetComponentsInChildren<Missile>();

		for(int i = 0; i < missileArray.Length; i++)
		{
			if(!missileArray[i].isWork)
			{
				missileArray[i].gameObject.transform.position = tra.position;
				missileArray[i].gameObject.transform.rotation = tra.rotation;
				missileArray[i].gameObject.GetComponent<Missile>().Reset();
				return;
			}
		}
		
		missileObj = Instantiate(missile, tra.position, tra.rotation ) as GameObject;
		missileObj.transform.parent = this.transform;
		
		return;
		
	}

	public void MakeAcidMissile(Transform tra)
	{
		AcidMissile[] missileArray = GetComponentsInChildren<AcidMissile>();
		 
		for(int i = 0; i < missileArray.Length; i++)
		{
			if(!missileArray[i].isWork)
			{
				missileArray[i].gameObject.transform.position = tra.position;
				missileArray[i].gameObject.transform.rotation = tra.rotation;
				missileArray[i].gameObject.GetComponent<AcidMissile>().Reset();
				return;
			}
		}
		acidMissileObj = Instantiate(acidMissile, tra.position, tra.rotation ) as GameObject;
		acidMissileObj.transform.parent = this.transform;
		return;
	}
	public Rigidbody2D MakeAcidMissileToSnail(Transform tra)
	{
		AcidMissile[] missileArray = GetComponentsInChildren<AcidMissile>();
		
		for(int i = 0; i < missileArray.Length; i++)
		{
			if(!missileArray[i].isWork)
			{
				missileArray[i].gameObject.transform.position = tra.position;
				missileArray[i].gameObject.transform.rotation = tra.rotation;
				missileArray[i].gameObject.GetComponent<AcidMissile>().Reset();
				return missileArray[i].gameObject.GetComponent<Rigidbody2D>();
			}
		}
		acidMissileObj_2 = Instantiate(acidMissile, tra.position, tra.rotation ) as GameObject;
		acidMissileObj_2.transform.parent = this.transform;
		return acidMissileObj_2.GetComponent<Rigidbody2D>();
	}
	
	public void MakeArrow(Transform tra, float x)
	{
		Arrow[] arrowArray = GetComponentsInChildren<Arrow>();

		for(int i = 0; i < arrowArray.Length; i++)
		{
			if(arrowArray[i].reUse)
			{
				arrowArray[i].gameObject.transform.position = tra.position;
				if(x > 0)
				{
					arrowArray[i].gameObject.transform.rotation = Quaternion.Euler(0,0,0);
				}
				else
				{
					arrowArray[i].gameObject.transform.rotation = Quaternion.Euler(0,0,180);
				}
				arrowArray[i].gameObject.GetComponent<Arrow>().Ready();
				return;
			}
		}

		arrowObj = Instantiate(arrow, tra.position, tra.rotation ) as GameObject;
		arrowObj.gameObject.transform.position = tra.position;
		if(x > 0)
		{
			arrowObj.gameObject.transform.rotation = Quaternion.Euler(0,0,0);
		}
		else
		{
			arrowObj.gameObject.transform.rotation = Quaternion.Euler(0,0,180);
		}
		arrowObj.transform.parent = this.transform;
		return;
	}
}
