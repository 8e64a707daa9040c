using UnityEngine;

public class GiantWorm : MonsterStats {
	
	public float cooltime = 0.7f;		// 추가 공격 타임
	public bool facingRight = true;		// 몬스터 좌우 방향 판단
	public bool check_Ground_Left = true;
	bool check_Ground = true;
	public bool isMove = true;

	Animator anim;	// 몬스터 에니메이션 사용 변수
	GameObject lookFront;		// Front Check 참조용 변수
	GameObject lookBack;		// Back Check 참조용 변수
	GameObject lookCenter;		// Wall Check, Ground Check 참조용 변수
	GameObject groundCheck_Left;	// GroundCheck_Left 참조용 변수.
	GameObject groundCheck;	// GroundCheck 참조용 변수.
	Vector2 checkPos;		// 플레이어 체크
	public bool check_Player;
	bool check_Front;
	bool check_Back;
	public bool onDead;		// 몬스터 사망 유무
	public bool isCooltime;	// 쿨타임 중일때
	bool onMonster;	// 활성화 중인 몬스터
	public Transform playerChecker;	// 플레이어 체크
	public bool playerOn = false;	// 플레이어 체크

	Color monsterColor;		// Hit 처리시 색상변화를 기존 색상으로 변화시키기 위한 참조용 변수.

	void Start () {
		
		GameObject pivot = new GameObject ();		// Pivot 오브젝트 임시 생성
		// The front probe sits attackReach ahead. Because File mirrors the x scale, all child
		// probes mirror with the body.
		Vector3 tempPos = new Vector3 (attackReach, 0.2f, 0);		// 생성 위치 초기화
		
		// 임시 Pivot 생성. 좌, 우 Check하는 Pivot 활성화.
		lookFront = Instantiate (pivot, transform.localPosition, transform.rotation) as GameObject;
		lookFront.name = "Monster_front";
		lookFront.transform.parent = transform;
		lookFront.transform.localPosition = tempPos;
		
		// 임시 Pivot 생성. 좌, 우 Check하는 Pivot 활성화.
		lookBack = Instantiate (pivot, transform.localPosition, transform.rotation) as GameObject;
		lookBack.name = "Monster_back";
		lookBack.transform.parent = transform;
		// The back probe is fixed at x = 2, whatever attackReach is.
		tempPos.Set (2, 0.2f, 0);
		lookBack.transform.localPosition = tempPos;
		
		// 임시 Pivot 생성. GroundCheck를 위해 시프트 하여 생성
		groundCheck_Left = Instantiate (pivot, transform.localPosition, transform.rotation) as GameObject;
		groundCheck_Left.name = "Monster_MonsterGroundChecker_Left";
		groundCheck_Left.transform.parent = transform;
		tempPos.Set (-0.4f, -0.015f, 0f);
		groundCheck_Left.transform.localPosition = tempPos;

		// 임시 Pivot 생성. GroundCheck를 위해 시프트 하여 생성
		groundCheck = Instantiate (pivot, transform.localPosition, transform.rotation) as GameObject;
		groundCheck.name = "Monster_MonsterGroundChecker";
		groundCheck.transform.parent = transform;
		tempPos.Set (0f, -0.015f, 0f);
		groundCheck.transform.localPosition = tempPos;

		// 임시 Pivot 생성. WallCheck를 위해 시프트 하여 생성
		lookCenter = Instantiate (pivot, transform.localPosition, transform.rotation) as GameObject;
		lookCenter.name = "Monster_MonsterCenter";
		lookCenter.transform.parent = transform;
		tempPos.Set (0f, 0.2f, 0f);
		lookCenter.transform.localPosition = tempPos;
		
		monsterColor = GetComponent<SpriteRenderer> ().color;
		anim = GetComponent<Animator>();
		// The clones above are independent copies, so destroying the template leaves them in
		// place.
		Destroy (pivot);			// 임시 Pivot 오브젝트 삭제
		DoNotWork ();
	}
	
	void Update () {
		if (onMonster) {
			// Move 처리
			if (playerOn && !onDead) {						// Player Check 완료. Player 추적 활성화
				// check_Player is true only when the player is between the body and the front
				// probe.
				check_Player = Physics2D.Linecast (transform.position, lookFront.transform.position, 1 << LayerMask.NameToLayer ("Player"));
				FileManager ();
			}
			
			if (!playerOn) {	// Player 체크 중일 시.. 검색.
				playerOn = Physics2D.Linecast (transform.position, playerChecker.position, 1 << LayerMask.NameToLayer ("Player"));			// 플레이어 검색 명령
				// A missing Rigidbody2D means the worm has not woken yet. PlayerAttack adds one,
				// so this branch runs only once.
				if (playerOn && GetComponent<Rigidbody2D>() == null) {			// Player 시야에 들어옴을 확인. Hit 처리시 에니메이션 SetSpeed 수정으로 인한 에러 수정.
					PlayerAttack();		// 플레이어 공격 에니메이션으로 변환. 					
				}
			}
		}
	}

	void PlayerAttack () {
		anim.SetTrigger("Attack");
		gameObject.AddComponent<Rigidbody2D> ();			// Move 처리를 위해 Ridigbody2D 컴포넌트 추가
		GetComponent<Rigidbody2D> ().freezeRotation = true;	// 몬스터 넘어짐 방지
		
		isMove = true;											// 움직임 활성화
		playerOn = true;										// 플레이어 인식 완료
	}

	void FileManager () {
		
		check_Front = Physics2D.Linecast (lookCenter.transform.position, lookFront.transform.position, 1 << LayerMask.NameToLayer ("OnPlatform")|1 << LayerMask.NameToLayer ("Item")|1 << LayerMask.NameToLayer ("Gate"));		// 앞에 벽, 아이템, 문이 있는지 체크
		check_Ground_Left = Physics2D.Linecast (lookCenter.transform.position, groundCheck_Left.transform.position, 1 << LayerMask.NameToLayer ("OnPlatform"));			// 앞쪽에 허공이 있는지 체크
		check_Ground = Physics2D.Linecast (lookCenter.transform.position, groundCheck.transform.position, 1 << LayerMask.NameToLayer ("OnPlatform"));
		
		// Walls, items and gates turn the worm around, unless the player is in front, in which
		// case it keeps pushing.
		if (check_Front && !check_Player)
			File ();		// 좌우 반전
		
		// The worm turns at a ledge: the left probe finds no platform while the centre-down probe
		// still does.
		if (!check_Ground_Left && Physics2D.Linecast (transform.position, groundCheck.transform.position, 1 << LayerMask.NameToLayer ("OnPlatform")))
			File ();        // 좌우 반전
	}

	void FixedUpdate ()
	{
		// 움직임 처리
		if (onMonster && !onDead && isMove && !check_Front) {				// 몬스터 움직임 활성화, 벽이나 아이템이 없음.
			// facingRight moves the worm left, so the flag matches the sprite's art orientation,
			// not world direction.
			if (facingRight)
				transform.position += Vector3.left/moveSpeed * Time.deltaTime;		// 왼쪽으로 이동
			else
				transform.position += Vector3.right/moveSpeed * Time.deltaTime;		// 오른쪽으로 이동
		}
	}

	public void GetDamage (int damage)
	{
		// Being hit from behind by a grounded player turns the worm around, even during the
		// cooldown.
		check_Back = Physics2D.Linecast (lookCenter.transform.position, lookBack.transform.position, 1 << LayerMask.NameToLayer ("Player")) && PlayerManager.instance.grounded;
		
		if (check_Back)
			File ();		// 몬스터의 뒤에 있을때 파일을 실행한다.
		
		if (isCooltime)
			return;

		isCooltime = true;
		GetComponent<SpriteRenderer> ().color = MonsterManager.instance.hitColor;		// 몬스터가 공격을 받았을때 색상 변경
		anim.SetTrigger ("Hit");

		damage -= def;
		if (0 >= damage)
			damage = 1;
		hp -= damage;
		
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
			// This sets the Attack trigger and movement flags before Die is triggered.
			PlayerAttack ();			// 구르는 이동중... 맞으면 달리기 공격으로 변경되는 버그 수정
			onDead = true;
			anim.SetTrigger ("Die");
			
			// 플레이어 관련
			PlayerStats.instance.Exp += exp;
			if (PlayerStats.instance.sages) PlayerStats.instance.Exp += exp;		// 지혜 물약 효과 2배 적용
			foreach (Collider2D c in GetComponentsInChildren<Collider2D>())		// 현재 오브젝트 안에 Collider2d 컴포넌트 모든 비활성화
				c.enabled = false;
			MakeCoin ();
			MakeItem ();
			GoogleDataManager.instance.Achievement ("Kill");
			GoogleDataManager.instance.Achievement ("GiantWorm");
			if (monsterName == PlayerStats.instance.quest_MonsterName) {
				PlayerStats.instance.quest_Count += 1;			// 퀘스트 클리어
			}
			if (GetComponent<Rigidbody2D> () != null)
				GetComponent<Rigidbody2D> ().isKinematic = true;
			
			// The 10-second delay leaves time for the death animation before the object is
			// removed.
			Destroy (gameObject, 10);
		}
	}
	
	public void MakeItem () {
		if (PlayerStats.instance.ItemDropOdd > Random.Range (0, 400)) {
			GameObject tempItem;
			int tempRange = 0;
			if (Random.Range(0,100) < 60) tempRange = Random.Range(0,3);
			else if (Random.Range (0, 100) < 60) tempRange = Random.Range(4,7);
			else tempRange = Random.Range(8,10);
			tempItem = Instantiate (ItemDatabase.instance.fieldItemObject [tempRange], transform.position, transform.rotation) as GameObject;
			tempItem.name = tempItem.name.Remove(tempItem.name.IndexOf('('));
			tempItem.GetComponent<Rigidbody2D> ().AddForce (CoinManager.instance.throwCoin);
		}
	}
	
	public void MakeCoin () {
		
		CoinManager.instance.MakeCoin();
		CoinManager.instance.useCoin.transform.position = transform.position;
		CoinManager.instance.useCoin.GetComponent<Coin> ().coinValue = coin;
		
	}
	
	/// <summary>
	/// Puts the monster. 몬스터 스폰시 사용하며, 몬스터 상태를 초기화한다.
	/// </summary>
	public void Reset () {
		onDead = false;			// 몬스터 사망 유무 변수 초기화
		anim.SetTrigger ("Reset");
		
		foreach (Collider2D c in GetComponentsInChildren<Collider2D>())		// 현재 오브젝트 안에 Collider2d 컴포넌트 모든 활성화
			c.enabled = true;
	}
	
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
		if (coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage (atk);
		}
	}
	
	void OnCollisionStay2D (Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			PlayerManager.instance.TakeDamage(atk);
		}
		
		if (coll.gameObject.tag == "Thorn") {
			// Adding def cancels defence in GetDamage, so thorns always deal exactly 10, limited
			// by the cooldown.
			GetDamage (10 + def);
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

	void File () {
		// 방향에 따른 좌, 우 파일 실행 (몬스터 좌, 우 파일 방향으로 변경)
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	void Sound_Hit () {
		// Because this is an animation event, being hit also switches on player tracking.
		if (!playerOn)
			playerOn = true;
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Mushroom_Hit;
		MonsterManager.instance.audio.Play ();
	}

	void Sound_Dead () {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Snail_Die;
		MonsterManager.instance.audio.Play ();
		MonsterManager.instance.DieParticle (transform.position);
	}
}
