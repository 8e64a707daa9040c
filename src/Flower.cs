using UnityEngine;

/// <summary>
/// Moves only vertically between two platforms. It is hidden and idle until the player's culling
/// trigger wakes it.
/// </summary>
public class Flower : MonsterStats {

	public float cooltime = 0.7f;		// 추가 공격 타임

	Vector2 checkPos;		// 플레이어 체크
	public bool onDead;		// 몬스터 사망 유무
	public bool isCooltime;	// 쿨타임 중일때
	public bool onMonster;	// 활성화 중인 몬스터

	Color monsterColor;		// Hit 처리시 색상변화를 기존 색상으로 변화시키기 위한 참조용 변수.
	Animator anim;	// 몬스터 에니메이션 사용 변수

	public bool changeWay = true;	// 몬스터 상하 반전.
	public bool facingUp = false;

	public Transform check_Up;	// Ground Check 참조용 변수
	public Transform check_Down; // Ground Check 참조용 변수

	public GameObject top;
	public GameObject mid;
	public GameObject bottom;

	public Vector3 theScale;

	void Start () {
		anim = GetComponent<Animator> ();
		monsterColor = GetComponent<SpriteRenderer> ().color;
		DoNotWork ();
	}

	void FixedUpdate ()
	{
		if (onMonster && !onDead) {
			// This runs every physics step. While the line from check_Up to check_Down touches a
			// platform, the flower heads away from it: down when the platform reaches the upper part
			// of the line (check_Up to the flower), up otherwise.
			changeWay = Physics2D.Linecast(check_Up.position, check_Down.transform.position, 1 << LayerMask.NameToLayer("OnPlatform"));
			if(changeWay) facingUp = !Physics2D.Linecast(check_Up.position, transform.position, 1 << LayerMask.NameToLayer("OnPlatform"));
			if(facingUp){
				// The middle piece's y scale follows this object's local y position, so the stem
				// stretches as the flower moves.
				theScale.Set(1,transform.localPosition.y,1);		// 가운데 오브젝트 이미지가 표시되도록 수정
				mid.transform.localScale = theScale;
				// Speed is divided by moveSpeed, so a larger moveSpeed is slower. For example,
				// moveSpeed 2 gives 0.5 units per second.
				transform.position += Vector3.up/moveSpeed * Time.deltaTime;		// 위로 움직임
			}
			else{
				theScale.Set(1,transform.localPosition.y,1);
				mid.transform.localScale = theScale;
				transform.position += Vector3.down/moveSpeed * Time.deltaTime;		// 아래로 움직임
			}
		}
	}

	public void GetDamage (int damage)
	{
		// Hits that land during the cooldown are dropped completely, not queued.
		if (isCooltime)
			return;

		isCooltime = true;
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Hit;
		MonsterManager.instance.audio.Play ();
		GetComponent<SpriteRenderer> ().color = MonsterManager.instance.hitColor;		// 몬스터가 공격을 받았을때 색상 변경

		// Defence is subtracted and the result is at least 1. For example, damage 5 with def 8
		// still deals 1.
		damage -= def;
		if (0 >= damage)
			damage = 1;
		hp -= damage;
		
		// The reset is scheduled before the death check, so a killing hit also schedules it. After
		// Destroy, Unity does not run it.
		Invoke ("CoolTimeReset", cooltime);
	
		if (0 >= hp) {
			Dead();
			return;
		}
	}

	void CoolTimeReset () {
		isCooltime = false;
		GetComponent<SpriteRenderer> ().color = monsterColor;		// 몬스터가 공격을 받았을때 색상 변경시, disablePlayerColor(반투명값) 대신 변경된 색상인 monsterColor으로 하여 깜빡이는 현상 수정.
	}

	public void Dead () {
		if (!onDead) {
			// 몬스터 관련
			onDead = true;
			top.SetActive (true);
			
			// 자식 오브젝트를 잠시 부모로 설정(부모 오브젝트를 다른 연결 오브젝트들의 부모로 설정)
			top.transform.parent = bottom.transform;
			mid.transform.parent = bottom.transform;
			
			MonsterManager.instance.audio.clip = MonsterManager.instance.audio_StarFish_Die;
			MonsterManager.instance.audio.Play ();
			
			// 플레이어 관련
			PlayerStats.instance.Exp += exp;
			if (PlayerStats.instance.sages) PlayerStats.instance.Exp += exp;		// 지혜 물약 효과 2배 적용
			foreach (Collider2D c in GetComponentsInChildren<Collider2D>())		// 현재 오브젝트 안에 Collider2d 컴포넌트 모든 비활성화
				c.enabled = false;
			MakeCoin ();
			MakeItem ();
			GoogleDataManager.instance.Achievement ("Kill");
			if (monsterName == PlayerStats.instance.quest_MonsterName) {
				PlayerStats.instance.quest_Count += 1;			// 퀘스트 클리어
			}
			if (GetComponent<Rigidbody2D> () != null)
				GetComponent<Rigidbody2D> ().isKinematic = true;
			MonsterManager.instance.DieParticle (transform.position);
			Destroy (gameObject);		// 플로팅 텍스트(코인, 아이템) 실행 후, 오브젝트 삭제.
			
		}
	}
	
	public void MakeItem () {
		// The drop chance is ItemDropOdd out of 400. For example, 40 gives a 10% chance.
		if (PlayerStats.instance.ItemDropOdd > Random.Range (0, 400)) {
			GameObject tempItem;
			int tempRange = 0;
			// The integer Random.Range excludes its maximum. This gives indices 0–2 at 60%, 4–6 at
			// 24% and 8–9 at 16%. Indices 3 and 7 are never picked.
			if (Random.Range(0,100) < 60) tempRange = Random.Range(0,3);
			else if (Random.Range (0, 100) < 60) tempRange = Random.Range(4,7);
			else tempRange = Random.Range(8,10);
			tempItem = Instantiate (ItemDatabase.instance.fieldItemObject [tempRange], transform.position, transform.rotation) as GameObject;
			// This cuts the name at its first '('. If the name has no '(', IndexOf returns -1 and
			// Remove throws.
			tempItem.name = tempItem.name.Remove(tempItem.name.IndexOf('('));
			tempItem.GetComponent<Rigidbody2D> ().AddForce (CoinManager.instance.throwCoin);
		}
	}
	
	public void MakeCoin () {
		
		CoinManager.instance.MakeCoin();
		CoinManager.instance.useCoin.transform.position = transform.position;
		CoinManager.instance.useCoin.GetComponent<Coin> ().coinValue = coin;
		CoinManager.instance.useCoin.GetComponent<Rigidbody2D> ().AddForce (CoinManager.instance.throwCoin);
		
	}
	
	/// <summary>
	/// Puts the monster. 몬스터 스폰시 사용하며, 몬스터 상태를 초기화한다.
	/// </summary>
	public void Reset () {
		onDead = false;			// 몬스터 사망 유무 변수 초기화
		
		foreach (Collider2D c in GetComponentsInChildren<Collider2D>())		// 현재 오브젝트 안에 Collider2d 컴포넌트 모든 활성화
			c.enabled = true;
	}
	
	/// <summary>
	/// Gravity is zeroed so the hidden monster does not fall while it is inactive.
	/// </summary>
	public void DoNotWork () {
		if (GetComponent<Rigidbody2D>())
			GetComponent<Rigidbody2D>().gravityScale = 0;
		onMonster = false;				// 몬스터 활성화 판단 변수
		anim.enabled = false;			// 몬스터 에니메이션 비활성화
		GetComponent<SpriteRenderer>().enabled = false;		// 몬스터 보이기 비활성화
	}
	
	public void DoWork () {
		if (GetComponent<Rigidbody2D>())
			GetComponent<Rigidbody2D>().gravityScale = 1;
		onMonster = true;				// 몬스터 활성화 판단 변수
		GetComponent<SpriteRenderer>().enabled = true;		// 몬스터 보이기 활성화
		anim.enabled = true;			// 몬스터 에니메이션 활성화
	}

	
	void OnCollisionEnter2D (Collision2D coll) {
		if (onMonster) {
			if (coll.gameObject.tag == "Player") {
				PlayerManager.instance.TakeDamage (atk);
			}
			Debug.Log("HitSomeThing");
			// Any collision reverses direction, not only a collision with the player.
			facingUp = !facingUp;		// 충돌시 방향 전환
		}
	}
	
	void OnCollisionStay2D (Collision2D coll) {
		if (onMonster && coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(atk);
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Player_Culling") {
			DoWork();			// 몬스터 실행
		}
	}
	
	void OnTriggerExit2D(Collider2D coll) {
		if (coll.gameObject.tag == "Player_Culling") {
			DoNotWork();		// 몬스터 비활성화
		}
	}
}
