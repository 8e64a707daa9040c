/*
 * Raises a row of ground-spike effects on both sides of the caster, sets each onto the platform
 * surface beneath it, and then fires them in pairs. Shot runs only when no attack is in progress.
 * Reset returns every effect to a local height of -0.1, Ready climbs each effect to a platform
 * surface and marks which ones found one, and the MakeMagic coroutine fires the marked effects
 * index by index. isAttack stays true until the coroutine passes the last left index, so any Shot
 * calls made in the meantime are ignored.
 */
using UnityEngine;
using System.Collections;

public class MagicAmaimon : MonoBehaviour {

    public GameObject[] magicAni_Left;
    public GameObject[] magicAni_Right;

	public Vector3[] magicPoint_Left;
	public Vector3[] magicPoint_Right;

    public float yPoint; // 플레이어 위치
    public bool[] LeftWay; // 왼쪽 레이캐스트 측정
    public bool[] RightWay; // 오른쪽 레이캐스트 측정

    public bool isAttack; // 공격이 실행되었는지 아닌지에 대한 확인값

    public Transform pointChecker; // 마법진 발판 레이포인트
    bool isReadyToLend; // 발판에 닿았는지 확인하는 bool 값
    Vector3 point; // 오브젝트 위치 정보 저장 Vector3값

    int makeCount; // MakeMagic에 실행되는 것을 확인하는 변수
	bool isGround = true; // 땅에 붙었는지 확인하는 변수

	void Awake ()
	{
		// Copies the volume of the "PlayerSound" object's AudioSource only once, so later changes
		// there are not picked up. The flag and point arrays are sized here to match the effect
		// arrays set in the inspector.
		GetComponent<AudioSource> ().volume = GameObject.Find ("PlayerSound").GetComponent<AudioSource> ().volume;
		LeftWay 		= new bool [magicAni_Left.Length];
		RightWay 		= new bool [magicAni_Right.Length];
		magicPoint_Left = new Vector3 [magicAni_Left.Length];
		magicPoint_Right = new Vector3 [magicAni_Right.Length];
	}

	void Ready()
	{
		// 왼쪽 방향 rayCast 메서드
		for (int i = 0; i < magicAni_Left.Length; i++) {
			point = Vector3.zero;
			Debug.Log ("/********************************/" + i + "/********************************/");

			point.Set (magicAni_Left [i].transform.position.x, magicAni_Left [i].transform.position.y + 0.6f, magicAni_Left [i].transform.position.z);
			pointChecker.position = point;
			Debug.Log ("magicAni_Left X : " + magicAni_Left [i].transform.position.x + ", Y : " + magicAni_Left [i].transform.position.y + ", Z : " + magicAni_Left [i].transform.position.z);
			// isReadyToLend is cleared at the end of every pass, so this check always runs.
			if (!isReadyToLend) {
				// A hit means an OnPlatform collider lies within 0.6 units above the effect.
				isReadyToLend = Physics2D.Linecast (magicAni_Left [i].transform.position, pointChecker.position, 1 << LayerMask.NameToLayer ("OnPlatform"));
			}
			Debug.Log ("magicAni_Left X : " + magicAni_Left [i].transform.position.x + ", Y : " + magicAni_Left [i].transform.position.y + ", Z : " + magicAni_Left [i].transform.position.z);
			if (isReadyToLend) {
				// Raises the effect 0.01 at a time until the 0.6-unit segment above it no longer
				// meets a platform. It then steps back 0.01 to the last height where the segment
				// still met one and marks the effect usable.
				while(true)
				{
					point.Set (magicAni_Left [i].transform.position.x, magicAni_Left [i].transform.position.y + 0.01f, magicAni_Left [i].transform.position.z);
					magicAni_Left [i].transform.position = point;
					point.Set (magicAni_Left [i].transform.position.x, magicAni_Left [i].transform.position.y + 0.6f, magicAni_Left [i].transform.position.z);
					pointChecker.position = point;
					isGround = Physics2D.Linecast (magicAni_Left [i].transform.position, pointChecker.position, 1 << LayerMask.NameToLayer ("OnPlatform"));
					if (!isGround) {
						point.Set (magicAni_Left [i].transform.position.x, magicAni_Left [i].transform.position.y - 0.01f, magicAni_Left [i].transform.position.z);
						magicAni_Left[i].transform.position = point;
                        LeftWay[i] = true;
						break;
					}
					// Gives up once the effect's local height passes 1, which is after climbing
					// more than 1.1 from its reset height of -0.1, and marks the effect unusable.
					if (magicAni_Left [i].transform.localPosition.y > 1) {
					    LeftWay[i] = false;
                        break;
                    }
				}

			} else {
				LeftWay [i] = false;
			}
			isReadyToLend = false;
			// magicPoint_Left keeps each left effect's position after placement.
			magicPoint_Left [i] = magicAni_Left [i].transform.position;
		}
		isGround = false;
		isReadyToLend = false;
		point = Vector3.zero;
		// 오른쪽 방향 rayCast 메서드
		for (int i = 0; i < magicAni_Right.Length; i++) {
			point = Vector3.zero;
			point.Set (magicAni_Right [i].transform.position.x, magicAni_Right [i].transform.position.y + 0.6f, magicAni_Right [i].transform.position.z);
			pointChecker.position = point;
			if (!isReadyToLend) {
				isReadyToLend = Physics2D.Linecast (magicAni_Right [i].transform.position, pointChecker.position, 1 << LayerMask.NameToLayer ("OnPlatform"));
			}
			if (isReadyToLend) {
				while (true) {
					point.Set (magicAni_Right [i].transform.position.x, magicAni_Right [i].transform.position.y + 0.01f, magicAni_Right [i].transform.position.z);
					magicAni_Right [i].transform.position = point;
					point.Set (magicAni_Right [i].transform.position.x, magicAni_Right [i].transform.position.y + 0.6f, magicAni_Right [i].transform.position.z);
					pointChecker.position = point;
					isGround = Physics2D.Linecast (magicAni_Right [i].transform.position, pointChecker.position, 1 << LayerMask.NameToLayer ("OnPlatform"));
					if (!isGround) {
						point.Set (magicAni_Right [i].transform.position.x, magicAni_Right [i].transform.position.y - 0.01f, magicAni_Right [i].transform.position.z);
						magicAni_Right [i].transform.position = point;
                        RightWay[i] = true;
                        break;
					}
					if (magicAni_Right [i].transform.localPosition.y > 1) {
						RightWay [i] = false;
						break;
					}
				}
			} else {
				RightWay [i] = false;
			}
			isReadyToLend = false;
		}
	}

	void Reset()
	{
		makeCount = 0;
		point = Vector3.zero;
		// Stores the player's height minus 0.1 in yPoint; the effects themselves are reset in
		// local space.
		yPoint = GameObject.Find ("Player").transform.position.y - 0.1f;
        for (int i = 0; i < magicAni_Left.Length; i++) {
			point.Set (magicAni_Left [i].transform.localPosition.x, -0.1f, magicAni_Left [i].transform.localPosition.z);
			magicAni_Left [i].transform.localPosition = point;
			LeftWay [i] = false;
        }
		point = Vector3.zero;
        for (int i = 0; i < magicAni_Right.Length; i++) {
			point.Set (magicAni_Right [i].transform.localPosition.x, -0.1f, magicAni_Right [i].transform.localPosition.z);
			magicAni_Right [i].transform.localPosition = point;
			RightWay [i] = false;
		}
		point = Vector3.zero;
	}

	public void Shot()
	{
		if (!isAttack) {
			isAttack = true;
			Reset ();
			Ready ();
			StartCoroutine ("MakeMagic");
		}
	}
	/// <summary>
	/// Handles one index per run and starts a new run for the next index after 0.3 seconds.
	/// RightWay uses the same counter, so magicAni_Right needs at least as many entries as
	/// magicAni_Left. Example with five left effects: indexes 0 to 4 fire at 0, 0.3, 0.6, 0.9 and
	/// 1.2 seconds, and the run at 1.5 seconds clears isAttack.
	/// </summary>
	IEnumerator MakeMagic()
	{
		if (makeCount < magicAni_Left.Length) {
			if (LeftWay [makeCount])
            {
                AmaimonSoundPlay();
				magicAni_Left [makeCount].GetComponent<Animator> ().SetTrigger ("Start");
			}
			if (RightWay [makeCount]) {
                AmaimonSoundPlay();
                magicAni_Right [makeCount].GetComponent<Animator> ().SetTrigger ("Start");
			}
			makeCount++;
			yield return new WaitForSeconds (0.3f);
			StartCoroutine ("MakeMagic");
		} else {
			isAttack = false;
			yield return null;
		}
	}

    public void AmaimonSoundPlay()
    {
        GetComponent<AudioSource>().Play();
    }
}
