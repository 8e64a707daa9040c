using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    #region 변수 선언
    public static PlayerManager instance = null;

    private const float NOMALSPEED = 1.5f;          //기본 속도
    private const float SETSPEED = 0.5f;            //아래보며 움직이는 속도 등 속도 변경시 수치

    private UIManager ui;                           //이벤트 처리용 UI매니저 ui
    private ItemManager im;                         //이벤트 처리용 아이템 매니저 var MM
    private PlayerStats ps;                         //Player의 정보를 받기위한 ps
    private Animator anim;                          //Player의 animation처리를 위한 anim
    private Rigidbody2D rig2d;                      //Playr의 Rigidbody 받아오는 변수 rig2d

    private ParticleSystem particle_Wark;           //이동 중 먼지 효과용 Particle System

    private CircleCollider2D headColl;              //체크할 구간 화면상 보이지 않는 부분

    [SerializeField]
    private CircleCollider2D bodyColl;              //체크할 구간 가슴부분

    private CircleCollider2D regColl;               //체크할 구간 다리 부분
    
    public float moveX;                             //Player의 X축 움직임을 체크할 변수
                                                    
    public float moveY;                             //Player의 Y축 움직임을 체크할 변수

    private Transform headUpCheck;                  //플레이어가 점프뛸때 머리 부분에 충돌체가있는지 ~~
                                                    //확인하는 트랜스 폼 변수
    private Transform groundCheck_Center;           //플레이어가 땅에 닿았는지 확인하기위한 변수  중앙에서 체크

    private Transform groundCheck_Left;             //플레이어가 땅에 닿았는지 확인하기위한 변수  중앙 왼쪽 체크

    private Transform groundCheck_Right;            //플레이어가 땅에 닿았는지 확인하기위한 변수  중앙 오른쪽 체크

    [SerializeField]
    private bool facingRight = true;                //캐릭터가 오른쪽을 보고 있어야하는지 아닌지 체크 기본값 오른쪽

    public float jumpForce = 260f;                  //점프할때 상향 조정할 y값

    public bool isPlayerDead = false;               //플레이어가 이부분이 true가 되는 순간 모든 버튼의 기능이 제한됨

    public bool grounded = false;                   //플레이어가 땅에 닿았는지 체크하는 변수

    public bool isLadder = false;                   //사다리에 머물고 있는지 체크하는 변수

    private bool ladderDown;                        //사다리에서 내려오는 중인지 체크

    public bool isShield = false;                   //방어 모드인지 체크하는 변수 방어중일때도 계속 켜져 있어야함

    public bool isCoolTime = false;                 //플레이어가 육체 계열 몬스터(트랩)에게 데미지를~
                                                    //입을때 무적 시간을 체크용 변수

    public float coolTime = 0.4f;                   //무적 시간의 길이를 정하는 변수

    public float senVal_X = 15f;                    //Move 버튼으로 이동하 방향이 오른쪽 것인지 왼쪽 것인지 체크하는

    public float senVal_Y = 30f;                    //Move 버튼으로 이동하 방향이 위쪽 것인지 아래쪽 것인지 체크하는

    private Vector2 velocityX;

    private Vector2 velocityY;

    public string gateTag;                            //충돌할 게임 오브젝트의 태그

    public GameObject gate;                         //플레이어가 충돌했는지 체크하는 변수

    private float moveSpeed = NOMALSPEED;           //캐릭터의 이동 속도

    private float moveFoces;                        //캐릭터가 이동할 지점

    public bool isJumping = false;                  //캐릭터가 점프 중인지 체크하는 변수
    
    private bool isSit = false;                     //캐릭터가 앉아 있는지 체크하는 변수

    private bool isTop = false;                     //캐릭터가 위를 보고 있는지 체크하는 변수

    private bool passPlatform;                      //캐릭터 머리 위에 이동 형태가 있으면 작동중인지 체크하는 변수

    public string[] dialogKey;                      //대화 DB의 key값

    public bool showAD;                             //광고 보기가 가능한지

    public SpriteRenderer weaponImage1;             //weaponImage1에 적용할 SpriteRenderer

    public SpriteRenderer weaponImage2;             //weaponImage2에 적용할 SpriteRenderer

    public SpriteRenderer weaponImage1_Down;        //weaponImage1_Down에 적용할 SpriteRenderer

    public SpriteRenderer weaponImage2_Down;        //weaponImage2_Down에 적용할 SpriteRenderer

    public SpriteRenderer weaponImage2_Top;         //weaponImage2_Top에 적용할 SpriteRenderer

    public Transform attackPoint;                   //공격을 체크할 범위길이

    public Transform weaponReach;                   //이건 쓰고 있지 않음 X 비교후 X 벗겨도 X

    private SpriteRenderer playerRenderer;

    public AnimatorOverrideController clothArmor;   //clothArmor 애니메이션 컨트롤러 값을 할당할

    public AnimatorOverrideController ironArmor;    //ironArmor 애니메이션 컨트롤러 값을 할당할 변수

    public AnimatorOverrideController plateArmor;   //plateArmor 애니메이션 컨트롤러 값을 할당할 변수

    public AnimatorOverrideController legendaryArmor;//legendaryArmor 애니메이션 컨트롤러 값을 할당할 변수

    public GameObject targetMonster;                //플레이어가 공격한 몬스터의 정보를 담은 변수

    public SpriteRenderer shieldImage;              //방패의 Render 컴포넌트를 받아오는 변수

    public BoxCollider2D shieldCollider;            //방패의 콜라이더 받아오는 변수
    private AudioSource playerSound;                //Player를 소리를 재생할 AudioSourde로 체크
    private bool moveSoundTurn = false;             //움직일때 먼저 발소리인지 다시 바뀐 발소리인지 체크 bool true 먼저 false 다른 발

    public AudioClip sound_Move1;                   //하나의 발 소리
    public AudioClip sound_Move2;                   //다른 하나의 발 소리
    public AudioClip sound_Jump_Start;              //점프를 할때 소리
    public AudioClip sound_Jump_End;                //점프가 끝났을때 소리
    public AudioClip sound_Block;                   //방패로 막았을때의 소리
    public AudioClip sound_Attack;                  //공격했을때의 소리
    public AudioClip sound_Attack_NoWeapon;         //때릴 무기가 없을때의 소리 복싱을 ...

    private Transform weaponReachCenter;            //공격 사정권의 기분이 되는 중앙

    public int weaponReachType;                     //사정권의 길이를 체크

    /// <summary>
    /// One row per weapon type and one column per stance: 0 is sitting, 1 is standing, 2 is looking
    /// up. These are local offsets of attackPoint from the player. For example, a sword used while
    /// standing reaches to (0.475, 0.305).
    /// </summary>
    private Vector3[,] attackReachValue = new Vector3[4, 3]       //사정권의 길이를 체크하여 공격이 가능한지 체크
    {
        {
            new Vector3(0.475f, 0.2f, 0f), new Vector3(0.475f, 0.305f, 0f), new Vector3(0.42f, 0.61f, 0f)
        }, // Sword
        {
            new Vector3(0.58f, 0.2f, 0f), new Vector3(0.58f, 0.305f, 0f), new Vector3(0.49f, 0.68f, 0f)
        }, //Axe
        {
            new Vector3(0.68f, 0.2f, 0f), new Vector3(0.68f, 0.305f, 0f), new Vector3(0.57f, 0.74f, 0f)
        }, //HammerAxe
        {
            new Vector3(0.82f, 0.2f, 0f), new Vector3(0.82f, 0.305f, 0f), new Vector3(0.68f, 0.834f, 0f)
        } //EblisTrident
    };

    private static Dictionary<string, int> no;//임시 전투력 저장소 가챠용
    #endregion

    private void Awake()
    {
        //PlayerManager의 인스턴스 인지 확인하는 부분 기존에 존재한다면 삭제 새로 인스턴스를 생성시 체크
        if (instance == null)//인스턴스가 없는지 체크
        {
            // The first instance wins. The instance is not marked DontDestroyOnLoad here, so it
            // lasts only as long as its scene.
            instance = this; //현재 개체 할당
        }
        else if (instance != this)//현재 개체가 다른개체인지 체크
        {
            //현재 개체가 instance가 아닐때 현재 개체를 삭제하고 생성자를 instance로 체크
            Debug.Log("Root! You try to make same instans! Check it Here");
            // Destroy is deferred until the end of the frame, so this duplicate still finishes
            // Awake. DontDestroyOnLoad is applied to the object that is about to be destroyed, not
            // to the surviving instance.
            Destroy(gameObject);
            DontDestroyOnLoad(gameObject);
        }
    }

    //초기화 작업 실행 코드
    IEnumerator Start()
    {
        Debug.Log("Root : PlayerManager GameObject Find"); 

        //캐릭터 GameObject의 컴포넌트 중 Animator를 받아 anim변수에 할당
        anim = GetComponent<Animator>();
        //캐릭터 GameObject의 컴포넌트 중 Rigidbody2D를 받아 rig2d변수에 할당
        rig2d = GetComponent<Rigidbody2D>();
        //캐릭터 GameObject의 컴포넌트 중 AudioSource를 받아 playerSound변수에 할당
        playerSound = GetComponent<AudioSource>();

        //GameObject.Find를 이용하여 원하는 물체를 찾을 수 있음 단 이름은 정확해야함 
        //	※가벼우나 Find,FindGameObject 등은 좋으면서 좋지 않은 문법임※
        //	-사용을 꺼리는 분은 Private GameObject object명; 등으로 해서 인스팩터 뷰 창에서 넣어주는게 편함  
        //Find와 같은 함수는 게임 실행 시작에서 단 한번 실행하거나 
        //중요 객체가 zero가 되는 상황에서만 사용됨
        //사용하지 않고 싶다면 함수 다른곳에 obejct를 받아놓은 개체를 가지고 연산하면됨
         
        //이름이 Head(임시명)인 GameObject의 CircleCollider2D를 headColl 변수로 할당
        headColl = GameObject.Find("Head").GetComponent<CircleCollider2D>();
        //이름이 Body(임시명)인 GameObject의 CircleCollider2D를 bodyColl 변수로 할당
        bodyColl = GameObject.Find("Body").GetComponent<CircleCollider2D>();
        //이름이 Leg_Other(임시명)인 GameObject의 CircleCollider2D를 regColl 변수로 할당
        regColl = GameObject.Find("Leg_Other").GetComponent<CircleCollider2D>();

        //Player의 이동중 먼지 효과를 줄 이펙트 객체를 받음 이름이 Player_WarkParticle인 GameObject를 객체로 받음
        particle_Wark = GameObject.Find("Player_WarkParticle").GetComponent<ParticleSystem>();

        // 머리쪽을 체크합니다
        headUpCheck = GameObject.Find("HeadUpCheck").transform;
        //중앙쪽을 체크합니다
        groundCheck_Center = GameObject.Find("GroundCheck_Center").transform;
        //왼쪽을 체크합니다
        groundCheck_Left = GameObject.Find("GroundCheck_Left").transform;
        //오른쪽을 체크합니다
        groundCheck_Right = GameObject.Find("GroundCheck_Right").transform;

        //이름이 Player인 GameObject의 SpriteRenderer를 playerRenderer로 받아옴
        //PlayerRenderer의 경우 착용한 장비로 인해 바뀌는 Sprite로 인해 SpriteRenderer를 받아옴
        playerRenderer = GameObject.Find("Player").GetComponent<SpriteRenderer>();

        //이름이 SwordImage1(임시명) GameObject의 SpriteRenderer를 weaponImage1변수로 받음
        weaponImage1 = GameObject.Find("SwordImage1").GetComponent<SpriteRenderer>();

        //이름이 SwordImage2(임시명) GameObject의 SpriteRenderer를 weaponImage2변수로 받음
        weaponImage2 = GameObject.Find("SwordImage2").GetComponent<SpriteRenderer>();

        //이름이 SwordImage1_Down(임시명) GameObject의 SpriteRenderer를 weaponImage1_Down변수로 받음
        weaponImage1_Down = GameObject.Find("SwordImage1_Down").GetComponent<SpriteRenderer>();

        //이름이 SwordImage2_Down(임시명) GameObject의 SpriteRenderer를 weaponImage2_Down변수로 받음
        weaponImage2_Down = GameObject.Find("SwordImage2_Down").GetComponent<SpriteRenderer>();

        //이름이 SwordImage2_Top(임시명) GameObject의 SpriteRenderer를 weaponImage2_Top변수로 받음
        weaponImage2_Top = GameObject.Find("SwordImage2_Top").GetComponent<SpriteRenderer>();

        //이름이 AttackPoint(임시명)인 GameObject의 Transform을 받음
        attackPoint = GameObject.Find("AttackPoint").GetComponent<Transform>();

        //weaponReachCenter에 bodyColl을 지정
        weaponReachCenter = bodyColl.gameObject.transform;
        // 이미지가 하나라도 보이면 안되므로 보이지 않는 상태로 수정
        weaponImage1.enabled = false;
        weaponImage2.enabled = false;
        weaponImage1_Down.enabled = false;
        weaponImage2_Down.enabled = false;
        weaponImage2_Top.enabled = false;

        //방패를 착용시 보이는 Imgae와 충돌체를 가져옴
        shieldImage = GameObject.Find("Shield1").GetComponent<SpriteRenderer>();
        shieldCollider = GameObject.Find("Shield1").GetComponent<BoxCollider2D>();

        //이벤트 처리를 위한 UIManager의 컴포넌트를 받아옴 가급적이면 Insantance로 받아옴
        ui = GameObject.Find("Canvas").GetComponent<UIManager>();

        //이벤트 처리를 위해 ItemManager의 컴포넌트를 받아옴
        im = ItemManager.instance;

        Debug.Log("Root : Problem_1");

        //객체의 인스턴스를 받아오다보면 순서가 뒤집힐때가 존재        
        //이를 방지하기 위해 PlayerStats가 null이 아닌경우 작동하도록 while문 적용
        while (true)
        {
            //플레이어의 정보가 기록된 PlayerStats의 인스턴스를 받아옴
            ps = PlayerStats.instance;
            
            if(ps != null)
            {
                Debug.Log("Root : Problem_2");
                break;
            }
            // Each wait gives the frame back, so the stats script can still run.
            yield return null;
        }

        //예외처리
        try
        {
            //저장된 플레이어의 정보를 불러오는 함수 실행
            Debug.Log("Root : Problem_3");
            // Any exception from loading the saved data is rethrown unchanged, so
            // ui.InitPlayerManager below is skipped when the load fails.
            ps.LoadData(GoogleDataManager.instance.playerInfo);
            Debug.Log("Root : Problem_4");
        }
        catch (Exception)
        {
            throw;
        }

        Debug.Log("Root : PlayerManager GameObject Find Finshed");
        // This runs last, after ps is set and the data is loaded, so the UI setup sees the loaded
        // stats.
        ui.InitPlayerManager();
    }

    void Update()
    {
        //캐릭터가 움직이는 방향이 다른 경우 도는 함수를 실행시킴
        {
            //캐릭터의 움직임이 bool형 값의 결과와 다르면 -> 캐릭터 그림이 바라보는 방향이 다르면
            //움직이는 방향에 맞게 캐릭터를 뒤집어줌
            if (moveX > 0 && !facingRight) //moveX 오른쪽이 +이므로 if (0보다 뒤에)
            {
                Flip();
            }
            else if (moveX < 0 && facingRight)
            {
                Flip();
            }
        }

        //캐릭터가 사다리인지 아닌지 땅에 있는지 아닌지 체크 
        {
            //Ladder중이 아닐때 작동되는 if문 사다리타고 빠질때 작동  
            if (!isLadder)
            {
                //캐릭터가 땅에 닿아있는지 아닌지 체크 Linecast를 이용 중앙, 왼쪽, 오른쪽 지점까지의 충돌을 체크
                {
                    // The player counts as grounded if any of the three rays, from the pivot to
                    // the center, left or right check point, hits a platform or a monster layer.
                    // This means standing on a monster also allows jumping. The check is skipped
                    // while on a ladder, because LadderOn forces grounded to true.
                    grounded = Physics2D.Linecast(transform.position,
                        groundCheck_Center.position,
                        (1 << LayerMask.NameToLayer("OnPlatform")) | (1 << LayerMask.NameToLayer("Monster")) |(1 << LayerMask.NameToLayer("NoAniMonster")))
                        || Physics2D.Linecast(transform.position,
                        groundCheck_Left.position,
                        (1 << LayerMask.NameToLayer("OnPlatform")) | (1 << LayerMask.NameToLayer("Monster")) | (1 << LayerMask.NameToLayer("NoAniMonster")))
                        || Physics2D.Linecast(transform.position,
                        groundCheck_Right.position,
                        (1 << LayerMask.NameToLayer("OnPlatform")) | (1 << LayerMask.NameToLayer("Monster")) | (1 << LayerMask.NameToLayer("NoAniMonster")));
                }
            }
        }

        //공중에 뜬 상태에서 작동되는 if문 점프를 하며 작동
        {
            // Any frame spent off the ground marks a jump, including walking off an edge. The
            // landing branch below then plays the landing sound for falls as well.
            if (!grounded)
            {
                isJumping = true;
            }
        }

        //뜬 상태에서 작동하다 땅에 내려왔을때 작동
        if (isJumping && grounded)
        {
            isJumping = false;
            anim.SetBool("Jump", false);
            JumpSound_End();
        }

        // The attack point is repositioned only while the Attack bool is set. Row index 0 is
        // sitting, 2 is looking up and 1 is standing. Sitting takes priority over looking up when
        // both are set.
        if (anim.GetBool("Attack") == true)
        {
            if (isSit == true)
            {
                // weaponReachType must be in the range 0 to 3, matching the four rows of
                // attackReachValue. Any other value throws here.
                attackPoint.localPosition = attackReachValue[weaponReachType, 0];
            }
            else if (isTop == true)
            {
                attackPoint.localPosition = attackReachValue[weaponReachType, 2];
            }
            else
            {
                attackPoint.localPosition = attackReachValue[weaponReachType, 1];
            }
        }
    }

    void FixedUpdate()
    {
        //캐릭터 소리, 애니메이션 함수 실행
        AnimationController();
        //캐릭터 좌표 실행
        CharMovement();
    }

    //첫번째 변수로 입력된 정보의 값을 이용해 분기를 나눈 후 갱신시킴 
    public void Changearmor(string typeName)
    {
        switch (typeName)
        {
			case "Leather": //typeName이 Leather 라면 클로스의 .overrideController 값 할당
                anim.runtimeAnimatorController = clothArmor;
                break;
            case "ChainArmor": //typeName이 ChainArmor 라면 클로스의 .overrideController 값 할당
                anim.runtimeAnimatorController = ironArmor;
                break;
            case "PlateArmor": //typeName이 PlateArmor 라면 클로스의 .overrideController 값 할당
                anim.runtimeAnimatorController = plateArmor;
                break;
            case "LegendArmor": //typeName이 LegendArmor 라면 클로스의 .overrideController 값 할당
                anim.runtimeAnimatorController = legendaryArmor;
                break;
            default: //아무런 값도 입력되지 않는다면 Leather(기본형) 클로스의 .overrideController 값 할당
                anim.runtimeAnimatorController = clothArmor;
                break;
        }
    }

    //캐릭터의 Animation을 담당
    //함수 종류 : 캐릭터 Move, Jump, 공격, 방어, Sit
    private void AnimationController()
    {
        //Horizontal 에 대한 애니메이션 처리
        //moveX가 이동 감도보다 높은 경우
        {
            // Joystick input inside the dead zone between -senVal_X and +senVal_X counts as no
            // movement. With the default value of 15, a moveX of 10 stops the player.
            if (Mathf.Abs(moveX) > senVal_X)//기본적으로 +, - 두 부호를 처리해야 하므로 
            {
                //대입값으로 들어온 moveX 값을 읽으면서 Move 없으면 아예 않일어남
                anim.SetBool("Move", true);

                WorkingSound();

                if (!particle_Wark.isPlaying)
                {
                    particle_Wark.Play();
                }

                // Speed is fixed by direction, not proportional to how far the stick is pushed.
                // moveSpeed is 1.5 normally and 0.5 while sitting, set in SitCheck.
                if (moveX > 0){moveFoces = moveSpeed;}
                else { moveFoces = -moveSpeed;}
            }
            else
            {
                anim.SetBool("Move", false);
                moveFoces = 0;

                if (particle_Wark.isPlaying)
                {
                    particle_Wark.Stop();
                }
            }
        }

        //Vertical에 대한 애니메이션 처리
        //moveY가 이동 감도보다 - 높은 경우
        {
            // Pushing down on a ladder descends at a fixed 0.5. Off a ladder, it crouches instead.
            if (moveY < -senVal_Y)
            {
                if (isLadder)
                {
                    anim.SetBool("Ladder", true);
                    rig2d.gravityScale = 0f;                                //사다리를 타고 중력 끄기
                    anim.SetBool("Move", true);
                    velocityY.Set(0.0f, -SETSPEED);

                    Debug.Log("Down : " + velocityY);

                    rig2d.velocity = velocityY;
                    // ladderDown stops the "up" block below from zeroing the descent velocity in
                    // the same frame, because moveY is also not above senVal_Y there.
                    ladderDown = true;
                }
                else
                {
                    anim.SetBool("Sit", true);
                    // SitCheck is called every frame in both branches, so the move speed and the
                    // head collider always follow the Sit animator bool.
                    SitCheck();
                }
            }
            else
            {
                if (isLadder)
                {
                    anim.SetBool("Ladder", true);
                    rig2d.gravityScale = 0f;                                //사다리를 타고 중력 끄기
                    anim.SetBool("Move", false);
                    velocityY.Set(0.0f, 0.0f);                              //사다리에서 떨어지지 않고 유지하기
                    rig2d.velocity = velocityY;
                    ladderDown = false;
                }
                else
                {
                    anim.SetBool("Sit", false);
                    SitCheck();
                }
                
            }
        }

        //moveY가 이동 감도보다 + 높은 경우
        {
            if (moveY > senVal_Y)
            {
                if (isLadder)
                {
                    anim.SetBool("Ladder", true);
                    rig2d.gravityScale = 0f;                                //사다리를 타고 중력 끄기
                    anim.SetBool("Move", true);
                    velocityY.Set(0.0f, SETSPEED);

                    rig2d.velocity = velocityY;
                }
                // Looking up sets the top-attack stance even while climbing, so pushing up on a
                // ladder also selects the upward attack reach.
                anim.SetBool("Attack_Top", true);
                isTop = true;

            }
            else
            {
                if (isLadder && !ladderDown)
                {
                    anim.SetBool("Ladder", true);
                    rig2d.gravityScale = 0f;                                //사다리를 타고 중력 끄기
                    anim.SetBool("Move", false);
                    velocityY.Set(0.0f, 0.0f);                              //사다리에서 떨어지지 않고 유지하기
                    rig2d.velocity = velocityY;
                }
                anim.SetBool("Attack_Top", false);
                isTop = false;
            }
        }
    }

    //캐릭터 이동을 처리하기 위한 함수
    private void CharMovement()
    {
        {
            // Only the horizontal velocity is overwritten, and the vertical part is carried over.
            // This runs after AnimationController, so a ladder's vertical velocity that was set
            // this step is kept.
            velocityX.Set(moveFoces, rig2d.velocity.y);
            rig2d.velocity = velocityX;
        }
    }

    //캐릭터 점프를 하기 위한 함수
    public void Jump()
    {
        // Vertical velocity is cleared before the impulse, so every jump reaches the same height
        // no matter whether the player was falling or rising.
        velocityX.Set(moveFoces, 0f);
        rig2d.velocity = velocityX;
        //AddForce(백터) 순모멘텀(op관련 용어) 입력된 백터 값만큼 이동
        //여기서는 백터(0f, jumpForce) y 변화주는 특수한 형태의 점프
        rig2d.AddForce(new Vector2(0f, jumpForce));
        anim.SetBool("Jump", true);

    }

    //캐릭터를 뒤집는 함수
    private void Flip()
    {
        //캐릭터를 좌우 방향에 따라여 flip을 시키는 함수
        facingRight = !facingRight;

        Vector3 theScale = transform.localScale;//현재 캐릭터의 LocalSize를 받아 임시 저장소 theScale에 할당
        // Mirroring by a negative x scale also mirrors the child colliders, the attack point and
        // the check transforms.
        theScale.x *= -1;                       //현재 x의 값에 -1을 곱해서 전환시킴
        transform.localScale = theScale;        //연산이 끝난 localSize를 캐릭터에 할당시킴
    }

    //캐릭터의 앉기를 체크하는 함수
    private void SitCheck()
    {
        //앉기를 체크할 캐릭터 Animator에 Sit 값이 true일 때 이속감소, 충돌체 스위치 작동 시킴  
        if (anim.GetBool("Sit"))
        {
            isSit = true;
            moveSpeed = SETSPEED;
            // The head collider is turned off while crouching, which lets the player fit under low
            // geometry. While passing through a one-way platform it stays off even after standing
            // up, until ColliderEventExit turns it back on.
            headColl.enabled = false;
        }
        else
        {
            isSit = false;
            moveSpeed = NOMALSPEED;
            //플레이어가 플랫폼을 통과중이 아닐때 실행
            if(passPlatform == false)
            {
                headColl.enabled = true;
            }
        }
    }

    //Use 버튼 클릭시 함수
    //문(포탈) 방당시 정보안에 gate 할당시 크리스탈 보석을 보여줌
    public void ButPress_Use()
    {
        // In the field, the Use button both opens a gate and starts an attack, because the Attack
        // bool is set either way. The gate check needs both a gate object and the "Gate" tag.
        if (ps.isVillage == false)
        {
            if(gate != null && gateTag == "Gate")
            {
                moveFoces = 0;
                Debug.Log("Enter if");
                ui.OpenGate(gate);
            }
            anim.SetBool("Attack", true);
            return;
        }
        else
        {
            if (gate != null)
            {
                //Gate의 if문은 위와 동일하나 마을 전용방식
                if (gateTag == "Gate")
                {
                    JoystickManager.instance.Reset();
                    Debug.Log("Enter if");
                    ui.OpenGate(gate);
                }
                else if (gateTag == "Shop")
                {
                    JoystickManager.instance.Reset();
                    ui.OpenShop(gate);
                }
            }
            //NPC에게 말을 걸기 위한 방식 Gate와 다름
            // An empty key list, like no list, means there is no one to talk to.
            if (dialogKey != null && dialogKey.Length > 0)
            {
                JoystickManager.instance.Reset();
                try
                {
                    if (dialogKey[0] == "QuestBoard")
                    {
                        UIManager.instance.QuestBoard();
                        return;
                    }
                    else if (dialogKey[0] == "QuestNPC")
                    {
                        UIManager.instance.QuestNPC();
                        return;
                    }
                }
                catch (UnityException)
                {
                    //Ignord
                }

                ui.ShowDiaLog(dialogKey);
            }
            
        }
    }

    //사용 버튼 뗄때 실행되는 함수
    public void ButDisableds_Use()
    {
        anim.SetBool("Attack",false);  
    }

    //방어버튼 클릭시 실행되는 함수
    public void ButPress_Shield()
    {
        // The shield can be raised only while it has durability left (CsValue above 0).
        if (ps.shield.CsValue > 0)
        {
            anim.SetBool("Defense", true);
            isShield = true;
        }
    }

    //방어버튼 뗄때 실행되는 함수
    public void ButDisableds_Shield()
    {
        anim.SetBool("Defense", false);
        isShield = false;
    }

    //점프버튼 클릭시 실행
    //애니메이션 작동 점프 역시 버튼시 공중에 뜨지 않고 막아놓은건 이상한 조작을 막아둔것
    public void ButPress_Jump()
    {
        if (GameManager.instance.isStopWindow)
        {
            return;
        }
        
        Debug.Log("Press_Jump");
        // Jumping requires being grounded and not sitting. Leaving the ladder makes gravity apply
        // again after the impulse.
        if (grounded && !isSit)
        {
            Jump();
            LadderOff();
            JumpSound_Start();
        }
    }

    //마법 버튼 클릭시 실행
    //마법 버튼은 모든 마법 버튼 하나로 처리하며
    //현재 선택된 마법에따라 연산되는 방식으로 함수 작성
    //Button예외처리: 습득한 마법이 아니거나 마법이 없을때 불발
    public void ButClicked_Magic()
    {
        if (GameManager.instance.isStopWindow)
        {
            return;
        }

        // ps.Magic_Select chooses both the branch and the prefab index in magicObject. Cases 3 to
        // 6 do nothing and spend no magic.
        switch (ps.Magic_Select)
        {
            case 0://현재 선택된 마법이 LIGHT_EFFECT 값 일때 실행
                if (ps.magic_have[0] && ps.Magic > 0)
                {
                    ps.Magic -= 1;
                    UIManager.instance.text_Magic.text = "" + ps.Magic;

                    GameObject objMagic;
                    Vector3 point_Pos = new Vector3(attackPoint.position.x,transform.position.y,0f);
                    objMagic = Instantiate(ItemDatabase.instance.magicObject[ps.Magic_Select], point_Pos, Quaternion.identity) as GameObject;
                    objMagic.SendMessage("Flip", facingRight, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case 1:
                // This magic cannot be cast in the air. Only one instance is kept: an existing one
                // is moved and reused, and a cast is refused while its isAttack flag is set, so
                // repeat casts cannot overlap. Magic is spent only after the shot.
                if (ps.magic_have[1] && ps.Magic > 0 && !isJumping)
                {
                    GameObject objMagic;
                    Vector3 point_Pos = new Vector3(transform.position.x, transform.position.y, 0f);

                    //마법을 사용할 때는 Object가 이미 존재하는 경우도 있으므로
                    //동일 Object가 없는 경우와 있는 경우 나눠서 실행해야 함 그리고 
                    //Object가 isAttack이 false일때에만 사용할 수 있도록 하여
                    //연속극 공격이 되지 않도록 설정
                    if (GameObject.Find("Magic_AmaimonObject(Clone)") == null)
                    {//Object가 없는 경우
                        objMagic = Instantiate(ItemDatabase.instance.magicObject[ps.Magic_Select], point_Pos, Quaternion.identity) as GameObject;
                    }
                    else //Object가 있는 경우
                    {
                        objMagic = GameObject.Find("Magic_AmaimonObject(Clone)");
                        if (objMagic.GetComponent<MagicAmaimon>().isAttack)
                        {
                            return;
                        }
                        objMagic.transform.position = point_Pos;
                    }

                    objMagic.SendMessage("Shot", SendMessageOptions.DontRequireReceiver);
                    Debug.Log("ps.Magic : " + ps.Magic);
                    ps.Magic = ps.Magic - 1;
                    Debug.Log("ps.Magic : " + ps.Magic);
                    UIManager.instance.text_Magic.text = "" + ps.Magic;
                }
                break;
            case 2:
                if (ps.magic_have[2] && ps.Magic > 0)
                {
                    // Magic is spent before the pool lookup, so it is always consumed once the
                    // conditions pass.
                    ps.Magic -= 1;
                    GameObject objMagic = null;
                    UIManager.instance.text_Magic.text = "" + ps.Magic;
                    Vector3 point_Pos = new Vector3(attackPoint.position.x, attackPoint.position.y, 0f);

                    //오브젝트가 이미 존재하는 경우도 있으므로
                    //동일 Object가 없는 경우와 있는 경우 나눠서 실행해야 함
                    if (GameObject.Find("JebulCutter(Clone)") == null)
                    {
                        //동일 Object가 없는 경우
                        objMagic = Instantiate(ItemDatabase.instance.magicObject[ps.Magic_Select], point_Pos, Quaternion.identity) as GameObject;
                        if (GameObject.Find("MonsterManager") == null)
                        {//Monster Manger가 없다면
                            GameObject Manager = new GameObject();
                            Manager.name = "MonsterManager";
                        }
                        // Projectiles are parented under MonsterManager, and the reuse branch
                        // below looks only there, so both paths must use the same parent.
                        objMagic.transform.parent = GameObject.Find("MonsterManager").transform;
                    }
                    else
                    {
                        //Object 카운트가 1이상일때 안쓰는 JebulCutter의 개체가 있는지 확인 
                        //null인지 체크
                        //없는지 확인 없다면 새로 생성 작동 있다면 사용하지 않는 Object를 재 사용
                        bool isObjMagicNull = false;
                        // This is a pool search. The first JebulCutter whose isWork flag is false
                        // is reused, and a new one is created only when every one of them is busy.
                        foreach(var temp in GameObject.Find("MonsterManager").GetComponentsInChildren<JebulCutter>())
                        {
                            if (temp.isWork == false)
                            {//temp의 isWork가 false라면 objMagic에 transform 값을 할당 isObjMagicNull true로 변경
                                objMagic = temp.gameObject;
                                isObjMagicNull = true;
                                break;
                            }
                        }

                        //ObjMagic 중 사용중이지 않은 Object가 없다면 
                        //새로 생성하는 연산 작동
                        if (isObjMagicNull == false)
                        {
                            objMagic = Instantiate(ItemDatabase.instance.magicObject[ps.Magic_Select], point_Pos, Quaternion.identity) as GameObject;
                            objMagic.transform.parent = GameObject.Find("MonsterManager").transform;
                        }
                    }

                    objMagic.SendMessage("Flip", facingRight, SendMessageOptions.DontRequireReceiver);
                    objMagic.SendMessage("Shot", facingRight, SendMessageOptions.DontRequireReceiver);
                    // The position is set after Flip and Shot, so a reused object is moved to the
                    // attack point. The Shot message itself arrives while the object is still at
                    // its old position.
                    objMagic.transform.position = point_Pos;
                }
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
        }
    }

    //캐릭터가 사다릴를 올라타면 불리는 함수
    public void LadderOn()
    {
        {
            isLadder = true;
            anim.SetBool("Ladder", true);
            // Entering a ladder counts as grounded, so the player can jump off it. Gravity is
            // switched off and velocity is zeroed, so the player hangs in place.
            grounded = true;
            isJumping = false;
            anim.SetBool("Jump", false);
            rig2d.gravityScale = 0f;
			velocityX.Set(0,0);
			rig2d.velocity = velocityX;
        }
    }

    //캐릭터가 사다릴를 내려갈때 불리는 함수
    public void LadderOff()
    {
        //LadderOn과 반대 정보들을 입력
        isLadder = false;
        anim.SetBool("Ladder", false);
        // This always restores a gravity scale of 1, whatever the value was before LadderOn.
        rig2d.gravityScale = 1f;
    }

    //Player가 Collider와 충돌시 입력된 Collider의 정보값에 태그값에 따라 분기함 
    //충돌을 진행한 개체의 파츠 정보와 충돌 정보가 들어옴
    //Collider의 특징 중 collider가 충돌하면 코드에서의 충돌 작동
    public void ColliderEventEnter(string partName, Collision2D coll)
    {
        //부딧힌 객체의 태그로 분기
        //Supplise(포션), 무기, 방어구, 방패, 이벤트
        if(coll.gameObject.tag == "Supplies" || coll.gameObject.tag == "Weapon" || coll.gameObject.tag == "Armor" || coll.gameObject.tag == "Shield" || coll.gameObject.tag == "Event")
        {
            if (coll.gameObject == null)
            {
                //충돌한 객체에 GameObject가 Null일 시 종료
                return;
            }

            //조건이 맞을때 인벤토리로 들어가도록 ItemManger 클레스 함수를 사용함 
            im.SetItem(coll.gameObject.tag, coll.gameObject.name);

            ui.ShowMsgGetItem(coll.gameObject.name);
            Destroy(coll.gameObject, 0);

            //아이템을 습득했을시 해당 정보 변동 Save 시킴
            SaveManager.instance.Save();
        }
        else if (coll.gameObject.tag == "Thorn")
        {
            //가시에 닿았을 시 JumpPower의 연산을 작동시킴
            if (isCoolTime == false)
            {
                // The thorn bounce happens only while the player is not invulnerable, so a player
                // standing on thorns during cooldown is not bounced again. Damage grows with
                // level: level 3 takes 13.
                Jump();
            }
            SoundManager.instance.SoundEffect("Thorn");
            TakeThornDamage(10+ps.Level);
        }
        else if (coll.gameObject.tag == "Coin")
        {
            //플레이어가 코인에 충돌했을때 플레이어에게 표시하기 위한 해당 코인의 값을 플레이어 Gold에 대입후 Up텍스트 상승 시킴
            ps.Gold += coll.gameObject.GetComponent<Coin>().coinValue;
            UIManager.instance.SystemMsg("" + coll.gameObject.GetComponent<Coin>().coinValue + " Gold");
            //코인에 충돌 Collider를 끔
            coll.gameObject.GetComponent<Coin>().CoinOff();

            // With artifact slot 5, each coin gives one extra gold.
            if (ps.artifact[5] == true)
            {
                ps.Gold += 1;
            }
        }
        else if (coll.gameObject.tag == "Map_Out")
        {//콜라이더에 Map_Out태그가 체크되는 경우 실행
            Debug.Log("Player Out");
            // Falling out of the map triggers a jump instead of death. This bounce ignores
            // grounded.
            Jump();

        }

        //PlatformEffector2D를 가지고 있는 Body 파츠 중 JumpEvent작동시 충돌체 작동 체크
        //점프중에 플랫폼과 충돌체가 겹치면 작동함
        if (partName == "Body" && isJumping == true && coll.gameObject.GetComponent<PlatformEffector2D>() != null)
        {
            //bool형 값과 Collider 전환을 이용해 충돌 체크하는 코드 점프시 작동
            passPlatform = true;
            headColl.enabled = false;
        }
    }

    //Player의 몸에 있는 Collider중 BODY,나 Head,Leg_Other,Body 파츠에 Collider가 충돌체가 떨어진 Collider의 태그 정보와
    //충돌한 파츠의 부분을 체크해줌
    public void ColliderEventExit (string partName, Collision2D coll)
    {
        //나갔을때에는 충돌체가 체크되는 if문 제한 조건이 없음
        //PlatformEffector2D를 가지고 있는 Body 파츠의 Collider가 떨어진 경우
        //점프 후 플랫폼 이동으로 인해 발생하는 오류에 대해 처리
        {
            if (partName == "Body" && coll.gameObject.GetComponent<PlatformEffector2D>() != null)
            {
                //bool형 값과 Collider 전환을 이용해 충돌 체크하는 코드
                passPlatform = false;
                headColl.enabled = true;
            }
        }
    }

    //TriggerEventEnter(string,gameObject)
    //캐릭터가 트리거들과 충돌했을 시 함수 TriggerEventEnter에게 해당 태그의 object가 충돌했음을 알려줌
    //부분이 아니라면 반응을 하지 않으므로 충돌시 하나하나 체크해서 작동
    public void TriggerEventEnter(string partName, Collider2D collider)
    {
        //사다리 태그와 충돌하면 사다리 타기 상태로 전환
        if (collider.gameObject.tag == "Ladder")
        {
            LadderOn();
        }
    }

    //콜라이더에서 벗겼을 경우 작용
    public void TriggerEventExit(string partName, Collider2D collider)
    {
        if (collider.gameObject.tag == "Ladder")
        {
            LadderOff();
        }
        
    }

    //TakeThornDamage(int)
    //캐릭터가 가시와 충돌시 ColliderEventEnter 메소드를 통해 해당 함수가 호출
    public void TakeThornDamage(int dameage)
    {
        //캐릭터의 무적판정,캐릭터의 사망판정, UIManager의 object 이름에 따른 작동 제한 조건을 if문으로 제한
        if(isCoolTime || isPlayerDead || GameObject.Find("LoadingImage"))
        {
            return;
        }

        //각종 조건중 하나라도 trute 판정일 경우 false방지하기 위한 처리 
        {
            isCoolTime = true;
            // CoolTimeReset ends the invulnerability and clears the red tint after coolTime
            // seconds, 0.4 by default.
            Invoke("CoolTimeReset", coolTime);
            ps.Health -= dameage;
            GetComponent<SpriteRenderer>().color = Color.red;

            //캐릭터의 Hp가 0이 되거나 작아질 경우 실행
            if (ps.Health <= 0)
            {
                //캐릭터가 죽었을때 실행시킴
                PlayerDead();
            }
        }
    }

    //TakeMissileDamage(int)
    //캐릭터가 발사체에 맞았을 때 받는 데미지 처리함수
    public void TakeMissileDamage(int dameage)
    {
        //캐릭터의 무적판정,캐릭터의 사망판정, UIManager의 object 이름에 따른 작동 제한 조건을 if문으로 제한
        if (isCoolTime || isPlayerDead || GameObject.Find("LoadingImage"))
        {
            return;
        }

        isCoolTime = true;
        Invoke("CoolTimeReset", coolTime);

        if (isShield)
        {
            // Missiles ignore DEF. While shielding, only the shield takes damage, a quarter of it,
            // with integer division: 10 damage removes 2 durability and no health.
            dameage = dameage / 4;
            ps.shield.CsValue -= dameage;
            if (ps.shield.CsValue < 0)
            {
                ps.shield.CsValue = 0;
                ButDisableds_Shield();
            }
        }
        else
        {
            ps.Health -= dameage;
            GetComponent<SpriteRenderer>().color = Color.red;

            if (ps.Health <= 0)
            {
                PlayerDead();
            }
        }
    }

    //TakeDamage(int)
    //캐릭터가 받는 데미지 처리함수
    public void TakeDamage(int dameage)
    {
        //캐릭터의 무적판정,캐릭터의 사망판정, UIManager의 object 이름에 따른 작동 제한 조건을 if문으로 제한
        if (isCoolTime || isPlayerDead || GameObject.Find("LoadingImage"))
        {
            return;
        }

        isCoolTime = true;
        Invoke("CoolTimeReset", coolTime);

        // Defense is subtracted first, with a floor of 1, so every hit does at least 1 damage. DEF
        // includes the shield only while the shield has durability or artifact slot 1 is owned.
        dameage = dameage - DEF();
        if (dameage <= 0)
        {
            dameage = 1;
        }

        if (isShield)
        {
            // Shield damage is halved and then split by shield type, using integer math. Example:
            // 9 damage becomes 4. A RoundShield then loses 2 durability and 1 health, and a
            // SquaresShield loses 3 durability and 0 health. Large and Legend shields absorb all
            // of it, and an unlisted type takes no damage at all.
            dameage = dameage / 2;
            //방패의 형태에 따른 방어력 적용 %단위 대미지 처리
            if (ps.shield.Type == "RoundShield")
            {
                ps.shield.CsValue -= dameage * 60/100;
                ps.Health -= dameage * 40/100;
            }
            else if (ps.shield.Type == "SquaresShield")
            {
                ps.shield.CsValue -= dameage * 80/100;
                ps.Health -= dameage * 20/100;
            }
            else if (ps.shield.Type == "LargeShield" || ps.shield.Type == "LegendShield")
            {
                ps.shield.CsValue -= dameage;
            }

            // A shield driven below zero is clamped to 0 and lowered, which also clears isShield.
            if (ps.shield.CsValue < 0)
            {
                ps.shield.CsValue = 0;
                ButDisableds_Shield();
            }
        }
        else
        {
            ps.Health -= dameage;
            GetComponent<SpriteRenderer>().color = Color.red;
        }
        GoogleDataManager.instance.Achievement("TakeDamage");

        if (ps.Health <= 0)
        {
            PlayerDead();
        }
    }

    //CoolTimeReset()
    //Invoke를 통해 coolTime변수의 값만큼 지난 뒤 무적판정을 해제
    private void CoolTimeReset()
    {
        isCoolTime = false;
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    //Attack()
    //AnimationEvent를 이용하여 캐릭터의 애니메이션 작동 순간 실행되는 이벤트 함수 호출
    public void Attack()
    {
        AttackSound();
        //캐릭터 중심부에서 캐릭터 무기 끝까지가 공격 사정권이
        //Linecast메소드를 이용하여 사정권 내부에 몬스터가 있는지 체크 있다면 몬스터의 콜라이더 판정을 가져옴 
        if (Physics2D.Linecast(weaponReachCenter.position, attackPoint.position,
                LayerMask.GetMask("Monster")))
        {
            // The linecast is run a second time to read the hit. It returns the first
            // Monster-layer collider along the line from the body center to the attack point.
            targetMonster = Physics2D.Linecast(weaponReachCenter.position, attackPoint.position,
                LayerMask.GetMask("Monster")).collider.gameObject;

            //Monster의 태그 값에 따른 함수 이동
            if (targetMonster.tag == "NoAniMonster")
            {
                // Monsters tagged NoAniMonster receive damage by message. All others must have a
                // MonsterBehavior component.
                targetMonster.SendMessage("GetDamage",ATK());
            }
            else
            {
                targetMonster.GetComponent<MonsterBehavior>().GetDamage(ATK());
            }
        }
    }

    public void WinEvent()
    {
        ui.OffController();
        // Time.timeScale is reset to 1 so the win animation and the Invoke timers run even if the
        // game had been paused.
        Time.timeScale = 1;
        JoystickManager.instance.Reset();
        SoundManager.instance.SoundEffect("Fanfare");
        anim.SetTrigger("Win");
    }

    //WinEventFinshed()
    //캐릭터 승리 모션 종료 후 이벤트 진행도에 따라 얻은 마법을 보여줌
    public void WinEventFinshed()
    {
        Debug.Log("Finshed");
        ui.OnController();
        // A dungeon boss grants no magic, so its win shows none, whatever the EventFlow.
        if (ps.Stage == "Dungeon")
            return;
        // EventFlow values of 5, 10 and 15 grant different magic. Each one spawns the prefab of
        // that new spell (0, 1 or 2), whatever magic is selected, as a demonstration of it.
        if (ps.EventFlow == 5)
        {
            ui.ShowMsg("GetLeviathan");
            GameObject objMagic;
            Vector3 point_Pos = new Vector3(attackPoint.position.x, transform.position.y, 0f);

            objMagic = Instantiate(ItemDatabase.instance.magicObject[0], point_Pos, Quaternion.identity) as GameObject;

            objMagic.SendMessage("Flip", facingRight, SendMessageOptions.DontRequireReceiver);
            SaveManager.instance.Save();
            GoogleDataManager.instance.Event("Player", PlayerStats.instance.Stage, "Kill Reviathan", 1);
            return;
        }
        else if (ps.EventFlow == 10)
        {
            ui.ShowMsg("GetAmaimon");
            GameObject objMagic;
            Vector3 point_Pos = new Vector3(transform.position.x, transform.position.y, 0f);

            //마법을 사용할 때는 Object가 이미 존재하는 경우도 있으므로
            //동일 Object가 없는 경우와 있는 경우 나눠서 실행해야 함
            if (GameObject.Find("Magic_AmaimonObject(Clone)") == null)
            {
                objMagic = Instantiate(ItemDatabase.instance.magicObject[1], point_Pos, Quaternion.identity) as GameObject;
            }
            else
            {
                objMagic = GameObject.Find("Magic_AmaimonObject(Clone)");
                objMagic.transform.position = point_Pos;
                if (objMagic.GetComponent<MagicAmaimon>().isAttack)
                {
                    return;
                }
            }

            objMagic.SendMessage("Shot", SendMessageOptions.DontRequireReceiver);
            return;
        }
        else if (ps.EventFlow == 15)
        {
            ui.ShowMsg("GetJebulCutter");
            GameObject objMagic = null;
            UIManager.instance.text_Magic.text = "" + ps.Magic;
            Vector3 point_Pos = new Vector3(attackPoint.position.x, attackPoint.position.y, 0f);

            //오브젝트가 이미 존재하는 경우도 있으므로
            //동일 Object가 없는 경우와 있는 경우 나눠서 실행해야 함
            if (GameObject.Find("JebulCutter(Clone)") == null)
            {
                objMagic = Instantiate(ItemDatabase.instance.magicObject[2], point_Pos, Quaternion.identity) as GameObject;
                if (GameObject.Find("MonsterManager") == null)
                {//Monster Manger가 없다면
                    GameObject Manager = new GameObject();
                    Manager.name = "MonsterManager";
                }
                objMagic.transform.parent = GameObject.Find("MonsterManager").transform;
            }
            else
            {
                //Object 카운트가 1이상일때 안쓰는 JebulCutter의 개체가 있는지 확인 
                //null인지 체크
                //없는지 확인 없다면 새로 생성 작동 있다면 사용하지 않는 Object를 재 사용
                bool isObjMagicNull = false;
                foreach (var temp in GameObject.Find("MonsterManager").GetComponentsInChildren<JebulCutter>())
                {
                    if (temp.isWork == false)
                    {//temp의 isWork가 false라면 objMagic에 transform 값을 할당 isObjMagicNull true로 변경
                        objMagic = temp.gameObject;
                        isObjMagicNull = true;
                        break;
                    }
                }

                //ObjMagic 중 사용중이지 않은 Object가 없다면 
                //새로 생성하는 연산 작동
                if (isObjMagicNull == false)
                {
                    objMagic = Instantiate(ItemDatabase.instance.magicObject[2], point_Pos, Quaternion.identity) as GameObject;
                    objMagic.transform.parent = GameObject.Find("MonsterManager").transform;
                }
            }

            objMagic.SendMessage("Flip", facingRight, SendMessageOptions.DontRequireReceiver);
            objMagic.SendMessage("Shot", facingRight, SendMessageOptions.DontRequireReceiver);
            objMagic.transform.position = point_Pos;
        }
    }
    //공격력을 연산하여 return하는 함수
    //착용한 무기에 따른 옵션을 불러오고
    //착용시 +효과를 받아오는 함수
    public int ATK()
    {
        int currentAtk = 0;
        currentAtk += ps.Player_Base_ATK;
        if (ps.weapon.IsUse)
        {
            currentAtk += ps.weapon.ItemValue;

            // Each attack that goes through ATK uses up one point of the weapon's extra durability
            // for +1 attack. Computing the value therefore changes state, so calling ATK twice
            // costs two points.
            if (ps.weapon.CsValue > 0)
            {
                ps.weapon.CsValue--;
                currentAtk += 1;
            }
        }

        return currentAtk;
    }

    //방어력을 연산하여 return하는 함수
    //착용한 방어구, 방패에 따른 옵션을 불러옴
    //if문을 통해 내구도 처리
    public int DEF()
    {
        int currentDef = 0;
        currentDef += ps.Player_Base_DEF;
        if (ps.armor.IsUse)
        {
            currentDef += ps.armor.ItemValue;
        }
        if (ps.shield.IsUse)
        {
            if (ps.shield.CsValue > 0 || ps.artifact[1] == true)
            {
                currentDef += ps.shield.ItemValue;
            }
        }

        return currentDef;

    }

    //레벨업할 시 UIManager에게 Player의 Size가 변경되었음을 전달해줌
    public void PlayerLevelUp()
    {
        GameObject.Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().Play();
        SoundManager.instance.SoundEffect("LevelUp");
        UIManager.instance.HealthGaugeUISize();
        SaveManager.instance.Save();
    }

    //발자국 소리 재생
    private void WorkingSound()
    {
        //현재 재생중인 소리가 없다면 
        //AudioSource의 playerSound.isPlaying의 값이 Flase인 경우에만 Clip에 넣은 오디오를 발생시키는 로직 실행
        //ture, false 전환을 이용하여 두가지 다른 사운드를 발생시키는 로직 실행 
        if (!playerSound.isPlaying && grounded)
        {
            /*
             * 땅을 걸어다닐 때만
             * 플레이 해준다.
             * 발자국 소리를 내기 위해 사운드를 변수에 담아서
             * 두 사운드를 번갈아가면서 재생해준다.
             */
            if (moveSoundTurn)
            {
                playerSound.clip = sound_Move1;
                moveSoundTurn = !moveSoundTurn;
            }
            else
            {
                playerSound.clip = sound_Move2;
                moveSoundTurn = !moveSoundTurn;
            }
            playerSound.Play();

        }
    }

    // 점프 효과 재생
    void JumpSound_Start()
    {
        playerSound.clip = sound_Jump_Start;
        playerSound.Play();
    }
    //점프 이벤트가 끝날 때 착지 소리 발생
    void JumpSound_End()
    {
        //점프 효과를 재생하고 플레이어가 땅을 밟았을 때 소리
        if (playerSound.clip != sound_Jump_End)
        {
            playerSound.clip = sound_Jump_End;
            playerSound.Play();
        }
    }

    //공격 효과 재생
    void AttackSound()
    {
        if (ps.weapon.IsUse) //무기를 장착하고 있다면 스윙 하는 소리 재생
        {
            playerSound.clip = sound_Attack;
            playerSound.Play();
        }
        else //무기가 없을 때 공격하면 주먹을 날리는듯한 소리 재생
        {
            playerSound.clip = sound_Attack_NoWeapon;
            playerSound.Play();
        }
    }

    //캐릭터 사망 조건 변수및 함수의 작동범위 제어
    public void PlayerDead()
    {
        ui.OffController();
        JoystickManager.instance.Reset();
        Time.timeScale = 1;
        isPlayerDead = true;
        anim.SetBool("Attack", false);
        GameObject.Find("BGM").GetComponent<AudioSource>().Stop();
        SoundManager.instance.SoundEffect("GameOver");
        anim.SetTrigger("Die"); //애니메이션 "Die"로 변경
        // With a kinematic body, gravity and collisions no longer move the corpse. PlayerRevive
        // reverses this.
        rig2d.isKinematic = true;   //사망 후 캐릭터 물리 효과 제거용 Kinematic
        ButDisableds_Shield();    //방어 중이라면 방어 취소
        rig2d.velocity = velocityX;
        // The final velocity is zero. The assignment just above is overwritten by this one, and
        // isKinematic was already set, so the body stops moving on death.
        rig2d.velocity = Vector2.zero; //플레이어가 사망 후 1초 정도 날라가는 문제 해결
        GoogleDataManager.instance.Achievement("Dead");
        //사망 시 경험치는 보관 후 0으로, 골드는 절반을 잃음
        PlayerStats.instance.LostExp = PlayerStats.instance.Exp;
        PlayerStats.instance.Exp = 0;
        // The lost half is rounded and taken off the gold, so the two parts add up to the old
        // amount. Example: 7 gold gives Player_Lost_Gold 4 and leaves Gold 3, so a revive brings
        // back 7.
        PlayerStats.instance.Player_Lost_Gold = Mathf.Round((float)PlayerStats.instance.Gold / 2f);
        PlayerStats.instance.Gold -= PlayerStats.instance.Player_Lost_Gold;
        // The revive prompt is delayed by five seconds. Time.timeScale is set to 1 above, so the
        // Invoke timer runs even if the game had been paused.
        Invoke("AskRevive", 5);//5초 후 AskRevive()호출
        GoogleDataManager.instance.Event("Player", PlayerStats.instance.Stage, "Dead", 1);
    }

    //캐릭터 부활 시 UIManager호출 함수
    public void AskRevive()
    {
        ui.AskRevive();
    }

    //사망 처리한 변수
    public void PlayerRevive()
    {
        anim.SetTrigger("Reset"); //애니메이션 "Reset"으로 전환
        rig2d.isKinematic = false; //Kinematic 설정 취소

        //캐릭터 부활 때 경험치가 전부 사라지기 때문에 저장한 경험치 재적용
        PlayerStats.instance.Diamond -= 5;
        // This restores the values that PlayerDead stashed and then zeroes the stash, so calling
        // revive a second time adds no more experience or gold.
        PlayerStats.instance.Exp = PlayerStats.instance.LostExp;
        PlayerStats.instance.LostExp = 0;
        PlayerStats.instance.Gold += PlayerStats.instance.Player_Lost_Gold;
        PlayerStats.instance.Player_Lost_Gold = 0;
        ps.Health = ps.HealthMax; //채력을 최대치로 설정

        GameObject.Find("BGM").GetComponent<AudioSource>().Play();
        ui.OnController();

        GameObject.Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().Play();
        SoundManager.instance.SoundEffect("Revive");
        GetComponent<SpriteRenderer>().color = Color.yellow;
        GoogleDataManager.instance.Event("Player", PlayerStats.instance.Stage, "Revive", 1);
        // isPlayerDead stays true for five seconds after revival. All three damage methods return
        // early while it is set, so this window works as the post-revive invulnerability, and the
        // yellow tint marks it.
        Invoke("ReviveAfter", 5);
    }

    //5초 동안 무적 상태 해제
    private void ReviveAfter()
    {
        isPlayerDead = false;
        GetComponent<SpriteRenderer>().color = Color.white;
    }

}
