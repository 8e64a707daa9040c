/*
 * Stages the Amaimon boss fight: EventStart hides the controller UI and main camera for the intro,
 * SetupGauge fills the boss health bar, CameraBack restores play and the battle music, and
 * WinEvent hands out the reward and reloads the map after ten seconds. It keeps the ui and
 * playerCamera references from EventStart because GameObject.Find cannot find them once
 * deactivated, so CameraBack needs EventStart to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossEvent_Amaimon : MonoBehaviour {

	public GameObject bossEvent;


	public Animator anim;

	private AudioSource audio;
	public AudioSource audioBeep;

	public GameObject ui;
	public GameObject playerCamera;

	public AudioClip sound_Cry1;
	public AudioClip sound_Cry2;
	public AudioClip sound_Cry3;
	public AudioClip sound_AmaimonComing;

	public AudioClip battleBGM;

	public ParticleSystem amaimonComingParticle;

	public Amaimon boss;

	//보스 체력
	public GameObject hp;
	public Slider hpGauge;
	public AudioClip hpUp;


	public GameObject bossMagic;
	public Transform MagicPoint;
	
	public bool isDungeon;


	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		audio = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//Event Script
	
	public void EventStart(){
		GameObject.Find ("BGM").GetComponent<AudioSource> ().Stop ();
		ui = GameObject.Find ("Controller");
		ui.SetActive(false);
		PlayerStats.instance.isVillage = false;
		playerCamera = GameObject.Find ("Main Camera");
		playerCamera.SetActive (false);
		anim.enabled = true;
	}
	
	public void BeepSound(){
		audioBeep.Play ();
	}
	
	public void SoundCry1(){
		audio.clip = sound_Cry1;
		audio.Play ();
	}
	
	public void SoundCry2(){
		audio.clip = sound_AmaimonComing;
		audio.Play ();
	}
	
	public void SoundCry3(){
		audio.clip = sound_Cry3;
		audio.Play ();
	}
	
	public void StartParticle(){
		amaimonComingParticle.Play ();
	}
	
	public void StopParticle(){
		amaimonComingParticle.Stop ();
	}
	
	/// <summary>
	/// The slider starts at 0 with maxValue set to the boss hp, and SetupBossHP raises it step by
	/// step while the animator stays in playback mode.
	/// </summary>
	public void SetupGauge(){
		anim.StartPlayback ();

		//내 캔버스에 보스 체력 이미지 불러서 Actvie
		hp = UIManager.instance.obj_BossHealthGauge;
		hp.SetActive (true);

		hpGauge = hp.GetComponent <Slider> ();
		Debug.Log ("Boss HP : " + boss.hp);
		hpGauge.maxValue = boss.hp;
		hpGauge.value = 0;
		audio.clip = hpUp;
		audio.Play ();
		SetupBossHP ();
	}
	
	public void SetupBossHP(){
	
		// Steps are 100 in a dungeon and 10 elsewhere; for boss hp 250 a dungeon fill goes 100,
		// 200, 300 and clamps to 250, ending playback.
		if (isDungeon) {
			hpGauge.value += 100.0f;
		} else {
			hpGauge.value += 10.0f;
		}
		
		if (hpGauge.value >= hpGauge.maxValue) {
			anim.StopPlayback();
			hpGauge.value = hpGauge.maxValue;
		} else {
			Invoke ("SetupBossHP", 0.001f);
		}
	}
	
	public void CameraBack(){
		GameObject.Find ("Boss_Camera").SetActive(false);
		//원래 카메라 켜기
		playerCamera.SetActive(true);
		//보스 재할당
		boss.SetupBoss ();
		//UI 불러오기
		ui.SetActive(true);
		UIManager.instance.UISetup ();
		
		//BGM 불러오기
		GameObject.Find ("BGM").GetComponent<AudioSource> ().clip = battleBGM;
		GameObject.Find ("BGM").GetComponent<AudioSource> ().Play ();
	}
	
	public void BossMagic(){
		bossMagic.transform.position = MagicPoint.position;
		bossMagic.GetComponent<MagicAmaimon> ().Shot ();
	}
	
	public void PageSelect(){
		// Random.Range with integers excludes the upper bound, so the animator gets a page from 1
		// to 10.
		int page = Random.Range (1, 11); //1~10
		Debug.Log ("Page : " + page);
		anim.SetInteger ("Event", page);
	}
	
	public void WinEvent(){
		PlayerManager.instance.WinEvent ();
		
		//보스 마법 해금 확인(보스 사냥에 대한 보상)
		if (!isDungeon) {
			PlayerStats.instance.EventFlow = 10;
			PlayerStats.instance.magic_have [1] = true;
			PlayerStats.instance.Crystal = false;
			PlayerStats.instance.Magic_Select = 1;
			PlayerStats.instance.Magic = 3;
			PlayerStats.instance.MagicMax = 3;
		}
		
		Invoke ("MapReset", 10.0f);
	}
	
	public void MapReset(){
		//보스 끝났으니 BGM 다시 틀기 위한 시도
		GameObject.Find ("BGM").GetComponent<AudioSource> ().clip = GameObject.Find ("MapManager").GetComponent<MapManager>().stageBGM;
		GameObject.Find ("BGM").GetComponent<AudioSource> ().Play ();
		
		//마법 대기목록 중 UI 의한 조작부 재설정 (마법 1: '슬로우'가 해금됐으므로)
		UIManager.instance.But_Setup_Magic ();
		
		// Dungeons report Done to the map event object; other maps restart it through MapStart.
		if (isDungeon) {
			GameObject.Find ("MapEvent").SendMessage ("Done",SendMessageOptions.DontRequireReceiver);
		} else {
			GameObject.Find ("MapEvent").SendMessage ("MapStart",SendMessageOptions.DontRequireReceiver);
		}
	}
}
