using UnityEngine;
using System.Collections;

public class MapManager : MonoBehaviour {
	public GameObject playerSet;
	private GameObject player;

	public AudioClip stageBGM;
	public GameObject mapEvent;

	public Sprite backImage;
	public Sprite loadImage;
	public string loadMsg;
	public string stageName = "Bellpunteu";
	public bool isVillage = true;

	// Use this for initialization
	void Awake () {
		Debug.Log("Root : MapManager -> Awake()");
		Time.timeScale = 0;		
	}
	void Start()
	{				
		
		Instantiate(playerSet, new Vector3(0,0,0), Quaternion.identity);

		UIManager.instance.ShowLoadingImage(loadImage, loadMsg);

		Time.timeScale = 0;
		player = GameObject.Find("Player");
		Debug.Log("Root : MapManager -> Start()");
		SaveManager.instance.QuickLoad();
		Debug.Log("Root : QuickLoad Finshed");
	}

	public void SceneStart()
	{
		Debug.Log("SceneStart() 호출됨");
		StartCoroutine("WaitForLoad");
		Debug.Log("로딩 완료된 Stats : " + PlayerStats.instance.Stage);
	}
	IEnumerator WaitForLoad()
	{
		if(PlayerStats.instance.isLoad){
			Debug.Log("로딩이 완료되지 않았습니다. 1초 후 재시작 합니다.");
			yield return new WaitForSecondsRealtime(1f);
			StartCoroutine("WaitForLoad");
		}else{

			PlayerStats.instance.LoadData(GoogleDataManager.instance.playerInfo);
			Debug.Log("데이터 입력 완료");
			MapSetup();
			yield return null; // 종료
		}
	}

	void MapSetup () {	
		// 케릭터 배치
		
		try
		{
			if (PlayerStats.instance.Stage != "Dungeon")
			{
				player.transform.position = GameObject.Find(PlayerStats.instance.Stage).GetComponent<Transform>().position;
				
			}	else
			{
				player.transform.position = GameObject.Find("GreenGate").GetComponent<Transform>().position;
			}
		}
		catch(System.Exception)
		{
			Debug.Log("맵 시작시 케릭터 위치 설정 문제, 이전 스테이지 -> 이동된 스테이지의 출구가 있는지 확인");
		}
		Debug.Log("케릭터 배치 완료");
		
		Vector3 targetCamera
		 = new Vector3(player.transform.position.x, player.transform.position.y, -10);
		GameObject.Find("Main Camera").transform.position = targetCamera;
		
		Debug.Log("MapManager 로딩 및 케릭터 배치 완료");
		Time.timeScale = 1;		

		UIManager.instance.ReCallSettingData();

		Debug.Log("MapManager : 지형 배경 및 BGM 출력");
		GameObject.Find("ScrollImage").GetComponent<SpriteRenderer>().sprite = backImage;
		GameObject.Find("BGM").GetComponent<AudioSource>().clip = stageBGM;
		GameObject.Find("BGM").GetComponent<AudioSource>().Play();
		GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
		Debug.Log("MapManager : UISetup 호출");
		UIManager.instance.UISetup();

		Debug.Log("MapManager : 로딩 완료 및 로딩 이미지 제거");
		
		PlayerMapInfoSetup();
		SaveManager.instance.LoadQuestInfo();
		UIManager.instance.HideLoadingImage();
		mapEvent.SendMessage("MapStart");
	}

	public void PlayerMapInfoSetup()
	{
		PlayerStats.instance.lastStage = PlayerPrefs.GetString("LastStage");

		Debug.Log("현제 지형 정보를 입력 합니다.");
		PlayerStats.instance.isVillage = isVillage;
		PlayerStats.instance.Stage = stageName;

		if(stageName != "Dungeon")
		{					
			PlayerStats.instance.lastStage = stageName;
		}


		Debug.Log("현제 지형 정보 입력 완료");
		Debug.Log("입력된 지형 정보 : " + PlayerStats.instance.Stage);

		if(isVillage)
		{
			PlayerStats.instance.LastVillage = stageName;
		}
	}	
}
