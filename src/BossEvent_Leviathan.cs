/*
 * Plays a boss intro, health-fill, battle-music and victory sequence for the Leviathan. EventStart
 * stops the "BGM" source and hides the "Controller" UI and "Main Camera", storing both objects;
 * CameraBack later turns them back on, so EventStart must run first. SetupGauge shows the boss
 * health slider and fills it step by step through SetupBossHP. WinEvent updates player stats
 * outside dungeons, and ten seconds later MapReset restores the stage music and messages mapEvent.
 * PageSelect picks the animator's next "Event" page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BossEvent_Leviathan : MonoBehaviour {
	
	public AudioSource beepsound;		// 몬스터 기본 사운드
	public GameObject bossCamera;		// 보스 카메라
	public GameObject hp;				// 보스 체력
	
	public Slider hpGauge;
	public Leviathan boss;
	AudioSource sound;			// 몬스터 기본 사운드
	public AudioClip hpUp;
	public AudioClip[] cry;		// 몬스터 울부짓는 소리 (몬스터 마다 몇가지를 가질수 있으니까...)

	public GameObject magic;
	public Transform magicPoint;
	public AudioClip battleBGM;

	GameObject playerCamera;	// 플레이어 카메라
	GameObject ui;				// 컨트롤러 UI
	public Animator anim;
	/// <summary>
	/// Last page chosen by PageSelect; starts at 0, which Random.Range never returns, so the first
	/// pick is always accepted.
	/// </summary>
	int pageNumber;
	public GameObject mapEvent;
	public GameObject bossObject;
	public byte idleCheck = 0;
	public bool facingRight = true;
	public bool isDungeon = false;

	void Start () {
		anim = GetComponent<Animator>();
		// sound is this object's own AudioSource, separate from beepsound.
		sound = GetComponent<AudioSource>();
	}

	public void EventStart () {
		anim.enabled = true;
		GameObject.Find ("BGM").GetComponent<AudioSource> ().Stop ();
		ui = GameObject.Find ("Controller");
		ui.SetActive (false);				// 컨트롤러 UI 비활성화
		PlayerStats.instance.isVillage = false;
		playerCamera = GameObject.Find ("Main Camera");
		playerCamera.SetActive (false);
		anim.enabled = true;
	}
	
	public void BeepSound() {
		beepsound.Play();
	}
	
	public void SoundCry() {
		sound.clip = cry[0];
		sound.Play ();
	}
	
	public void SetupGauge () {
		// Holds the animator in playback mode until SetupBossHP sees the gauge full.
		anim.StartPlayback();
		hp = UIManager.instance.obj_BossHealthGauge;		// 보스 체력 활성화
		hp.SetActive (true);
		hpGauge = hp.GetComponent<Slider>();
		hpGauge.maxValue = boss.hp;
		hpGauge.value = 0;

		sound.clip = hpUp;
		sound.Play ();
		SetupBossHP ();
	}

	/// <summary>
	/// Calls itself through Invoke until the gauge reaches boss.hp. For example, with a maxValue of
	/// 250 outside a dungeon, each call adds 10, so the gauge fills on the 25th call. The final
	/// value is then pinned to maxValue.
	/// </summary>
	public void SetupBossHP() {
		if(!isDungeon) hpGauge.value += 10f;
		else hpGauge.value += 100f;
		if (hpGauge.value >= hpGauge.maxValue){
			anim.StopPlayback();
			hpGauge.value = hpGauge.maxValue;
		}
		else Invoke("SetupBossHP", 0.001f);
	}
	
	/// <summary>
	/// Needs playerCamera and ui, which only EventStart assigns.
	/// </summary>
	public void CameraBack () {
		bossCamera.SetActive (false);		// 보스 카메라 비활성화
		playerCamera.SetActive (true);		// 플레이어 카메라 활성화
		boss.SetupBoss ();
		ui.SetActive (true);
		UIManager.instance.UISetup ();
		GameObject.Find ("BGM").GetComponent<AudioSource> ().clip = battleBGM;
		GameObject.Find ("BGM").GetComponent<AudioSource> ().Play ();
	}
	
	/// <summary>
	/// i must be a valid index into cry.
	/// </summary>
	public void Crysound(int i) {
		sound.clip = cry[i];
		sound.Play ();
	}
	
	/// <summary>
	/// i == 1 sends true, meaning right-facing; any other value sends false. DontRequireReceiver
	/// keeps the spawn from failing if the bullet has no Flip method.
	/// </summary>
	public void MakeMagic (int i) {
		Crysound (0);
		GameObject magicBullet;      // 임시 오브젝트를 참조할 변수
		bool magicFacingRight;
		
		if (i == 1) {
			magicFacingRight = true;
		}else {
			magicFacingRight = false;
		}
		magicBullet = Instantiate (magic, magicPoint.position, Quaternion.identity) as GameObject;
		magicBullet.SendMessage ("Flip", magicFacingRight, SendMessageOptions.DontRequireReceiver);	// 날아가는 방향을 정해준다.
	}
	
	public void Flip () {
		Debug.Log ("Flip");
		facingRight = !facingRight;
		Vector3 theScale = bossObject.transform.localScale;
		theScale.x *= -1;
		bossObject.transform.localScale = theScale;
	}
	
	/// <summary>
	/// Dungeon fights skip the story-progress and magic rewards.
	/// </summary>
	public void WinEvent () {
		
		PlayerManager.instance.WinEvent();
		
		if (!isDungeon) {
			PlayerStats.instance.EventFlow = 5;
			PlayerStats.instance.magic_have [0] = true;
			PlayerStats.instance.Crystal = false;
			PlayerStats.instance.Magic_Select = 0;
			PlayerStats.instance.Magic = 3;
			PlayerStats.instance.MagicMax = 3;
		}
		Invoke ("MapReset", 10);
	}
	
	public void MapReset () {
		GameObject.Find("BGM").GetComponent<AudioSource> ().clip = GameObject.Find("MapManager").GetComponent<MapManager> ().stageBGM;
		GameObject.Find("BGM").GetComponent<AudioSource> ().Play();
		UIManager.instance.But_Setup_Magic();
		// Dungeons report "Done" to mapEvent, while other maps restart with "MapStart".
		if (isDungeon) mapEvent.SendMessage("Done", SendMessageOptions.DontRequireReceiver);
		else mapEvent.SendMessage ("MapStart", SendMessageOptions.DontRequireReceiver);
	}
	
	public void PageSelect () {
		// Range(1, 6) yields 1 to 5. The loop redraws until the result differs from the last page,
		// so no page repeats twice in a row. idleCheck counts picks as a byte and wraps after 255.
		while (true) {
			int i = UnityEngine.Random.Range (1, 6);
			Debug.Log("i : " + i);
			if (i != pageNumber) {
				pageNumber = i;
				idleCheck += 1;
				break;
			}
		}
		anim.SetInteger ("Event", pageNumber);
	}
}
