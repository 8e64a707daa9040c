/*
 * Runs the in-game HUD and pop-up windows for a Unity 2D game through one singleton reached by
 * UIManager.instance. Awake caches scene UI objects by name, and Start waits for PlayerStats
 * before it fills the gauges and buttons, which Update then refreshes each frame. Gate touches go
 * through OpenGate, which handles key locks, opens a confirmation window whose answer sits in
 * eventWindowAnswer until EventWindow_Yes or EventWindow_No reads it, or hands a destination name
 * to SaveManager.Save behind a loading image. Menus, shops, quests and dialogs pause play with
 * OffController and resume it with OnController, which also rebuilds the HUD.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Text;

/// <summary>
/// Only one instance is kept per run; other scripts reach it through the static instance field, and
/// it also calls itself that way in a few places.
/// </summary>
public class UIManager : MonoBehaviour
{
    private JoystickManager jm;
    public PlayerManager pm;
    /// <summary>
    /// Update, HealthGaugeUISize, But_Setup_Attack and OnController read ps without a null check,
    /// so ps must be assigned in the Inspector or filled by Start before they run.
    /// </summary>
    public PlayerStats ps;
    private GameObject controlPanel;

    /// <summary>
    /// UILink overwrites this Inspector value with the scene object named Panel_Menu.
    /// </summary>
    public GameObject panel_Menu; // 메뉴판

    private GameObject obj_menu;

    private GameObject panel_Money;
    private GameObject panel_Shop;
    public GameObject obj_Attack;
    public GameObject obj_Jump;
    public GameObject obj_Magic;
    public GameObject obj_Shield;
    private EventTrigger event_Attack;
    private EventTrigger event_Jump;
    private EventTrigger event_Magic;
    private EventTrigger event_Shield;

    public static UIManager instance = null;

    /// <summary>
    /// ShowLoadingImage picks index 0 to 5 at random, so this array needs at least six sprites.
    /// </summary>
    public Sprite[] loadingImage;

    /// <summary>
    /// This is the delay in seconds before HideMsg. Invoke counts scaled time, so the delay does
    /// not run out while Time.timeScale is 0.
    /// </summary>
    private float showMsgTime = 2f;

    private Image image_Attack;
    private Image image_Magic;
    private Image image_Shield;
    private Text text_Attack;
    public Text text_Magic;
    private Text text_Shield;
    /// <summary>
    /// The But_Setup_ methods use index 0 for Use, 1 for Attack, 2 for Enter and 3 for Talk, so
    /// this array needs four entries.
    /// </summary>
    public Sprite[] icon_Use;
    /// <summary>
    /// This array is indexed by PlayerStats.Magic_Select, and icon_Shield below is indexed by
    /// shield.ItemNumber, so each array must cover every value those fields can take.
    /// </summary>
    public Sprite[] icon_Magic;
    public Sprite[] icon_Shield;

    //플레이어 작동 메세지 오브젝트 (메세지 내용과 메세지 대상은 스크립트로 불러오기)
    private Image showMsg; //메세지 시작
    private UILocalize showText;
    //플레이어 대상 다이어로그 오브젝트
    private Image showDialog; //대화창 시작
    private Text showDialogText;
    private UILocalize showDialogLocalize;
    //메인 코멘트
    public UILocalize MainMsg;
    //다이얼로그 시작전 값 초기화(외부 스크립트로부터 초기화)
    public string[] dialogKey;
    /// <summary>
    /// This is the position in dialogKey of the next line to show. It must be 0 when a dialog
    /// starts, and only the closing branch of DiaLogTouch sets it back to 0.
    /// </summary>
    public int dialogKeyIndex = 0;
    /// <summary>
    /// AskWindow sets this value and the Yes and No handlers branch on it. It is not cleared when
    /// the window closes, so it keeps the last question until the next AskWindow.
    /// </summary>
    private string eventWindowAnswer = string.Empty;
    //이벤트 메세지 창
    private GameObject EventWindow;
    /// <summary>
    /// This holds the locked gate waiting for a diamond payment in EventWindow_Yes.
    /// ShowADAndOpenGate also writes here while it looks up gates by name.
    /// </summary>
    private GameObject gate;

    private Text text_Level;
    private GameObject obj_healthGauge;
    private Slider healthGauge;
    //여기 아래에 쉴드 체력과 관련된 오브젝트가 있음
    private GameObject obj_ShieldGauge;
    private Slider shieldGauge;
    //로딩 이미지
    public GameObject loadingImg;
    public UILocalize loadingMsg;
    private Slider expGauge;

    //퀵슬롯관련
    public bool quickSlot_PressOn = false;
    /// <summary>
    /// This counts the seconds the quick-slot button has been held. Above 1 second the list opens,
    /// and UseQuickBut resets the count to 0 on release.
    /// </summary>
    public float quickSlot_PressTime = 0;
    /// <summary>
    /// This is the item name the quick button uses. Set_QuickSlot replaces it, and so does
    /// ResetQuickSlot from PlayerPrefs key "SetQuickSlot".
    /// </summary>
    public string quick_SelectNeme = "Powder";
    //퀘스트관련
    public GameObject panel_Quest;
    //카메라조정
    private Camera playerCamera;
    private SpriteRenderer backImage;
    //스크롤 배경이미지
    private float zoomSize = 0.2f;
    /// <summary>
    /// MapZoomOut sets the size of this culling area to 30 by 24, and ZoomIn sets it back to 15 by
    /// 12 when the zoom-in finishes.
    /// </summary>
    private BoxCollider2D cullingBox;
    private Vector2 cullingSize;

    #region [퀵슬롯 관련]
    public GameObject quick_List;
    /// <summary>
    /// This is true while the quick-item list is open. It makes the release that follows a long
    /// press skip item use, so the player can pick from the list.
    /// </summary>
    public bool isList = false;
    public GameObject[] quickIconList;
    public Image quick_SelectIcon;
    public Text quick_SelectItemCount;

    public GameObject magicQuick_List;
    /// <summary>
    /// This plays the same role for the magic list: while it is true, UseMagicBut does not cast.
    /// </summary>
    public bool isMagicQuickList = false;
    public GameObject[] magicQuickIconList;
    public bool isPressMagicBut = false;
    public float pressMagicButTime = 0f;
    #endregion

    /// <summary>
    /// A duplicate instance destroys its own GameObject. UILink runs here in Awake so the cached
    /// references exist before any Start method uses them.
    /// </summary>
    private void Awake()
    {
        Debug.Log("Root : UIManager GameObject Find");
        if (instance == null)
            instance = this;
        else if (instance != this)
        {
            Debug.Log("Root! You try to make same instans! Check it Here");
            Destroy(this.gameObject);
            DontDestroyOnLoad(this.gameObject);
        }
        UILink();
    }

    private IEnumerator Start()
    {
        // The menu panel stays on screen while the loop waits for PlayerStats. CloseMenu_NoSound
        // hides it again once setup is done.
        panel_Menu.SetActive(true);
        while (true)    //플레이어 스태거에서 초기화될 때까지 기다림
        {
            // An unassigned ps is taken from the stats instance; each wait gives the frame back.
            if (ps == null)
                ps = PlayerStats.instance;
            if (ps != null)
            {
                InitUI();
                break;
            }
            yield return null;
        }
        // CloseMenu_NoSound also runs OnController, which calls InitUI and UISetup, so the HUD is
        // filled from PlayerStats as soon as it exists.
        CloseMenu_NoSound();
        Debug.Log("Root : UIManager GameObject Finshed");
    }

    /// <summary>
    /// 코드에서 불러와지는 버튼 및 자주 호출되는 오브젝트
    /// </summary>
    void UILink()
    {
        // GameObject.Find only returns active objects, so every name looked up here must exist and
        // be active at Awake. If a name is missing, the GetComponent call on the null result
        // throws.
        controlPanel = GameObject.Find("Controller");
        panel_Menu = GameObject.Find("Panel_Menu");
        obj_menu = GameObject.Find("But_Menu");
        obj_Attack = GameObject.Find("But_Attack");
        obj_Magic = GameObject.Find("But_Magic");
        obj_Shield = GameObject.Find("But_Shield");
        obj_Jump = GameObject.Find("But_Jump");
        panel_Money = GameObject.Find("Panel_Money");
        image_Attack = GameObject.Find("Icon_Attack").GetComponent<Image>();
        image_Magic = GameObject.Find("Icon_Magic").GetComponent<Image>();
        image_Shield = GameObject.Find("Icon_Shield").GetComponent<Image>();
        text_Attack = GameObject.Find("Text_Attack").GetComponent<Text>();
        text_Magic = GameObject.Find("Text_Magic").GetComponent<Text>();
        text_Shield = GameObject.Find("Text_Shield").GetComponent<Text>();

        showMsg = GameObject.Find("Image_ShowMsg").GetComponent<Image>();
        showText = GameObject.Find("Text_ShowMsg").GetComponent<UILocalize>();
        Debug.Log("Root : UIProblem_1");
        showDialog = GameObject.Find("Image_Dialog").GetComponent<Image>();
        showDialogText = GameObject.Find("Text_Dialog").GetComponent<Text>();
        showDialogLocalize = GameObject.Find("Text_Dialog").GetComponent<UILocalize>();
        text_Level = GameObject.Find("Text_Level").GetComponent<Text>();
        MainMsg = GameObject.Find("MainMsg").GetComponent<UILocalize>();

        obj_healthGauge = GameObject.Find("HealthGauge");
        healthGauge = obj_healthGauge.GetComponent<Slider>();
        obj_ShieldGauge = GameObject.Find("ShieldGauge");
        shieldGauge = obj_ShieldGauge.GetComponent<Slider>();

        panel_Shop = GameObject.Find("Panel_Shop");

        EventWindow = GameObject.Find("Message_Event_Window");
        obj_BossHealthGauge = GameObject.Find("BossHealthGauge");

        obj_GameStop_Panel = GameObject.Find("GameStop_Panel");

        expGauge = GameObject.Find("ExpGauge").GetComponent<Slider>();

        playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        backImage = GameObject.Find("ScrollImage").GetComponent<SpriteRenderer>();
        // All lookups happen before the hiding calls below because Find cannot see an object once
        // it is deactivated.
        cullingBox = GameObject.Find("PlayerCullingArea").GetComponent<BoxCollider2D>();
        //boss체력[공유]
        obj_BossHealthGauge.SetActive(false);
        //메세지창[공유]
        showMsg.enabled = false;
        showText.enabled = false;
        //보스전 대사&이벤트 메세지창[공유]
        showDialog.enabled = false;
        showDialogText.enabled = false;
        //이벤트 메세지 창[공유]
        EventWindow.SetActive(false);
        //게임 정지 창
        obj_GameStop_Panel.SetActive(false);
        //퀘스트 판넬 초기화
        panel_Quest.SetActive(false);
    }

    /// <summary>
    /// This caches PlayerManager.instance in pm. It has to be called from outside after that
    /// singleton exists.
    /// </summary>
    public void InitPlayerManager()
    {
        pm = PlayerManager.instance;
    }

    /// <summary>
    /// This sizes the health bar to the player's level and resets the attack button to its default.
    /// Start and OnController both call it.
    /// </summary>
    private void InitUI()
    {
        HealthGaugeUISize();

        But_Setup_Attack();
    }

    /// <summary>
    /// This copies health, experience, the magic button and the shield state from
    /// PlayerStats.instance into the HUD. The per-frame work in Update only keeps the values
    /// current.
    /// </summary>
    public void UISetup()
    {
        Debug.Log("UISetup 시작");
        healthGauge.value = PlayerStats.instance.Health;
        healthGauge.maxValue = PlayerStats.instance.HealthMax;

        // The magic button appears only when the first magic_have entry is true, and its text
        // shows the current Magic count.
        if (PlayerStats.instance.magic_have[0])
        {
            obj_Magic.SetActive(true);
            image_Magic.sprite = icon_Magic[PlayerStats.instance.Magic_Select];
            text_Magic.text = "" + PlayerStats.instance.Magic;
        }
        else
        {
            obj_Magic.SetActive(false);
        }

        // An equipped shield shows both the gauge, sized by shield type, and the shield button
        // with the shield's icon.
        if (PlayerStats.instance.shield.IsUse)
        {
            obj_ShieldGauge.SetActive(true);
            ShieldGaugeUISize(PlayerStats.instance.shield.Type);
            obj_Shield.SetActive(true);
            image_Shield.sprite = icon_Shield[PlayerStats.instance.shield.ItemNumber];
        }
        else
        {
            obj_ShieldGauge.SetActive(false);

            obj_Shield.SetActive(false);
        }

        But_Setup_Attack();

        expGauge.maxValue = (float)PlayerStats.instance.MaxExp;
        expGauge.value = (float)PlayerStats.instance.Exp;

        Debug.Log("UISetup 완료");
    }

    /// <summary>
    /// The bar grows one unit wider per level and keeps its height. For example, Level 10 gives a
    /// width of 255 + 10 = 265.
    /// </summary>
    public void HealthGaugeUISize()
    {
        Vector2 size;
        size = obj_healthGauge.GetComponent<RectTransform>().sizeDelta;
        size.Set(255 + ps.Level, size.y);
        obj_healthGauge.GetComponent<RectTransform>().sizeDelta = size;

        // The maximum follows HealthMax so a level-up that raises the maximum fills the wider bar
        // correctly.
        healthGauge.maxValue = ps.HealthMax;
    }

    /// <summary>
    /// The width depends only on the type string, and an unknown type keeps the default of 150. For
    /// example, "LargeShield" gives 350 and "RoundShield" gives 150.
    /// </summary>
    public void ShieldGaugeUISize(string type)
    {
        int width = 150;
        switch (type)
        {
            case "RoundShield":
                width = 150;
                break;
            case "SquaresShield":
                width = 250;
                break;
            case "LargeShield":
                width = 350;
                break;
            case "LegendShield":
                width = 450;
                break;
        }
        Vector2 size;
        size = obj_ShieldGauge.GetComponent<RectTransform>().sizeDelta;
        size.Set(width, size.y);
        obj_ShieldGauge.GetComponent<RectTransform>().sizeDelta = size;
    }

    /// <summary>
    /// This runs every frame and keeps the level text and the health, experience and shield gauges
    /// in step with PlayerStats. The shield gauge shows only while a shield is in use.
    /// </summary>
    private void Update()
    {
        #region [플레이어 체력 관련]
        text_Level.text = "Lv." + ps.Level;

        if (PlayerStats.instance != null)
        {
            healthGauge.value = ps.Health;

            expGauge.value = (float)PlayerStats.instance.Exp;
        }

        if (ps.shield.IsUse)
        {
            obj_ShieldGauge.SetActive(true);
            shieldGauge.maxValue = ps.shield.CsMaxValue;
            shieldGauge.value = ps.shield.CsValue;            
        }
        else
        {
            obj_ShieldGauge.SetActive(false);
        }
        #endregion

        #region [퀵슬롯 관련]
        // While the button is held, the timer grows each frame. Once it passes 1 second,
        // OpenQuickSlotList runs every frame until UseQuickBut clears the flag on release.
        if (quickSlot_PressOn)
        {
            quickSlot_PressTime += Time.deltaTime;
            if (quickSlot_PressTime > 1f)
            {
                OpenQuickSlotList();
            }
        }

        // OpenMagicQuickSlotList clears isPressMagicBut and the timer, so the magic list opens
        // only once per hold.
        if (isPressMagicBut)
        {
            pressMagicButTime += Time.deltaTime;
            if (pressMagicButTime > 1)
            {
                OpenMagicQuickSlotList();
            }
        }
        #endregion
    }

    #region [조작 버튼 관련]
    /// <summary>
    /// In a village the main button shows the Use icon and text; elsewhere it shows Attack.
    /// </summary>
    public void But_Setup_Attack()
    {
        obj_Attack.SetActive(true);
        if (ps.isVillage)
        {
            image_Attack.sprite = icon_Use[0];
            text_Attack.text = "Use";
        }
        else
        {
            image_Attack.sprite = icon_Use[1];
            text_Attack.text = "Attack";
        }
    }

    /// <summary>
    /// This turns the main button into an Enter button while the player stands at a gate.
    /// </summary>
    public void But_Setup_Gate()
    {
        obj_Attack.SetActive(true);
        image_Attack.sprite = icon_Use[2];
        text_Attack.text = "Enter";
    }

    /// <summary>
    /// This turns the main button into a Talk button next to an NPC.
    /// </summary>
    public void But_Setup_NPC()
    {
        obj_Attack.SetActive(true);
        image_Attack.sprite = icon_Use[3];
        text_Attack.text = "Talk";
    }

    public void But_Setup_Magic()
    {
        obj_Magic.SetActive(false);
    }

    private void But_Setup_Shield()
    {
        obj_Shield.SetActive(false);
        if (PlayerStats.instance != null)
        {
            obj_Shield.SetActive(ps.shield.IsUse);
        }   
    }

    #endregion

    #region [메세지 다이어로그 관련]


    /// <summary>
    /// The message text comes from the localization key msg. Each call schedules its own HideMsg,
    /// so if a second message appears within two seconds, the first timer hides it early.
    /// </summary>
    public void ShowMsg(string msg)
    {
        showMsg.enabled = true;
        showText.enabled = true;
        //메세지(시계) 로직 시작
        showText.key = msg;
        showText.Localize();
        Invoke("HideMsg", showMsgTime);     
    }

    /// <summary>
    /// Instead of setting a key, this passes the item name to LocalizeAddToItem, then uses the same
    /// two-second hide as ShowMsg.
    /// </summary>
    public void ShowMsgGetItem(string itemName)
    {
        Debug.Log("Item : " + itemName);
        showMsg.enabled = true;
        showText.enabled = true;
        showText.LocalizeAddToItem(itemName);
        Invoke("HideMsg", showMsgTime);
    }

    /// <summary>
    /// The "textNull" key blanks the text before both parts are disabled, so a leftover string does
    /// not flash up when the message is shown again.
    /// </summary>
    public void HideMsg()
    {
        showText.key = "textNull";
        showText.Localize();
        showMsg.enabled = false;
        showText.enabled = false;
    }

    /// <summary>
    /// Control is taken away and the menu button hidden for the whole dialog. typingSkip is set to
    /// true first so that the DiaLogTouch call right after it shows the first line instead of being
    /// read as a skip tap.
    /// </summary>
    public void ShowDiaLog(string[] _dialogKey)
    {
        ps.ctrlOn = false;
        obj_menu.SetActive(false);
        dialogKey = _dialogKey;
        showDialog.enabled = true;
        showDialogText.enabled = true;
        showDialogLocalize.typingSkip = true;
        DiaLogTouch();
    }

    //화면 클릭 시 다음 대사가 추가되도록 하는 함수
    public void DiaLogTouch()
    {
        // Example with two keys: the first call shows key 0 and moves the index to 1. Once
        // typingSkip is true again, the next tap shows key 1 and moves the index to 2. The tap
        // after that finds 2 greater than Length - 1, which is 1, and closes the dialog.
        if (showDialogLocalize.typingSkip) //특정 상황에서 서치 스킵이 트루가 되면 현재 대사가 끝나는 로직
        {
            if (dialogKeyIndex <= dialogKey.Length - 1)
            {
                showDialogLocalize.typingSkip = false;
                showDialogLocalize.key = dialogKey[dialogKeyIndex];
                showDialogLocalize.Localize();
                dialogKeyIndex++;
            }
            else
            {
                // Closing clears the keys both here and in PlayerManager, resets the index for the
                // next dialog, and then calls OnController. That call restores time scale and
                // control and rebuilds the HUD.
                showDialogLocalize.key = string.Empty;
                showDialogLocalize.ResetTyping();
                showDialog.enabled = false;
                showDialogText.enabled = false;
                dialogKey = null;
                PlayerManager.instance.dialogKey = null;
                dialogKeyIndex = 0;
                OnController();
                obj_menu.SetActive(true);
                // A pending showAD flag is cleared before AskAD runs, so the ad question comes up
                // only once per dialog.
                if (PlayerManager.instance.showAD)
                {
                    PlayerManager.instance.showAD = false;
                    AskAD();
                }
            }
        }
        else
        { //서치 스킵이 false면 타이핑 중이므로 전부 다 보여지게 하는 로직
            // A tap while typing only sets the flag. Advancing needs typingSkip to be true when
            // DiaLogTouch is called again.
            showDialogLocalize.typingSkip = true;
        }
    }
    #endregion

    #region [메뉴판조작]
    /// <summary>
    /// This reports whether the menu button object is active. ShowDiaLog hides that button for the
    /// length of a dialog.
    /// </summary>
    public bool MenuActive()
    {
        return obj_menu.active;
    }

    /// <summary>
    /// Freezing time also stops Invoke timers and WaitForFixedUpdate waits here until GamePlay sets
    /// the scale back to 1.
    /// </summary>
    public void GameStop()
    {
        Time.timeScale = 0f;
        ps.ctrlOn = false;
    }

    public void GamePlay()
    {
        Time.timeScale = 1f;
        ps.ctrlOn = true;
    }

    /// <summary>
    /// This plays the click sound, then does the same work as CloseMenu_NoSound.
    /// </summary>
    public void CloseMenu()
    {
        SoundManager.instance.ButSound("Click");
        CloseMenu_NoSound();
    }

    /// <summary>
    /// Besides hiding every panel, this restores play through OnController and clears the
    /// GameManager menu and shop flags, so it also works as a reset from either screen.
    /// </summary>
    public void CloseMenu_NoSound()
    {
        GameManager.instance.HideBanner();

        OnController();
        panel_Quest.SetActive(false);
        panel_Money.SetActive(false);
        panel_Menu.SetActive(false);
        panel_Shop.SetActive(false);
        GameManager.instance.isShop = false;
        GameManager.instance.isMenu = false;
    }

    /// <summary>
    /// OffController freezes time and hides the controls before the menu and money panels open.
    /// MenuManager then refreshes the menu contents.
    /// </summary>
    public void But_OnClick_Menu()
    {
        OffController();
        panel_Menu.SetActive(true);
        panel_Money.SetActive(true);
        GameManager.instance.isMenu = true;

        GameManager.instance.ShowBanner();
        MenuManager.instance.Menu_Renew();
    }

    /// <summary>
    /// This undoes OffController: time scale goes back to 1, ctrlOn becomes true, and every Image
    /// and Text under the Controller object is turned back on.
    /// </summary>
    public void OnController()
    {
        GamePlay();
        ps.ctrlOn = true;
        obj_Attack.SetActive(true);
        obj_Jump.SetActive(true);
        obj_Magic.SetActive(true);
        obj_Shield.SetActive(true);
        // GetComponentsInChildren without includeInactive skips inactive objects, so only images
        // and texts on active children are switched on here.
        Image[] conImage = controlPanel.GetComponentsInChildren<Image>();
        Text[] conText = controlPanel.GetComponentsInChildren<Text>();
        foreach (Image image in conImage)
        {
            image.enabled = true;
        }

        foreach (Text text in conText)
        {
            text.enabled = true;
        }

        // UISetup hides the magic and shield buttons again when the player lacks them, which
        // undoes the unconditional SetActive(true) calls above.
        InitUI();
        UISetup();
    }

    /// <summary>
    /// This freezes time, takes away control, and hides the four action buttons and every Image and
    /// Text under the Controller object.
    /// </summary>
    public void OffController()
    {
        GameStop();
        ps.ctrlOn = false;
        obj_Attack.SetActive(false);
        obj_Jump.SetActive(false);
        obj_Magic.SetActive(false);
        obj_Shield.SetActive(false);
        Image[] conImage = controlPanel.GetComponentsInChildren<Image>();
        Text[] conText = controlPanel.GetComponentsInChildren<Text>();
        foreach (Image image in conImage)
        {
            image.enabled = false;
        }

        foreach (Text text in conText)
        {
            text.enabled = false;
        }
    }
    #endregion

    #region [상점관련]
    /// <summary>
    /// The gate object's name decides which shop ShopManager opens. OffController sets time scale
    /// to 0, and the next line puts it back to 1 so the shop runs at normal speed while the
    /// controls stay hidden.
    /// </summary>
    public void OpenShop(GameObject gate)
    {
        GameManager.instance.ShowBanner();
        string shopName = gate.name;
        OffController();
        Time.timeScale = 1f;
        SoundManager.instance.ShopOpen();
        panel_Money.SetActive(true);
        panel_Shop.SetActive(true);
        panel_Shop.GetComponent<ShopManager>().ShopStart(shopName);
        GameManager.instance.isShop = true;
    }
    #endregion

    #region [게이트 관련]
    /// <summary>
    /// A gate whose Gate.isLock is set always asks for a diamond first, whatever its name.
    /// Otherwise the name leads to one of three things: direct travel through SaveManager.Save, a
    /// confirmation window, or a key-lock check. Names not listed do nothing.
    /// </summary>
    public void OpenGate(GameObject _gate)
    {
        if (_gate.GetComponent<Gate>().isLock)
        {
            // The gate is stored so that EventWindow_Yes can open this gate once the diamond is
            // paid.
            gate = _gate;
            StartCoroutine("AskWindow", "GateOpen");
        }
        else if (_gate.name == "Dyurak")
        {
            ShowLoadingImage();
           
            SaveManager.instance.Save(_gate.name);
        }
        else if (_gate.name == "Bellpunteu")
        {
            StartCoroutine("AskWindow", "Bellpunteu");
        }
        else if (_gate.name == "DungeonLock_Green")
        {
            DungeonLock();
        }
        else if (_gate.name == "DungeonLock_Red")
        {
            DungeonBossLock();
        }
        else if (_gate.name == "DungeonGate")
        {
            StartCoroutine("AskWindow", "DungeonGate");
        }
        else if (_gate.name == "DungeonBossGate")
        {
            StartCoroutine("AskWindow", "DungeonBossGate");
        }
        else if (_gate.name == "LeviathanLock")
        {
            LeviathanLock();
        }
        else if (_gate.name == "Leviathan")
        {
            StartCoroutine("AskWindow", "Leviathan");
        }
        else if (_gate.name == "Swindon")
        {
            StartCoroutine("AskWindow", "Swindon");
        }
        else if (_gate.name == "Salisbury")
        {
            ShowLoadingImage();
            
            SaveManager.instance.Save(_gate.name);
        }
        else if (_gate.name == "AmaimonLock")
        {
            AmaimonLock();
        }
        else if (_gate.name == "Amaimon")
        {
            StartCoroutine("AskWindow", "Amaimon");
        }
        else if (_gate.name == "Beuleutanyu")
        {
            StartCoroutine("AskWindow", "Beuleutanyu");
        }
        else if (_gate.name == "Beuloselliang")
        {
            StartCoroutine("AskWindow", "Beuloselliang");
        }
        else if (_gate.name == "BeljebubeuLock")
        {
            BeljebubeuLock();
        }
        else if (_gate.name == "Beljebubeu")
        {
            StartCoroutine("AskWindow", "Beljebubeu");
        }
    }
    #endregion

    #region [부활 관련]
    /// <summary>
    /// This opens the confirmation window with the "Revive" answer, which EventWindow_Yes and
    /// EventWindow_No handle.
    /// </summary>
    public void AskRevive()
    {
        StartCoroutine("AskWindow", "Revive");
    }
    /// <summary>
    /// DiaLogTouch calls this when PlayerManager.showAD is set.
    /// </summary>
    public void AskAD()
    {
        StartCoroutine("AskWindow", "AD");
    }
    #endregion
    
    #region [이벤트 창 관련]
    /// <summary>
    /// This records which question is open in eventWindowAnswer, shows the matching localized
    /// question in the message area, and then opens the Yes/No window. An ask value with no branch
    /// keeps whatever text is already showing.
    /// </summary>
    IEnumerator AskWindow(string ask)
    {
        showMsg.enabled = true;
        showText.enabled = true;

        eventWindowAnswer = ask;
        if (ask == "GateOpen")
        {
            showText.key = "GateOpenAsk";
            showText.Localize();
        }
        else if (ask == "Bellpunteu")
        {
            showText.key = "GateOpen_Bellpunteu";
            showText.Localize();
        }
        else if (ask == "Leviathan")
        {
            showText.key = "GateOpen_Leviathan";
            showText.Localize();
        }
        else if (ask == "Revive")
        {
            showText.key = "Ask_Revive";
            showText.Localize();
        }
        else if (ask == "AD")
        {
            showText.key = "Ask_WatchAD";
            showText.Localize();
        }
        else if (ask == "DungeonGate")
        {
            showText.key = "GateOpen_Dungeon";
            showText.Localize();
        }
        else if (ask == "DungeonBossGate")
        {
            showText.key = "GateOpen_DungeonBoss";
            showText.Localize();
        }
        else if (ask == "Swindon")
        {
            showText.key = "GateOpen_Swindon";
            showText.Localize();
        }
        else if (ask == "Amaimon")
        {
            showText.key = "GateOpen_Amaimon";
            showText.Localize();
        }
        else if (ask == "Beuleutanyu")
        {
            showText.key = "GateOpen_Beuleutanyu";
            showText.Localize();
        }
        else if (ask == "Beuloselliang")
        {
            showText.key = "GateOpen_Beuloselliang";
            showText.Localize();
        }
        else if (ask == "Beljebubeu")
        {
            showText.key = "GateOpen_Beljebubeu";
            showText.Localize();
        }
        // The window opens after the text is set, and the coroutine ends after one frame.
        EventWindow.SetActive(true);
        yield return null;
    }
    //특정 이벤트에서 출력되는 이벤트 메세지 창에서 YES버튼을 누르면 실행되도록 하는 함수
    public void EventWindow_Yes()
    {
        // Most branches clear the message text, close the window, show a loading image and pass
        // the destination name to SaveManager.Save. GateOpen, Revive and AD do other work.
        if (eventWindowAnswer == "GateOpen")
        {
            // Opening a locked gate costs exactly one diamond. Without one, only the NoDiamond
            // message is shown and the gate stays locked.
            if (ps.Diamond >= 1)
            {
                ps.Diamond--;
                showMsg.enabled = false;
                showText.key = "textNull";
                showText.Localize();
                gate.GetComponent<Gate>().OpenGate();
                EventWindow.SetActive(false);
                PlayerStats.instance.GateTimer();
            }
            else 
            {
                ShowMsg("NoDiamond");
                EventWindow.SetActive(false); 
            }
        }
        else if(eventWindowAnswer == "Bellpunteu")
        {            
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            ShowLoadingImage();          

            SaveManager.instance.Save("Bellpunteu");
        }
        else if (eventWindowAnswer == "Leviathan")
        {
            
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            ShowLoadingImage();

            SaveManager.instance.Save("Leviathan");
        }
        else if (eventWindowAnswer == "Revive")
        {
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            // Revive checks for at least five diamonds here. If there are fewer, EventWindow_No
            // runs two seconds later while eventWindowAnswer is still "Revive", so the player is
            // marked dead and sent back to the village.
            if (PlayerStats.instance.Diamond >= 5)
            {
                Debug.Log("yes");
                PlayerManager.instance.PlayerRevive();
            }
            else
            {
                Debug.Log("nodia");
                ShowMsg("NoDiamond");
                Invoke("EventWindow_No", 2f);
            }
        }
        else if(eventWindowAnswer == "AD")
        {
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            //광고 종료 후 문 열리도록
            ShowADAndOpenGate();
        }
        else if (eventWindowAnswer == "DungeonGate")
        {
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            ShowLoadingImage();
            DungeonEnter();
        }
        else if (eventWindowAnswer == "DungeonBossGate")
        {
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            ShowLoadingImage();
            DungeonBossEnter();
        }
        else if (eventWindowAnswer == "Swindon")
        {
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            ShowLoadingImage();            
            SaveManager.instance.Save("Swindon");
        }
        else if (eventWindowAnswer == "Amaimon")
        {
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            ShowLoadingImage();
            
            SaveManager.instance.Save("Amaimon");
        }
        else if (eventWindowAnswer == "Beuleutanyu")
        {
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            ShowLoadingImage();
            
            SaveManager.instance.Save("Beuleutanyu");
        }
        else if (eventWindowAnswer == "Beuloselliang")
        {
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            ShowLoadingImage();
            
            SaveManager.instance.Save("Beuloselliang");
        }
        else if (eventWindowAnswer == "Beljebubeu")
        {
            showMsg.enabled = false;
            showText.key = "textNull";
            showText.Localize();
            EventWindow.SetActive(false);
            ShowLoadingImage();
            
            SaveManager.instance.Save("Beljebubeu");
        }
    }

    /// <summary>
    /// The current stage decides which gates open: Gate_Dyurak for Bellpunteu, two gates each for
    /// Swindon and Beuleutanyu. If the first gate of a pair is not found, the method returns before
    /// the second one. Other stages open nothing.
    /// </summary>
    public void ShowADAndOpenGate()
    {
        GameManager.instance.ShowFrontBanner();
        showMsg.enabled = false;
        showText.key = "textNull";
        showText.Localize();
        if (PlayerStats.instance.Stage == "Bellpunteu")
        {
            gate = GameObject.Find("Gate_Dyurak");
            if (gate == null)
            {
                return;
            }
            gate.GetComponent<Gate>().OpenGate();
            EventWindow.SetActive(false);
        }
        else if (PlayerStats.instance.Stage == "Swindon")
        {
            gate = GameObject.Find("Gate_Leveathan");
            if (gate == null)
            {
                return;
            }
            gate.GetComponent<Gate>().OpenGate();
            EventWindow.SetActive(false);
            gate = GameObject.Find("Gate_Salisbury");
            if (gate == null)
            {
                return;
            }
            gate.GetComponent<Gate>().OpenGate();
        }
        else if (PlayerStats.instance.Stage == "Beuleutanyu")
        {
            gate = GameObject.Find("Gate_Amaimon");
            if (gate == null)
            {
                return;
            }
            gate.GetComponent<Gate>().OpenGate();
            EventWindow.SetActive(false);
            gate = GameObject.Find("Gate_Beuloselliang");
            if (gate == null)
            {
                return;
            }
            gate.GetComponent<Gate>().OpenGate();
        }
    }

    /// <summary>
    /// Every answer closes the window. Only Revive does more: the player is marked dead and
    /// GameManager takes them back to the village behind a loading image.
    /// </summary>
    public void EventWindow_No()
    {
        showMsg.enabled = false;
        showText.key = "textNull";
        showText.Localize();
        EventWindow.SetActive(false);
        if (eventWindowAnswer == "Revive")
        {
            Debug.Log("just NO");
            PlayerStats.instance.IsDead(true);
            ShowLoadingImage();
            GameManager.instance.GoBackToVillage();
        }
    }
    #endregion
    
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so it returns 0 to 5 and picks a
    /// matching sprite and tip key pair.
    /// </summary>
    public void ShowLoadingImage()
    {
        loadingImg.SetActive(true);
        switch (UnityEngine.Random.Range(0, 6))
        {
            case 0:
                loadingImg.GetComponent<Image>().sprite = loadingImage[0];
                loadingMsg.key = "LoadingTip_0";
                loadingMsg.Localize();
                break;
            case 1:
                loadingImg.GetComponent<Image>().sprite = loadingImage[1];
                loadingMsg.key = "LoadingTip_1";
                loadingMsg.Localize();
                break;
            case 2:
                loadingImg.GetComponent<Image>().sprite = loadingImage[2];
                loadingMsg.key = "LoadingTip_2";
                loadingMsg.Localize();
                break;
            case 3:
                loadingImg.GetComponent<Image>().sprite = loadingImage[3];
                loadingMsg.key = "LoadingTip_3";
                loadingMsg.Localize();
                break;
            case 4:
                loadingImg.GetComponent<Image>().sprite = loadingImage[4];
                loadingMsg.key = "LoadingTip_4";
                loadingMsg.Localize();
                break;
            case 5:
                loadingImg.GetComponent<Image>().sprite = loadingImage[5];
                loadingMsg.key = "LoadingTip_5";
                loadingMsg.Localize();
                break;
            case 6:
                loadingImg.GetComponent<Image>().sprite = loadingImage[6];
                loadingMsg.key = "LoadingTip_6";
                loadingMsg.Localize();
                break;
            default:
                break;
        }
        loadingImg.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// This shows a caller-chosen sprite with a localized message key, and does not pick at random.
    /// </summary>
    public void ShowLoadingImage(Sprite img, string msg)
    {
        loadingImg.SetActive(true);
        loadingImg.GetComponent<Image>().sprite = img;
        loadingMsg.key = msg;
        loadingMsg.Localize();
        loadingImg.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// This pairs a random sprite from the first six with the given message key, as OnClick_GameEnd
    /// does with "Quit".
    /// </summary>
    public void ShowLoadingImage(string msg)
    {
        loadingImg.SetActive(true);
        loadingImg.GetComponent<Image>().sprite = loadingImage[UnityEngine.Random.Range(0, 6)];
        loadingMsg.key = msg;
        loadingMsg.Localize();
        loadingImg.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// The message key is blanked before the image is hidden, so the next loading screen does not
    /// start with the old tip.
    /// </summary>
    public void HideLoadingImage()
    {
        Debug.Log("로딩 이미지 숨김 작업");
        loadingMsg.key = "textNull";
        loadingMsg.Localize();
        loadingImg.GetComponent<Image>().enabled = false;
        loadingImg.SetActive(false);
        Debug.Log("로딩 이미지 숨김 작업 완료");
    }

    /// <summary>
    /// The loop looks for a YellowKey slot. The lock opens only if the player also has a Crystal,
    /// and the first such slot is the one consumed. Without a Crystal the loop checks every slot
    /// and the DonthaveCrystal message follows.
    /// </summary>
    public void LeviathanLock()
    {
        bool checkKey = false;
        for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++)
        {
            if (PlayerStats.instance.itemStorage[i].Name == "YellowKey")
            {
                checkKey = true;
                if (PlayerStats.instance.Crystal)
                {
                    Destroy(GameObject.Find("LeviathanLock"));
                    SoundManager.instance.SoundEffect("Unlock");
                    ShowMsg("LeviathanRoom");
                    // The key slot's count is set to -1 and not decreased. ItemSorting runs right
                    // after so the inventory reflects the change.
                    PlayerStats.instance.itemStorage[i].Count = -1;
                    ItemManager.instance.ItemSorting();
                    PlayerStats.instance.EventFlow = 4;

                    // Enabling this collider makes the object named Leviathan reachable, which is
                    // the name OpenGate sends to the Leviathan confirmation window.
                    GameObject.Find("Leviathan").GetComponent<BoxCollider2D>().enabled = true;

                    SaveManager.instance.Save();
                    break;
                }
            }
        }
        if (checkKey == false)
        {
            ShowMsg("DonthaveYellowKey");
            return;
        }
        if (PlayerStats.instance.Crystal == false)
        {
            ShowMsg("DonthaveCrystal");
            return;
        }
    }

    /// <summary>
    /// This follows the same rule as LeviathanLock, needing both a YellowKey and a Crystal, but for
    /// the Amaimon room, and it sets EventFlow to 8.
    /// </summary>
    public void AmaimonLock()
    {
        bool checkKey = false;
        for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++)
        {
            if (PlayerStats.instance.itemStorage[i].Name == "YellowKey")
            {
                checkKey = true;
                if (PlayerStats.instance.Crystal)
                {
                    Destroy(GameObject.Find("AmaimonLock"));
                    SoundManager.instance.SoundEffect("Unlock");
                    ShowMsg("AmaimonRoom");
                    PlayerStats.instance.itemStorage[i].Count = -1;
                    ItemManager.instance.ItemSorting();
                    PlayerStats.instance.EventFlow = 8;

                    GameObject.Find("Amaimon").GetComponent<BoxCollider2D>().enabled = true;

                    SaveManager.instance.Save();
                    break;
                }
            }
        }
        if (checkKey == false)
        {
            ShowMsg("DonthaveYellowKey");
            return;
        }
        if (PlayerStats.instance.Crystal == false)
        {
            ShowMsg("DonthaveCrystal");
            return;
        }
    }

    /// <summary>
    /// This uses the same YellowKey and Crystal rule again for the Beljebubeu room, and sets
    /// EventFlow to 13.
    /// </summary>
    public void BeljebubeuLock()
    {
        bool checkKey = false;
        for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++)
        {
            if (PlayerStats.instance.itemStorage[i].Name == "YellowKey")
            {
                checkKey = true;
                if (PlayerStats.instance.Crystal)
                {
                    Destroy(GameObject.Find("BeljebubeuLock"));
                    SoundManager.instance.SoundEffect("Unlock");
                    ShowMsg("BeljebubeuRoom");
                    PlayerStats.instance.itemStorage[i].Count = -1;
                    ItemManager.instance.ItemSorting();
                    PlayerStats.instance.EventFlow = 13;

                    GameObject.Find("Beljebubeu").GetComponent<BoxCollider2D>().enabled = true;

                    SaveManager.instance.Save();
                    break;
                }
            }
        }
        if (checkKey == false)
        {
            ShowMsg("DonthaveYellowKey");
            return;
        }
        if (PlayerStats.instance.Crystal == false)
        {
            ShowMsg("DonthaveCrystal");
            return;
        }
    }

    /// <summary>
    /// One BlueKey is taken from the first BlueKey slot found. This lock needs no Crystal and makes
    /// no save.
    /// </summary>
    public void DungeonLock()
    {
        bool checkKey = false;

        for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++)
        {
            if (PlayerStats.instance.itemStorage[i].Name == "BlueKey")
            {
                checkKey = true;
                Destroy(GameObject.Find("DungeonLock_Green"));
                SoundManager.instance.SoundEffect("Unlock");
                ShowMsg("DungeonOpen");
                PlayerStats.instance.itemStorage[i].Count -= 1;
                ItemManager.instance.ItemSorting();
                // The object named DungeonGate is the name OpenGate sends to the dungeon
                // confirmation window.
                GameObject.Find("DungeonGate").GetComponent<BoxCollider2D>().enabled = true;
                break;
            }
        }
        if (checkKey == false)
        {
            ShowMsg("DonthaveBlueKey");
            return;
        }
    }

    /// <summary>
    /// This takes a RedKey instead of a BlueKey and turns on the DungeonBossGate collider. Like
    /// DungeonLock, it needs no Crystal and makes no save.
    /// </summary>
    public void DungeonBossLock()
    {
        bool checkKey = false;

        for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++)
        {
            if (PlayerStats.instance.itemStorage[i].Name == "RedKey")
            {
                checkKey = true;
                Destroy(GameObject.Find("DungeonLock_Red"));
                SoundManager.instance.SoundEffect("Unlock");
                ShowMsg("DungeonBossOpen");
                // Like DungeonLock, and unlike the YellowKey locks, this takes one key off the
                // count instead of setting the count to -1.
                PlayerStats.instance.itemStorage[i].Count -= 1;
                ItemManager.instance.ItemSorting();
                GameObject.Find("DungeonBossGate").GetComponent<BoxCollider2D>().enabled = true;
                break;
            }
        }
        if (checkKey == false)
        {
            ShowMsg("DonthaveRedKey");
            return;
        }
    }

    /// <summary>
    /// This is reached from the DungeonGate confirmation after the loading image is shown. It
    /// passes "Dungeon" as the destination to SaveManager.Save.
    /// </summary>
    public void DungeonEnter()
    {
        Debug.Log("Open the Door");

        SaveManager.instance.Save("Dungeon");
    }

    /// <summary>
    /// The boss counterpart passes "DungeonBoss" to SaveManager.Save.
    /// </summary>
    public void DungeonBossEnter()
    {
        Debug.Log("Open the Door");

        SaveManager.instance.Save("DungeonBoss");
    }

    //=================================보스전용==================================
    #region [보스전용]
    [Header("보스 스크립트")]
    public GameObject obj_BossHealthGauge; //보스 체력바 오브젝트

    /// <summary>
    /// This turns the magic button on directly, whatever the player's magic state, until the next
    /// UISetup decides again.
    /// </summary>
    public void MagicButOn()
    {
        obj_Magic.SetActive(true);
    }
    #endregion
    //===========================================================================

    //====================================게임 정지 관련하여 추가=============================
    public GameObject obj_GameStop_Panel; // 게임정지시 나오는 창

    /// <summary>
    /// This pauses time but leaves ctrlOn as it is. OnClick_ResetGame is the call that sets the
    /// time scale back to 1.
    /// </summary>
    public void ShowStopPanel()
    {
        GameManager.instance.isStopWindow = true;
        obj_GameStop_Panel.SetActive(true);
        Time.timeScale = 0;
    }

    public void OnClick_ResetGame()
    {
        GameManager.instance.isStopWindow = false;
        SoundManager.instance.ButSound("Click");
        obj_GameStop_Panel.SetActive(false);
        Time.timeScale = 1;
    }


    /// <summary>
    /// The "Quit" loading message is shown before SaveManager.SaveAndQuit is called.
    /// </summary>
    public void OnClick_GameEnd()
    {
        GameManager.instance.isStopWindow = false;
        SoundManager.instance.ButSound("Click");
        instance.ShowLoadingImage("Quit");
        SaveManager.instance.SaveAndQuit();
    }
    //===============================게임관련 및 메뉴관련============================
    public void OnClick_Community()
    {
        Application.OpenURL("https://community.example/game");
    }

    /// <summary>
    /// Stored settings are applied only when PlayerPrefs key "Setting" equals 1. A DynamicJoyStick
    /// value of 0 selects the dynamic joystick and any other value the fixed one. The quick slot is
    /// restored in every case.
    /// </summary>
    public void ReCallSettingData()
    {
        int checkSetting = 0;

        try
        {
            checkSetting = PlayerPrefs.GetInt("Setting");
        }
        catch (Exception)
        {
        }

        if (checkSetting == 1)
        {
            float bgmF = 1f;
            float seF = 1f;
            float ctrl_x = 4f;
            float ctrl_y = 4f;

            int dynam = 0;

            try
            {
                bgmF = PlayerPrefs.GetFloat("setting_Slider_BGM");
                seF = PlayerPrefs.GetFloat("setting_Slider_SE");
                ctrl_x = PlayerPrefs.GetFloat("setting_Slider_Ctrl_x");
                ctrl_y = PlayerPrefs.GetFloat("setting_Slider_Ctrl_y");
                dynam = PlayerPrefs.GetInt("DynamicJoyStick");
            }
            catch (Exception)
            {
            }
            //백그라운드뮤직 앤 샵
            GameObject.Find("BGM").GetComponent<AudioSource>().volume = bgmF;
            GameObject.Find("ShopBGM").GetComponent<AudioSource>().volume = bgmF;

            //플레이어 사운드 앤 플레이사운드 & 벌칼 그리고 이펜트를 SE볼륨값 연결로
            GameObject.Find("PlayerSound").GetComponent<AudioSource>().volume = seF;
            GameObject.Find("Player").GetComponent<AudioSource>().volume = seF;
            GameObject.Find("ButSound").GetComponent<AudioSource>().volume = seF;
            GameObject.Find("MapEffects").GetComponent<AudioSource>().volume = seF;
            GameObject.Find("MonsterSound").GetComponent<AudioSource>().volume = seF;
            // These values set the joystick dead zone on each axis from the saved Ctrl sliders.
            JoystickManager.instance.deadZoneAjust_x = ctrl_x;
            JoystickManager.instance.deadZoneAjust_y = ctrl_y;  
            //주스틱스타일
            if(dynam == 0)
            {
                JoystickManager.instance.isDynamic = true;
            }
            else
            {
                JoystickManager.instance.isDynamic = false;
            }
        }
        //퀵슬롯
        ResetQuickSlot();
    }

    #region [퀵슬롯 관련]
    public void Press_QuickBut()
    {
        quickSlot_PressOn = true;
    }

    /// <summary>
    /// The list object has to be active before the child lookup below, because
    /// GetComponentsInChildren skips inactive objects. Each QuickListBut is reset as the list
    /// opens.
    /// </summary>
    public void OpenQuickSlotList()
    {
        for (int i = 0; i < quickIconList.Length; i++)
        {
            quickIconList[i].SetActive(true);
        }

        quickSlot_PressTime += 1f * Time.deltaTime;
        isList = true;
        quick_List.SetActive(true);

        foreach (QuickListBut bt in quick_List.GetComponentsInChildren<QuickListBut>())
        {
            bt.Reset();
        }
    }

    /// <summary>
    /// This only writes the count into the quick-slot label. It does not change the inventory.
    /// </summary>
    public void QuickSlotCountSlot(int i)
    {
        quick_SelectItemCount.text = "" + i;
    }

    public void Off_QuickList()
    {
        isList = false;
        quick_List.SetActive(false);
    }

    /// <summary>
    /// On release, the press timer is cleared first. If the long press opened the list, nothing is
    /// used. Otherwise every inventory slot named quick_SelectNeme with a count above 0 is applied,
    /// an empty one plays the NoUse sound, and the HUD is refreshed.
    /// </summary>
    public void UseQuickBut()
    {
        quickSlot_PressOn = false;
        quickSlot_PressTime = 0;
        if (isList) return;

        foreach (ItemSlot slot in PlayerStats.instance.itemStorage)
        {
            if (slot.Name == quick_SelectNeme)
            {
                if (slot.Count > 0)
                {
                    ItemManager.instance.fromQuickSlot = true;
                    ItemManager.instance.ApplyItemOptions(slot.SlotNumber);

                    quick_SelectItemCount.text = "" + slot.Count;
                }
                else
                {
                    SoundManager.instance.ButSound("NoUse");
                }
            }
        }
        instance.UISetup();
    }

    /// <summary>
    /// The chosen name is written to PlayerPrefs "SetQuickSlot" so ResetQuickSlot can bring it back
    /// in the next session.
    /// </summary>
    public void Set_QuickSlot(Sprite icon, string name, int firstCount)
    {
        quick_SelectIcon.sprite = icon;
        quick_SelectNeme = name;
        quick_SelectItemCount.text = "" + firstCount;

        PlayerPrefs.SetString("SetQuickSlot", name);
    }

    /// <summary>
    /// The saved name is read back, and the list is briefly activated so GetComponentsInChildren
    /// can reach its buttons. The icon and count are then taken from the button with the same
    /// itemName, and the list is hidden again.
    /// </summary>
    public void ResetQuickSlot()
    {
        try
        {
            quick_SelectNeme = PlayerPrefs.GetString("SetQuickSlot", this.name);
        }
        catch (Exception)
        {
        }
        quick_List.SetActive(true);
        foreach (QuickListBut listBut in quick_List.GetComponentsInChildren<QuickListBut>())
        {
            listBut.Reset();

            if (quick_SelectNeme == listBut.itemName)
            {
                quick_SelectIcon.sprite = listBut.icon;
                quick_SelectItemCount.text = "" + listBut.count;
            }
        }
        quick_List.SetActive(false);

    }
    #endregion

    #region [마법 퀵슬롯 관련]
    /// <summary>
    /// UseMagicBut clears this flag on release. Update opens the magic list if the button is held
    /// for more than one second.
    /// </summary>
    public void PressMagicBut()
    {
        isPressMagicBut = true;
    }

    public void OpenMagicQuickSlotList()
    {
        isPressMagicBut = false;
        isMagicQuickList = true;
        pressMagicButTime = 0;
        for (int i = 0; i < magicQuickIconList.Length; i++)
        {
            magicQuickIconList[i].SetActive(true);
        }
        magicQuick_List.SetActive(true);

        foreach (MagicQuickBut but in magicQuick_List.GetComponentsInChildren<MagicQuickBut>())
        {
            but.Ready();
        }
    }

    /// <summary>
    /// If the long press already opened the magic list, the release does not cast. Otherwise the
    /// timer resets and PlayerManager handles the spell.
    /// </summary>
    public void UseMagicBut()
    {
        isPressMagicBut = false;
        if (isMagicQuickList) return;

        pressMagicButTime = 0;
        PlayerManager.instance.ButClicked_Magic();
    }

    /// <summary>
    /// This closes the magic list and clears both flags, so the next short press casts again.
    /// </summary>
    public void Off_MagicQuickList()
    {
        isPressMagicBut = false;
        isMagicQuickList = false;
        magicQuick_List.SetActive(false);
    }

    #endregion

    #region [퀘스트 관련]
    /// <summary>
    /// OffController sets time scale to 0 and the next line restores it to 1 while the quest panel
    /// is open. SendMessage with DontRequireReceiver raises no error if nothing on the panel
    /// handles ShowBoard.
    /// </summary>
    public void QuestBoard()
    {
        GameManager.instance.ShowBanner();

        OffController();
        Time.timeScale = 1f;
        Debug.Log("Quest Board");
        panel_Quest.SetActive(true);
        panel_Quest.SendMessage("ShowBoard", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// A quest_Number of 0 or more means a quest is active. When quest_Count reaches
    /// quest_MaxCount, the reward comes from columns 5 and 6 of that row in QuestList. The quest
    /// state is then reset and saved, and quest_Number is set back to -1.
    /// </summary>
    public void QuestNPC()
    {
        Debug.Log("Quest NPC");
        if (PlayerStats.instance.quest_Number >= 0)
        {
            Debug.Log("Have Quest");
            QuestList quests = new QuestList();
            if (PlayerStats.instance.quest_Count >= PlayerStats.instance.quest_MaxCount)
            {
                Debug.Log("Quest Done");
                string[] tempAsk = { "quest_OK" };
                ShowDiaLog(tempAsk);
                GiveCompensation(quests.questList[PlayerStats.instance.quest_Number, 5],
                    quests.questList[PlayerStats.instance.quest_Number, 6]);
                SaveDoneQuest();
                PlayerStats.instance.quest_Number = -1;
                PlayerStats.instance.quest_MonsterName = string.Empty;
                PlayerStats.instance.quest_Count = 0;
                SaveManager.instance.SaveQuestInfo();
            }
            else
            {
                Debug.Log("Quest No");
                string[] tempAsk = { "quest_Not" };
                ShowDiaLog(tempAsk);
            }
        }
        else
        {
            string[] tempAsk = { "QuestNPC_1", "QuestNPC_2" };
            ShowDiaLog(tempAsk);
        }
    }

    /// <summary>
    /// The stored string must split into at least eight '/' fields, and SelectSlotNumber must be
    /// between 0 and 7. For example, "0/0/0/0/0/0/0/0" with slot 2 becomes "0/0/1/0/0/0/0/0".
    /// Fields past the eighth are dropped when the string is rebuilt.
    /// </summary>
    public void SaveDoneQuest()
    {
        string[] dq = PlayerPrefs.GetString("DoneQuest").Split('/');

        int sn = PlayerPrefs.GetInt("SelectSlotNumber");
        dq[sn] = "" + 1;

        string tempDoneQuest = ("" + dq[0] + '/' + dq[1] + '/' + dq[2] + '/' + dq[3] + '/' + dq[4] + '/' + dq[5] + '/' + dq[6] + '/' + dq[7]);

        Debug.Log("tempDoneQuest : " + tempDoneQuest);

        PlayerPrefs.SetString("DoneQuest", tempDoneQuest);
    }

    /// <summary>
    /// The two strings are parallel lists separated by '/', and valueList needs at least as many
    /// entries as typeList. "Item" entries go to ItemManager with the value as the item name; other
    /// entries are parsed with R_Int and passed to GiveItem. For example, "Gold/Exp" with "100/50"
    /// adds 100 gold and 50 experience.
    /// </summary>
    public void GiveCompensation(string typeList, string valueList)
    {
        Debug.Log("Give Compensation");
        QuestList quests = new QuestList();
        string[] comType = typeList.Split('/');
        string[] comValue = valueList.Split('/');
        Debug.Log("comType : " + comType[0]);
        Debug.Log("comValue : " + comValue[0]);
        for (int i = 0; i < comType.Length; i++)
        {
            Debug.Log("For : " + i);
            if (comType[i] == "Item")
            {
                Debug.Log("Item : " + i);
                ItemManager.instance.SetItem(ItemDatabase.instance.GetItemTag(string.Empty + comValue[i]), string.Empty + comValue[i]);
            }
            else
            {
                Debug.Log("Gold : " + i);
                GiveItem(comType[i], quests.R_Int(comValue[i]));
            }
        }
        instance.ShowMsg("GetCompensation");
    }

    /// <summary>
    /// Only the names Gold, Exp and Diamond change stats; any other name is ignored.
    /// </summary>
    public void GiveItem(string itemName, int value)
    {
        switch (itemName)
        {
            case "Gold":
                PlayerStats.instance.Gold = PlayerStats.instance.Gold + value;
                break;
            case "Exp":
                PlayerStats.instance.Exp = PlayerStats.instance.Exp + value;
                break;
            case "Diamond":
                PlayerStats.instance.Diamond = PlayerStats.instance.Diamond + value;
                break;
        }
    }

    //System message Setting
    public void SystemMsg(string msg)
    {
        // The system message clears itself after three seconds of scaled time, using the
        // "textNull" key as the blank.
        MainMsg.key = msg;
        MainMsg.Localize();
        Invoke("SystemMsgReset", 3f);
    }
    public void SystemMsgReset()
    {
        MainMsg.key = "textNull";
        MainMsg.Localize();
    }


    //카메라 줌 아웃(화면 줌아웃, 배경이미지 사라짐)
    public void MapZoomOut()
    {
        // This switches on the zoom flag that ZoomOut checks each step. The culling area is
        // enlarged at once, before the camera has finished zooming out.
        isZoom = true;
        StartCoroutine("ZoomOut");

        cullingSize.Set(30,24);
        cullingBox.size = cullingSize;
    }

    bool isZoom = false;
    public float alphaChangeTime = 0f;
    /// <summary>
    /// Each step adds 0.2 to the orthographic size, raises the background's transparency by 0.1,
    /// waits one fixed update and restarts itself. It stops once the size passes 8 or isZoom is
    /// cleared. After ten steps the background is fully clear.
    /// </summary>
    IEnumerator ZoomOut()
    {
        if (isZoom)
        {
            playerCamera.orthographicSize += zoomSize;
            if (playerCamera.orthographicSize > 8)
            {
                isZoom = false;
                yield return null;
            }
            else
            {
                alphaChangeTime = Mathf.Clamp(alphaChangeTime + 0.1f, 0f, 1f);
                backImage.color = Color.Lerp(Color.white, Color.clear, alphaChangeTime);
                yield return new WaitForFixedUpdate();
                StartCoroutine("ZoomOut");
            }
            
        }
    }

    //카메라 줌 인
    public void MapZoomIn()
    {
        // Clearing isZoom stops a running ZoomOut at its next step before the zoom-in starts.
        isZoom = false;
        StartCoroutine("ZoomIn");
    }

    /// <summary>
    /// Each step removes 0.2 from the size and lowers the transparency by 0.01, so the background
    /// returns slowly. Once the size drops below 2, the background is forced back to opaque white
    /// and the culling area shrinks to 15 by 12.
    /// </summary>
    IEnumerator ZoomIn()
    {
            playerCamera.orthographicSize -= zoomSize;
            if (playerCamera.orthographicSize < 2)
            {
                alphaChangeTime = 0f;
                backImage.color = Color.white;
            cullingSize.Set(15, 12);
            cullingBox.size = cullingSize;
                yield return null;
            }
            else
            {
                alphaChangeTime = Mathf.Clamp(alphaChangeTime - 0.01f, 0f, 1f);
                backImage.color = Color.Lerp(Color.white, Color.clear, alphaChangeTime);
                yield return new WaitForFixedUpdate();
                StartCoroutine("ZoomIn");
            }        
    }

    
    //add diamond
    public void But_Diamond()
    {
        // A shop that is open is left first, then the menu opens. The time scale is set back to 1
        // because Invoke runs on scaled time, and the 0.1 second delay would never end while the
        // menu holds time at 0.
        if (GameManager.instance.isShop)
        {
            ShopManager.instance.OnClick_ShopOut();
        }
        But_OnClick_Menu();
        Time.timeScale = 1;
        Invoke("OpenBuyDiamond", 0.1f);
    }

    /// <summary>
    /// This runs 0.1 seconds after But_Diamond and opens MenuManager's shop screen.
    /// </summary>
    public void OpenBuyDiamond()
    {
        MenuManager.instance.OpenShop();
    }
}
    #endregion
