using UnityEngine;

/// <summary>
/// Generic patrolling monster driven by linecasts from child probes, as Bee is. A helper on the
/// same object (Goblin, Goblin_Bow, Ent, Frog, Snail, Turtle) reads check_Player, onMonster and
/// onDead, may set isMove, and receives the animation events (Attack, Sound_Hit, Sound_Dead,
/// MoveOn, MoveOff), so this class plays no sound and defines none of those methods.
/// </summary>
public class MonsterBehavior : MonsterStats
{
	private Animator anim;
	GameObject lookFront;
	GameObject lookBack;
	GameObject lookCenter, groundCheck_Left, groundCheck;
	GameObject playerCheck;
	// Refreshed every frame: true when the player is between the body and the player probe.
	public bool check_Player;
	bool check_Front, check_Back;
	public bool onDead, isCooltime, onMonster;
	bool isThorn;
	private Color monsterColor;
	// facingRight moves the monster left, because the probes sit at negative local x.
	public bool facingRight = true;
	bool check_Ground_Left = true, check_Ground = true;
	// Set by the helpers (Goblin and Ent stop to attack, Snail to shoot, Frog between hops);
	// never reset here.
	public bool isMove = true;
	public float cooltime = 0.7f;

	void Start()
	{
		// Template object used to clone the probe children, destroyed once they are made.
		GameObject look = new GameObject();

		Vector3 tmpPos = new Vector3(-0.5f, 0.2f, 0);
		lookFront = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
		lookFront.name = "Monster_front";
		lookFront.transform.parent = gameObject.transform;
		lookFront.transform.localPosition = tmpPos;
		// attackReach is the melee or shooting distance of each prefab.
		playerCheck = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
		playerCheck.name = "Monster_PlayerCheck";
		playerCheck.transform.parent = gameObject.transform;
		tmpPos.Set(attackReach, 0.2f, 0);
		playerCheck.transform.localPosition = tmpPos;
		//
		lookBack = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
		lookBack.name = "Monster_back";
		lookBack.transform.parent = gameObject.transform;
		tmpPos.Set(2f, 0.2f, 0);
		lookBack.transform.localPosition = tmpPos;
		//
		groundCheck_Left = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
		groundCheck_Left.name = "Monster_MonsterGroundChecker_Left";
		groundCheck_Left.transform.parent = this.gameObject.transform;
		tmpPos.Set(-0.25f, -0.01f, 0);
		groundCheck_Left.transform.localPosition = tmpPos;
		groundCheck = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
		groundCheck.name = "Monster_MonsterGroundChecker";
		groundCheck.transform.parent = gameObject.transform;
		tmpPos.Set(0, -0.01f, 0);
		groundCheck.transform.localPosition = tmpPos;
		lookCenter = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
		lookCenter.name = "Monster_MonsterCenter";
		lookCenter.transform.parent = gameObject.transform;
		tmpPos.Set(0f, 0.2f, 0f);
		lookCenter.transform.localPosition = tmpPos;
		anim = this.GetComponent<Animator>();
		monsterColor = this.GetComponent<SpriteRenderer>().color;
		Destroy(look);
		// Hidden and inert until a Player_Culling trigger calls DoWork.
		DoNotWork();
	}

	void Update()
	{
		if (onMonster && !onDead)
		{
			check_Player = Physics2D.Linecast(this.transform.position, playerCheck.transform.position, 1 << LayerMask.NameToLayer("Player"));
			// Turning pauses while a Thorn is touched.
			if (!isThorn)
				FileManager();
		}
	}

	/// <summary>
	/// Turns at walls, items or gates ahead (unless the player is in reach) and at ledges.
	/// </summary>
	void FileManager()
	{
		check_Front =
			Physics2D.Linecast(lookCenter.transform.position, lookFront.transform.position,
			(1 << LayerMask.NameToLayer("OnPlatform")) |
			(1 << LayerMask.NameToLayer("Item")) |
			(1 << LayerMask.NameToLayer("Gate")));
		check_Ground_Left =
			Physics2D.Linecast(lookCenter.transform.position, groundCheck_Left.transform.position, 1 << LayerMask.NameToLayer("OnPlatform"));
		check_Ground =
			Physics2D.Linecast(lookCenter.transform.position, groundCheck.transform.position, 1 << LayerMask.NameToLayer("OnPlatform"));
		if (check_Front && !check_Player)
		{
			File();
		}
		// Ledge: the side probe has no ground while the body still stands on the platform.
		if (!check_Ground_Left)
		{
			if (Physics2D.Linecast(this.transform.position, groundCheck.transform.position, 1 << LayerMask.NameToLayer("OnPlatform")))
			{
				File();
			}
		}
	}

	void FixedUpdate()
	{
		if (onMonster && !onDead)
		{
			if (isMove && !check_Front)
			{
				if (facingRight)
					this.transform.position += Vector3.left / moveSpeed * Time.deltaTime;
				else
					this.transform.position += Vector3.right / moveSpeed * Time.deltaTime;
			}
			// With no ground under either probe a body is added so the monster falls.
			if (!this.GetComponent<Rigidbody2D>() && !check_Ground_Left && !check_Ground)
			{
				this.gameObject.AddComponent<Rigidbody2D>();
				this.GetComponent<Rigidbody2D>().freezeRotation = true;
			}
		}
	}

	/// <summary>
	/// Called by the player's melee and magic on every contact step; the cooldown keeps it to one
	/// hit per cooltime. The hit sound comes from the helper's Sound_Hit animation event.
	/// </summary>
	public void GetDamage(int damage)
	{
		// A hit from behind while the player is grounded turns the monster to face the attacker.
		check_Back =
			Physics2D.Linecast(lookCenter.transform.position, lookBack.transform.position, 1 << LayerMask.NameToLayer("Player")) &&
			PlayerManager.instance.grounded;
		if (check_Back)
		{
			File();
		}
		if (isCooltime)
			return;

		isCooltime = true;
		this.GetComponent<SpriteRenderer>().color = MonsterManager.instance.hitColor;
		anim.SetTrigger("Hit");
		damage -= def;
		if (0 >= damage)
		{
			damage = 1;
		}
		hp -= damage;
		Invoke("CoolTimeReset", cooltime);
		if (0 >= hp)
		{
			Dead();
		}
	}

	void CoolTimeReset()
	{
		isCooltime = false;
		this.GetComponent<SpriteRenderer>().color = monsterColor;
	}

	/// <summary>
	/// Rewards once. The die sound, the species achievement and the death particle come from the
	/// helper's Sound_Dead animation event.
	/// </summary>
	public void Dead()
	{
		if (!onDead)
		{
			onDead = true;
			anim.SetTrigger("Die");

			PlayerStats.instance.Exp += exp;
			// With sages the experience is granted twice.
			if (PlayerStats.instance.sages)
			{
				PlayerStats.instance.Exp += exp;
			}
			MakeCoin();
			MakeItem();
			GoogleDataManager.instance.Achievement("Kill");
			if (this.GetComponent<Rigidbody2D>() != null)
			{
				this.GetComponent<Rigidbody2D>().isKinematic = true;
			}
			if (monsterName == PlayerStats.instance.quest_MonsterName)
			{
				PlayerStats.instance.quest_Count += 1;
			}
			// The corpse can neither hurt nor be hit during the 10 s before it is destroyed.
			foreach (Collider2D col in this.GetComponentsInChildren<Collider2D>())
			{
				col.enabled = false;
			}
			Destroy(this.gameObject, 10.0f);
		}
	}

	void MakeItem()
	{
		// ItemDropOdd out of 400.
		if (PlayerStats.instance.ItemDropOdd > UnityEngine.Random.Range(0, 400))
		{
			GameObject cloneItem;
			int selected = 0;
			if (60 > UnityEngine.Random.Range(0, 100))
				selected = UnityEngine.Random.Range(0, 3);
			else if (60 > UnityEngine.Random.Range(0, 100))
				selected = UnityEngine.Random.Range(4, 7);
			else
				selected = UnityEngine.Random.Range(8, 10);
			cloneItem = Instantiate(ItemDatabase.instance.fieldItemObject[selected], this.transform.position, this.transform.rotation) as GameObject;
			// Drops the "(Clone)" suffix: the item is picked up by name.
			cloneItem.name = cloneItem.name.Remove(cloneItem.name.IndexOf('('));
			cloneItem.GetComponent<Rigidbody2D>().AddForce(CoinManager.instance.throwCoin);
		}
	}

	void MakeCoin()
	{
		CoinManager.instance.MakeCoin();
		CoinManager.instance.useCoin.transform.position = this.transform.position;
		CoinManager.instance.useCoin.GetComponent<Coin>().coinValue = coin;
		CoinManager.instance.useCoin.GetComponent<Rigidbody2D>().AddForce(CoinManager.instance.throwCoin);
	}

	/// <summary>
	/// Gravity is zeroed while culled so a monster with a body does not fall off screen.
	/// </summary>
	public void DoNotWork()
	{
		if (this.GetComponent<Rigidbody2D>())
		{
			this.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
		}
		onMonster = false;
		anim.enabled = false;
		this.GetComponent<SpriteRenderer>().enabled = false;
	}

	public void DoWork()
	{
		if (this.GetComponent<Rigidbody2D>())
		{
			this.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
		}
		onMonster = true;
		this.GetComponent<SpriteRenderer>().enabled = true;
		anim.enabled = true;
	}

	// Contact damage. Frog has no Attack event, so this is its only damage.
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (onMonster && coll.gameObject.tag == "Player")
		{
			PlayerManager.instance.TakeDamage(atk);
		}
	}

	void OnCollisionStay2D(Collision2D coll)
	{
		if (onMonster)
		{
			if (coll.gameObject.tag == "Player")
			{
				PlayerManager.instance.TakeDamage(atk);
			}
			if (coll.gameObject.tag == "Thorn")
			{
				// Adding def cancels the defence, so a thorn takes 10 hp per accepted hit.
				GetDamage(10 + def);
				isThorn = true;
			}
		}
	}

	void OnCollisionExit2D(Collision2D coll)
	{
		if (onMonster && coll.gameObject.tag == "Thorn")
		{
			isThorn = false;
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player_Culling")
		{
			DoWork();
		}
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player_Culling")
		{
			DoNotWork();
		}
	}

	/// <summary>
	/// Flips the flag and mirrors the sprite by negating the x scale, which also moves every probe
	/// to the other side.
	/// </summary>
	void File()
	{
		facingRight = !facingRight;
		Vector3 scale = this.transform.localScale;
		scale.x = (scale.x) * -1;
		this.transform.localScale = scale;
	}
}
