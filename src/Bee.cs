/*
 * Drives a patrolling bee enemy. Start builds six empty child markers, and the bee casts 2D lines
 * between them to find the player within reach, obstacles ahead and ground below. Update runs this
 * sensing and turns the bee through File, FixedUpdate moves it sideways and adds a Rigidbody2D
 * once both ground lines miss, and contact or thorn collisions feed GetDamage. GetDamage applies
 * defence with a one-point floor and a hit cooldown, and Dead pays out experience, coin, item drop
 * and quest credit once before disabling colliders. A Player_Culling trigger switches all of this
 * on and off through DoWork and DoNotWork.
 */
using UnityEngine;

public class Bee : MonsterStats
{
    private Animator anim;
    //몬스터 시점
    GameObject lookFront;
    GameObject lookBack;
    GameObject lookCenter, groundCheck_Left, groundCheck;
    GameObject playerCheck;
    Vector2 checkPos; //몬스터 자신에게 발사될 라인의 끝 좌표
    public bool check_Player;//몬스터 자신의 현재 위치에서 바라본 끝 좌표에 플레이어가 있는가?
    /// <summary>
    /// check_Front is refreshed by FileManager and halts movement in FixedUpdate; check_Back is
    /// only set inside GetDamage.
    /// </summary>
    bool check_Front, check_Back;
    public bool onDead, isCooltime, onMonster;
    /// <summary>
    /// Set while touching a Thorn collider; while it is set, Update skips the turning logic.
    /// </summary>
    bool isThorn;
    private Color monsterColor;
    public bool facingRight = true;
    /// <summary>
    /// Both start true, so FixedUpdate cannot treat the bee as airborne before FileManager has
    /// sampled the ground.
    /// </summary>
    bool check_Ground_Left = true, check_Ground = true;
    public bool isMove = true;
    /// <summary>
    /// Seconds of hit invulnerability after each damage, scheduled through Invoke in GetDamage.
    /// </summary>
    public float cooltime = 0.7f;


    // Use this for initialization
    void Start()
    {
        // Template that every marker below is cloned from; it is destroyed at the end of Start,
        // after all clones exist.
        GameObject look = new GameObject();

        // tmpPos is reused for each marker, and every offset is applied as a local position after
        // parenting.
        Vector3 tmpPos = new Vector3(-0.5f, 0.2f, 0);
        lookFront = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
        lookFront.name = "Monster_front";
        lookFront.transform.parent = gameObject.transform;
        lookFront.transform.localPosition = tmpPos;
        //
        playerCheck = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
        playerCheck.name = "Monster_PlayerCheck";
        playerCheck.transform.parent = gameObject.transform;
        // The local x offset is attackReach, so the player line in Update spans the bee's
        // configured reach.
        tmpPos.Set(attackReach, 0.2f, 0);
        playerCheck.transform.localPosition = tmpPos;
        //
        lookBack = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
        lookBack.name = "Monster_back";
        lookBack.transform.parent = gameObject.transform;
        // Sits on the opposite local side from lookFront (x 2 versus -0.5), so GetDamage can test
        // for a player behind the bee.
        tmpPos.Set(2f, 0.2f, 0);
        lookBack.transform.localPosition = tmpPos;
        //
        groundCheck_Left = Instantiate(look, this.transform.localPosition, this.transform.rotation) as GameObject;
        groundCheck_Left.name = "Monster_MonsterGroundChecker_Left";
        groundCheck_Left.transform.parent = this.gameObject.transform;
        // Both ground markers sit just below the pivot at y -0.01; the left one is a quarter unit
        // toward the lookFront side.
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
        // anim has to be assigned before DoNotWork runs, because that method disables it.
        anim = this.GetComponent<Animator>();
        // The original tint is kept so CoolTimeReset can undo the hit colour.
        monsterColor = this.GetComponent<SpriteRenderer>().color;
        Destroy(look);
        // The bee starts hidden and idle until a Player_Culling trigger calls DoWork.
        DoNotWork();
    }

    void Update()
    {
        if (onMonster && !onDead)
        {
            // The linecast result converts to true when any collider on the Player layer lies
            // between the pivot and playerCheck; 1 << layer builds a one-layer mask.
            check_Player = Physics2D.Linecast(this.transform.position, playerCheck.transform.position, 1 << LayerMask.NameToLayer("Player"));
            // Turning is suspended while on thorns, but the player check above still runs.
            if (!isThorn)
                FileManager();
        }
    }
    /// <summary>
    /// Samples three lines from lookCenter and turns the bee in two cases: an obstacle ahead with
    /// no player in reach, or no floor under the front marker while the line from the pivot down to
    /// groundCheck still hits a platform.
    /// </summary>
    void FileManager()
    {
        // Platforms, items and gates all count as obstacles, and the result also stops FixedUpdate
        // from moving the bee.
        check_Front =
            Physics2D.Linecast(lookCenter.transform.position, lookFront.transform.position,
            (1 << LayerMask.NameToLayer("OnPlatform")) |
            (1 << LayerMask.NameToLayer("Item")) |
            (1 << LayerMask.NameToLayer("Gate")));
        check_Ground_Left =
            Physics2D.Linecast(lookCenter.transform.position, groundCheck_Left.transform.position, 1 << LayerMask.NameToLayer("OnPlatform"));
        check_Ground =
            Physics2D.Linecast(lookCenter.transform.position, groundCheck.transform.position, 1 << LayerMask.NameToLayer("OnPlatform"));
        // With the player in reach, the bee keeps facing the obstacle instead of turning away from
        // the fight.
        if (check_Front && !check_Player)
        {
            File();
        }

        // This is the ledge test: floor under the bee but none under the front marker means it
        // stands at an edge, so it turns back instead of walking off.
        if (!check_Ground_Left)
        {
            if (Physics2D.Linecast(this.transform.position, groundCheck.transform.position, 1 << LayerMask.NameToLayer("OnPlatform")))
            {
                File();
            }
        }
    }
    /// <summary>
    /// Moves by transform, not physics. Speed is 1 / moveSpeed units per second, so moveSpeed 2
    /// gives 0.5 units per second; inside FixedUpdate Unity reports the fixed step as
    /// Time.deltaTime.
    /// </summary>
    void FixedUpdate()
    {
        if (onMonster && !onDead)
        {
            if (isMove)
            {
                if (!check_Front)
                {
                    // When facingRight is true the bee moves toward negative world x, the same
                    // side as lookFront's negative local offset; File flips both together.
                    if (facingRight)
                        this.transform.position += Vector3.left / moveSpeed * Time.deltaTime;
                    else
                        this.transform.position += Vector3.right / moveSpeed * Time.deltaTime;
                }
            }

            // When both ground lines miss and there is no body yet, a Rigidbody2D is added so the
            // bee falls, with rotation frozen so it stays upright; the body is kept afterwards.
            if (!this.GetComponent<Rigidbody2D>() && !check_Ground_Left && !check_Ground)
            {
                this.gameObject.AddComponent<Rigidbody2D>();
                this.GetComponent<Rigidbody2D>().freezeRotation = true;
            }
        }
    }

    /// <summary>
    /// If a grounded player is found behind, the bee flips to face them first, even during
    /// cooldown. Outside cooldown, defence is subtracted with a floor of one point: damage 5
    /// against def 8 gives -3, raised to 1. hp is then reduced, the reset is scheduled, and Dead
    /// runs at hp 0 or below.
    /// </summary>
    public void GetDamage(int damage)
    {
        check_Back =
            Physics2D.Linecast(lookCenter.transform.position, lookBack.transform.position, 1 << LayerMask.NameToLayer("Player")) &&
            PlayerManager.instance.grounded;
        if (check_Back)
        {
            File();
        }
        if (isCooltime)
            return;

        MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Bee_Hit;
        MonsterManager.instance.audio.Play();

        // isCooltime blocks further hits until CoolTimeReset runs cooltime seconds later.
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
    /// The onDead guard turns every later call into a no-op, so rewards are granted only once.
    /// </summary>
    public void Dead()
    {
        if (!onDead)
        {
            onDead = true;
            anim.SetTrigger("Die");

            MonsterManager.instance.audio.clip = MonsterManager.instance.audio_LizardMen_Die;
            MonsterManager.instance.audio.Play();

            // Experience is added a second time when the sages flag is set.
            PlayerStats.instance.Exp += exp;
            if (PlayerStats.instance.sages)
            {
                PlayerStats.instance.Exp += exp;
            }
            MakeCoin();
            MakeItem();
            GoogleDataManager.instance.Achievement("Kill");
            // A body exists only if FixedUpdate added one; making it kinematic holds the corpse in
            // place.
            if (this.GetComponent<Rigidbody2D>() != null)
            {
                this.GetComponent<Rigidbody2D>().isKinematic = true;
            }
            if (monsterName == PlayerStats.instance.quest_MonsterName)
            {
                PlayerStats.instance.quest_Count += 1;
            }
            // Colliders on the bee and its children are disabled so the corpse no longer blocks or
            // hurts the player; the object is removed after 10 seconds.
            foreach (Collider2D col in this.GetComponentsInChildren<Collider2D>())
            {
                col.enabled = false;
            }
            Destroy(this.gameObject, 10.0f);
        }
    }

    /// <summary>
    /// Integer Random.Range(0, 400) returns 0 to 399, so ItemDropOdd 40 gives a 10% drop chance.
    /// Because the integer overload excludes its maximum, the slot is 0 to 2 with 60%, 4 to 6 with
    /// 24% (0.4 × 0.6), and 8 or 9 with 16%.
    /// </summary>
    public void MakeItem()
    {
        if (PlayerStats.instance.ItemDropOdd > UnityEngine.Random.Range(0, 400))
        {
            GameObject cloneItem;
            int selected = 0;
            //0~3 자주 드랍 HP회복
            //4~7 자주 드랍 MP회복
            //8~9 자주 드랍 악세서리
            if (60 > UnityEngine.Random.Range(0, 100))//확률에 따라 각 데이터베이스의 값 추출
                //빨간포션, 관련 farming
                selected = UnityEngine.Random.Range(0, 3);
            else if (60 > UnityEngine.Random.Range(0, 100))
                //파란포션, 관련 farming
                selected = UnityEngine.Random.Range(4, 7);
            else
                //장신구, 일러스트 약함
                selected = UnityEngine.Random.Range(8, 10);
            // fieldItemObject must hold at least ten entries to cover the highest pick, 9.
            cloneItem = Instantiate(ItemDatabase.instance.fieldItemObject[selected], this.transform.position, this.transform.rotation) as GameObject;
            cloneItem.name = cloneItem.name.Remove(cloneItem.name.IndexOf('('));//게임 실행시 Prefrab Clone 형태로 바뀌므로 강제적으로 바꿔준다.
            // The item is thrown with the same force vector used for coins.
            cloneItem.GetComponent<Rigidbody2D>().AddForce(CoinManager.instance.throwCoin);
        }
    }
    /// <summary>
    /// Reads CoinManager.useCoin right after MakeCoin, places it at the bee with this bee's coin
    /// value and throws it.
    /// </summary>
    public void MakeCoin()
    {
        CoinManager.instance.MakeCoin();
        CoinManager.instance.useCoin.transform.position = this.transform.position;
        CoinManager.instance.useCoin.GetComponent<Coin>().coinValue = coin;
        CoinManager.instance.useCoin.GetComponent<Rigidbody2D>().AddForce(CoinManager.instance.throwCoin);
    }
    /// <summary>
    /// Restores the living flag, the animation and the colliders; hp is not restored here.
    /// </summary>
    public void Reset()
    {
        onDead = false;
        anim.SetTrigger("Reset");
        foreach (Collider2D col in this.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = true;
        }
    }
    /// <summary>
    /// Zero gravity keeps an added body from falling while the bee is invisible and inactive.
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

    /// <summary>
    /// Player contact deals damage on entry and again on every physics step while touching; nothing
    /// in this class limits how often.
    /// </summary>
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
            // Passing 10 + def means exactly 10 is dealt after GetDamage subtracts def (def 3: 13
            // - 3 = 10), and the bee's own cooldown caps this at once per cooltime.
            if (coll.gameObject.tag == "Thorn")
            {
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
    /// <summary>
    /// A Player_Culling trigger wakes the bee on entry and puts it to sleep on exit.
    /// </summary>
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
    /// Toggles facingRight and negates the x scale, which also mirrors every child marker made in
    /// Start.
    /// </summary>
    void File()
    {
        facingRight = !facingRight;
        Vector3 scale = this.transform.localScale;
        scale.x = scale.x * -1;
        this.transform.localScale = scale;
    }
}
