/*
 * Runs a tabbed in-game menu as a scene singleton. Start waits until PlayerStats.instance exists,
 * looks up every UI widget by name in ObjectLink, then opens the stats tab. Each Open method hides
 * all panels with ActiveOff, shows one, records its name in selectedMenu and fills it from the
 * shared PlayerStats reference ps. Back, Next and Renew switch on that name to move around a ring
 * of six tabs. The other methods are button handlers for inventory rebuilds and item use, shop
 * purchases and diamond exchanges, artifact info, audio and joystick settings saved to
 * PlayerPrefs, and the promotional app list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Scene component, reached by other scripts through the static instance field, that owns the menu
/// panels and their button callbacks.
/// </summary>
public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first MenuManager whose Awake runs; later copies take the else branch.
    /// </summary>
    public static MenuManager instance = null;

    private void Awake()
    {
        // The first instance to wake claims the shared slot. Any other MenuManager has its
        // GameObject destroyed so only one drives the menu.
        if (instance == null)
            instance = this;
        else if (instance != this)
        {
            Debug.Log("Root! You try to make same instans! Check it Here");
            GameObject.Destroy(this.gameObject);
            GameObject.DontDestroyOnLoad(this.gameObject);
        }

        // SoundManger 로드
        sound = SoundManager.instance;
    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // PlayerStast 로드 대기
        // Awake cannot wait, so Start waits here, giving the frame back each time.
        while (true)
        {
            // Polls once per frame until PlayerStats has set its instance. ObjectLink and
            // OpenStats both read ps, so they run only after this loop exits.
            ps = PlayerStats.instance;
            if (ps != null)
                break;
            yield return null;
        }
        // ObjectLink must come before OpenStats, because OpenStats writes into the components it
        // finds. It also runs before any ActiveOff call, while every tab panel is still active and
        // can be found by GameObject.Find.
        ObjectLink();
        OpenStats();
        ps = PlayerStats.instance;
    }

    // ================================= 전역 변수 영역입니다 ================================= //

    // PlayerStats와 SoundManager 연결 변수입니다
    private PlayerStats ps;
    /// <summary>
    /// Read once in Awake from SoundManager.instance. Every handler that calls sound.ButSound
    /// relies on this reference.
    /// </summary>
    private SoundManager sound;

    // 인벤토리 슬롯 프리팹 연결 변수입니다
    public GameObject slotFrefab;
    /// <summary>
    /// Prefab that MakeCrossShockList clones once per advertised app. slotFrefab above is the
    /// prefab InitInventory clones once per storage entry.
    /// </summary>
    public GameObject crossSlot;

    // 인벤토리 슬롯 생성 리스트입니다
    private GameObject[] slotList;

    // 선택된 슬롯의 넘버입니다( 사용/장착, 버리기 사용 ), -1 while no slot is selected
    public int selectedSlotNumber = -1;

    // 캐쉬 슬롯 선택을 담당하는 변수입니다
    public string cashSlotNumber = string.Empty;

    // 마법 선택 변수입니다
    public int selectedMagic = -1;
    // ================================= 전역 변수 영역입니다 ================================= //


    // ================================= 오브젝트 연결 영역입니다 ================================= // 

    // 다이아와 골드값입니다 
    private Text diamond, gold;
    // 현재 선택된 메뉴입니다
    private string selectedMenu;

    // 스테이터스 오브젝트 연결 변수입니다
    private GameObject menu_Stats;
    /// <summary>
    /// Filled by OpenStats on every visit to the stats tab. Text fields take a plain string, while
    /// the UILocalize fields take a key and then need Localize() to show it.
    /// </summary>
    private Text stats_Text_Level,
     stats_Text_ExpValue, stats_Text_ExpNextExpValue,
	      stats_Text_HealthValue, stats_Text_ATKValue, stats_Text_DefValue;

    // 장비 오브젝트 연결 변수입니다
    private Image stats_Image_Weapon;
    private UILocalize stats_Text_Wapon_Name, stats_Text_Wapon_TypeValue;
    private Text stats_Text_Wapon_ATKValue, stats_Text_Wapon_UpgreadValue, stats_Text_Wapon_CoatingValue;

    private Image stats_Image_Armor;
    private UILocalize stats_Text_Armor_Name, stats_Text_Armor_TypeValue;
    private Text stats_Text_Armor_DEFValue, stats_Text_Armor_UpgreadValue;

    private Image stats_Image_Shield;
    private UILocalize stats_Text_Shield_Name, stats_Text_Shield_TypeValue;
    private Text stats_Text_Shield_DEFValue, stats_Text_Shield_UpgreadValue, stats_Text_Shield_ShieldGaugeValue;

    // 양손 오브젝트 연결 변수입니다
    private Image stats_Image_Magic;
    private Image stats_Image_Crystal;

    // 마법 오브젝트 연결 변수입니다
    private UILocalize stats_Text_Magic_Name;
    private Text stats_Text_Magic_CurrentValue, stats_Text_Magic_MaxValue;
    private UILocalize stats_Text_Magic_CrystalValue;

    // 윗 부분 중앙 레이블 텍스트입니다
    private UILocalize menu_Text_Stats;

    // 퀘스트 오브젝트 연결 변수입니다
    private UILocalize quest_MonsterName;
    private Text quest_MonsterCount;


    // 인벤토리 오브젝트 연결 변수입니다
    private GameObject inventory;
    private Image inv_Image_BigSize;
    private UILocalize inv_TextName, inv_Text_Tooltip;
    private GameObject obj_Slot;

    // 마법 오브젝트 연결 변수입니다
    private GameObject magic;
    private UILocalize magic_Text_ToolTip;

    // 상점 오브젝트 연결 변수입니다
    private GameObject shop;
    private UILocalize shop_Text_ToolTip;
    private GameObject crossShock;
    private GameObject crossShock_waitText;

    // 성물 오브젝트 연결 변수입니다
    private GameObject artifact;
    private Image art_Image_BigSize;
    private string selectedArtifact;

    // 성물 오브젝트 연결 변수입니다
    private Image art_BigImage;
    private UILocalize art_info_Text, art_Tip_Text;
    /// <summary>
    /// Parents whose child slots are reset when the shop and artifact tabs open.
    /// </summary>
    private GameObject artifact_Contant, magic_Contant;

    // 설정 오브젝트 연결 변수입니다
    private GameObject setting;
    /// <summary>
    /// Volume sliders run from 0 to 1. The two control sliders are given a maximum of 7 and hold
    /// the joystick dead-zone values.
    /// </summary>
    private Slider setting_Slider_BGM, setting_Slider_SE, setting_Slider_Ctrl_x, setting_Slider_Ctrl_y;
    private Text codeText;

    /// <summary>
    /// Credit panel assigned in the inspector. Creator shows it, while But_CreatorClose and
    /// OpenSetting hide it.
    /// </summary>
    public GameObject cradit;
    // ================================= 오브젝트 연결 영역입니다 ================================= //


    private int defValue; // 방어력 기본값으로 계산합니다
    public UILocalize csText;
    // ================================= Menu_Stats 영역입니다 ================================= //

    // Link start
    private void ObjectLink()
    {
        /// ================ 공용
        diamond = GameObject.Find("Text_Menu_Diamond").GetComponent<Text>();
        // GameObject.Find only returns active objects, so each named widget must be active in the
        // hierarchy when this runs. A missing name makes the chained GetComponent call throw.
        gold = GameObject.Find("Text_Menu_Gold").GetComponent<Text>();
        menu_Text_Stats = GameObject.Find("Back_Labal_Text").GetComponent<UILocalize>();

        /// ================ 스테이터스 탭 
        menu_Stats = GameObject.Find("Menu_Stats");

        //  ========== 스테이터스 오브젝트
        stats_Text_Level = GameObject.Find("Stats_Text_Level").GetComponent<Text>();
        stats_Text_ExpValue = GameObject.Find("Stats_Text_ExpValue").GetComponent<Text>();
        stats_Text_ExpNextExpValue = GameObject.Find("Stats_Text_ExpNextExpValue").GetComponent<Text>();
        stats_Text_HealthValue = GameObject.Find("Stats_Text_HealthValue").GetComponent<Text>();
        stats_Text_ATKValue = GameObject.Find("Stats_Text_ATKValue").GetComponent<Text>();
        stats_Text_DefValue = GameObject.Find("Stats_Text_DefValue").GetComponent<Text>();

        // ========== 장비 오브젝트
        stats_Image_Weapon = GameObject.Find("Stats_Use_Image_Weapon").GetComponent<Image>();
        stats_Text_Wapon_Name = GameObject.Find("Stats_Text_Wapon_Name").GetComponent<UILocalize>();
        stats_Text_Wapon_TypeValue = GameObject.Find("Stats_Text_Wapon_TypeValue").GetComponent<UILocalize>();
        stats_Text_Wapon_ATKValue = GameObject.Find("Stats_Text_Wapon_ATKValue").GetComponent<Text>();
        stats_Text_Wapon_UpgreadValue = GameObject.Find("Stats_Text_Wapon_UpgreadValue").GetComponent<Text>();
        stats_Text_Wapon_CoatingValue = GameObject.Find("Stats_Text_Wapon_CoatingValue").GetComponent<Text>();

        stats_Image_Armor = GameObject.Find("Stats_Use_Image_Armor").GetComponent<Image>();
        stats_Text_Armor_Name = GameObject.Find("Stats_Text_Armor_Name").GetComponent<UILocalize>();
        stats_Text_Armor_TypeValue = GameObject.Find("Stats_Text_Armor_TypeValue").GetComponent<UILocalize>();
        stats_Text_Armor_DEFValue = GameObject.Find("Stats_Text_Armor_DEFValue").GetComponent<Text>();
        stats_Text_Armor_UpgreadValue = GameObject.Find("Stats_Text_Armor_UpgreadValue").GetComponent<Text>();

        stats_Image_Shield = GameObject.Find("Stats_Use_Image_Shield").GetComponent<Image>();
        stats_Text_Shield_Name = GameObject.Find("Stats_Text_Shield_Name").GetComponent<UILocalize>();
        stats_Text_Shield_TypeValue = GameObject.Find("Stats_Text_Shield_TypeValue").GetComponent<UILocalize>();
        stats_Text_Shield_DEFValue = GameObject.Find("Stats_Text_Shield_DEFValue").GetComponent<Text>();
        stats_Text_Shield_UpgreadValue = GameObject.Find("Stats_Text_Shield_UpgreadValue").GetComponent<Text>();
        stats_Text_Shield_ShieldGaugeValue = GameObject.Find("Stats_Text_Shield_ShieldGaugeValue").GetComponent<Text>();

        // ========== 퀘스트 오브젝트
        quest_MonsterName = GameObject.Find("Stats_Quest_Monster_Value").GetComponent<UILocalize>();
        quest_MonsterCount = GameObject.Find("Stats_Quest_Count_Value").GetComponent<Text>();

        // ========== 양손 오브젝트
        stats_Image_Magic = GameObject.Find("Stats_Magic_Img").GetComponent<Image>();
        stats_Image_Crystal = GameObject.Find("Stats_Crystal_Img").GetComponent<Image>();

        stats_Text_Magic_Name = GameObject.Find("Stats_Magic_Text_MagicName").GetComponent<UILocalize>();
        stats_Text_Magic_CurrentValue = GameObject.Find("Stats_Magic_Text_CurrentValue").GetComponent<Text>();
        stats_Text_Magic_MaxValue = GameObject.Find("Stats_Magic_Text_MaxValue").GetComponent<Text>();
        stats_Text_Magic_CrystalValue = GameObject.Find("Stats_Magic_Text_CrystalValue").GetComponent<UILocalize>();

        // Container of MagicSlot children. OpenShop calls Reset on the slots found under it.
        magic_Contant = GameObject.Find("Magic_Contant");


        // ================ 인벤토리 탭
        inventory = GameObject.Find("Menu_Inventory");

        // 큰 이미지
        inv_Image_BigSize = GameObject.Find("Inventory_ImageBigSize_Image").GetComponent<Image>();
        inv_Text_Tooltip = GameObject.Find("Inventory_Text_ToolTip").GetComponent<UILocalize>();
        inv_TextName = GameObject.Find("Inventory_ImageBigSize_TextName").GetComponent<UILocalize>();
        // Item 슬롯
        obj_Slot = GameObject.Find("ItemSlot");

        // ================ 성물 탭
        art_BigImage = GameObject.Find("Artifact_ImageBigSize_Image").GetComponent<Image>();
        art_info_Text = GameObject.Find("Artifact_Info_Text").GetComponent<UILocalize>();
        art_Tip_Text = GameObject.Find("Artifact_Text_ToolTip").GetComponent<UILocalize>();

        // ================ 마법 탭
        magic_Text_ToolTip = GameObject.Find("Magic_Text_ToolTip").GetComponent<UILocalize>();
        magic = GameObject.Find("Menu_Magic");

        // ================ 상점 탭
        shop = GameObject.Find("Menu_Shop");
        // Tab roots that ActiveOff later toggles off and the matching Open method toggles back on.
        artifact = GameObject.Find("Menu_Artifact");
        setting = GameObject.Find("Menu_Setting");

        Debug.Log("Root : Finshed ObjectLink in MenuManager");

        // ================ 아티팩트 탭 
        artifact_Contant = GameObject.Find("Artifact_Contant");

        // ================ 상점 탭
        shop_Text_ToolTip = GameObject.Find("Shop_Text_ToolTip").GetComponent<UILocalize>();
        crossShock = GameObject.Find("Menu_CrossShock");
        crossShock_waitText = GameObject.Find("CrossShock_WaitingText");

        // ================ 설정 탭
        setting_Slider_BGM = GameObject.Find("Setting_Slider_BGM").GetComponent<Slider>();
        setting_Slider_SE = GameObject.Find("Setting_Slider_SE").GetComponent<Slider>();
        setting_Slider_Ctrl_x = GameObject.Find("Setting_Slider_Ctrl_x").GetComponent<Slider>();
        setting_Slider_Ctrl_y = GameObject.Find("Setting_Slider_Ctrl_y").GetComponent<Slider>();

        // Input field text. CodeEnter looks it up again on each press before reading it.
        codeText = GameObject.Find("CodeText_Feild_Text").GetComponent<Text>();
    }

    #region  초기화
    // ================================= 메뉴 초기화  ================================= //
    /// <summary>
    /// 비활성화
    /// </summary>
    private void ActiveOff()
    {
        // 스테이터스 비활성화
        menu_Stats.SetActive(false);
        // 인벤토리 비활성화
        inventory.SetActive(false);
        // Every Open method calls this first, so at most one tab panel is left visible afterwards.
        // The cross-promotion panel is closed along with the tabs.
        magic.SetActive(false);
        // 상점 비활성화
        shop.SetActive(false);
        crossShock.SetActive(false);
        // 아티팩트 비활성화
        artifact.SetActive(false);

        setting.SetActive(false);
    }
    /// <summary>
    /// 골드, 다이아 갱신
    /// </summary>
    public void Refresh()
    {
        // Concatenating with "" turns the numeric values into display strings.
        diamond.text = "" + ps.Diamond;
        gold.text = "" + ps.Gold;
    }

    #endregion

    private void Update()
    {
        // Redraws gold and diamonds every frame, so shop trades and item use show up without an
        // explicit Refresh call. It reads ps and the two text fields that Start assigns.
        Refresh();
    }
    // ================================= 스테이터스 갱신 영역 입니다 ================================= //
    #region 스테이터스 갱신 영역, 메뉴 열기
    // 스테이터스 탭을 엽니다
    public void OpenStats()
    {
        // The tab Start opens first. It rebuilds every stats widget from ps each time, so
        // Menu_Renew can call it to redraw after stats change.
        sound.ButSound("Click");
        ActiveOff();
        selectedMenu = "Stats";

        // 윗 부분 중앙 레이블 텍스트 변경
        menu_Text_Stats.key = "Memu_Stats";
        // The key has to be set before Localize, which looks up the text for the current key.
        menu_Text_Stats.Localize();

        menu_Stats.SetActive(true);

        // 스테이머스 변경
        stats_Text_Level.text = "Lev. " + ps.Level;
        stats_Text_ExpValue.text = "" + ps.Exp;
        stats_Text_ExpNextExpValue.text = string.Empty + ps.MaxExp;
        stats_Text_HealthValue.text = string.Empty + ps.Health + " / " + ps.HealthMax;

        // isused 값 체크
        Debug.Log("isUse : " + ps.weapon.IsUse);
        // Defence is rebuilt from the base value on each open, then armour and shield are added
        // below. For example, base 10 with armour 5 and a charged shield of 3 shows 18.
        defValue = ps.Player_Base_DEF;

        // 퀘스트 
        if (PlayerStats.instance.quest_Number != -1)
        {
            quest_MonsterName.key = PlayerStats.instance.quest_MonsterName;
            quest_MonsterName.Localize();
            quest_MonsterCount.text = PlayerStats.instance.quest_Count + " / " + PlayerStats.instance.quest_MaxCount;
        }
        else
        {
            quest_MonsterName.key = "textNull";
            quest_MonsterName.Localize();
            quest_MonsterCount.text = "" + 0 + " / " + 0;
        }


        // 무기 장착
        if (ps.weapon.IsUse)
        {
            stats_Image_Weapon.sprite = ps.weapon.Image;
            stats_Image_Weapon.color = Color.white;
            stats_Text_Wapon_Name.key = ps.weapon.Name;
            stats_Text_Wapon_Name.Localize();

            stats_Text_Wapon_TypeValue.key = ps.weapon.Type;
            stats_Text_Wapon_TypeValue.Localize();

            stats_Text_Wapon_ATKValue.text = "" + ps.weapon.ItemValue;
            Debug.Log("ATK : " + ps.weapon.ItemValue);

            stats_Text_Wapon_UpgreadValue.text = "" + ps.weapon.Upgrade;
            Debug.Log("upgread : " + ps.weapon.Upgrade);
            stats_Text_Wapon_CoatingValue.text = "" + ps.weapon.CsValue + " / " + ps.weapon.CsMaxValue;
            Debug.Log("Coting : " + ps.weapon.CsValue + " / " + ps.weapon.CsMaxValue);
            // Shown attack is base plus the weapon value, for example 12 + 8 = 20. With no weapon
            // equipped, only the base is shown.
            stats_Text_ATKValue.text = "" + (ps.Player_Base_ATK + ps.weapon.ItemValue);
        }
        else
        {
            // A clear colour hides the slot image without removing its sprite.
            stats_Image_Weapon.color = Color.clear;
            stats_Text_Wapon_Name.key = "textNull";
            stats_Text_Wapon_Name.Localize();

            stats_Text_Wapon_TypeValue.key = "textNull";
            stats_Text_Wapon_TypeValue.Localize();

            stats_Text_Wapon_ATKValue.text = "" + 0;
            stats_Text_Wapon_UpgreadValue.text = "" + 0;
            stats_Text_Wapon_CoatingValue.text = "" + 0 + " / " + 0;
            stats_Text_ATKValue.text = "" + ps.Player_Base_ATK;
        }


        // 갑옷 장착
        if (ps.armor.IsUse)
        {
            stats_Image_Armor.sprite = ps.armor.Image;
            stats_Image_Armor.color = Color.white;
            stats_Text_Armor_Name.key = ps.armor.Name;
            stats_Text_Armor_Name.Localize();

            stats_Text_Armor_TypeValue.key = ps.armor.Type;
            stats_Text_Armor_TypeValue.Localize();

            stats_Text_Armor_DEFValue.text = "" + ps.armor.ItemValue;

            stats_Text_Armor_UpgreadValue.text = "" + ps.armor.Upgrade;

            // Armour adds its full ItemValue to defence.
            defValue += ps.armor.ItemValue;
        }
        else
        {
            stats_Image_Armor.color = Color.clear;
            stats_Text_Armor_Name.key = "textNull";
            stats_Text_Armor_Name.Localize();

            stats_Text_Armor_TypeValue.key = "textNull";
            stats_Text_Armor_TypeValue.Localize();

            stats_Text_Armor_DEFValue.text = "" + 0;

            stats_Text_Armor_UpgreadValue.text = "" + 0;
            defValue = defValue;
        }

        // 방패 장착
        if (ps.shield.IsUse)
        {
            stats_Image_Shield.sprite = ps.shield.Image;
            stats_Image_Shield.color = Color.white;

            stats_Text_Shield_Name.key = ps.shield.Name;
            stats_Text_Shield_Name.Localize();
            stats_Text_Shield_TypeValue.key = ps.shield.Type;
            stats_Text_Shield_TypeValue.Localize();

            stats_Text_Shield_DEFValue.text = "" + ps.shield.ItemValue;

            stats_Text_Shield_UpgreadValue.text = "" + ps.shield.Upgrade;

            stats_Text_Shield_ShieldGaugeValue.text = "" + ps.shield.CsValue + " / " + ps.shield.CsMaxValue;

            // A shield's defence counts only while its CsValue is above zero, or when
            // ps.artifact[1] is set. For example, a shield with value 3 and CsValue 0, without
            // that artifact, adds nothing to the total although its own value text still shows 3.
            if (ps.shield.CsValue >0 || ps.artifact[1])
            {
                defValue += ps.shield.ItemValue;
            }

        }
        else
        {
            stats_Image_Shield.color = Color.clear;
            stats_Text_Shield_Name.key = "textNull";
            stats_Text_Shield_Name.Localize();

            stats_Text_Shield_TypeValue.key = "textNull";
            stats_Text_Shield_TypeValue.Localize();

            stats_Text_Shield_DEFValue.text = "" + 0;

            stats_Text_Shield_UpgreadValue.text = "" + 0;

            stats_Text_Shield_ShieldGaugeValue.text = "" + 0 + " / " + 0;
            defValue = defValue;
        }

        // Written after both the armour and shield branches so the total includes every addition.
        stats_Text_DefValue.text = "" + defValue;

        // magic have 값 체크
        Debug.Log("have : " + ps.Magic_Select);
        Debug.Log("have : " + ps.magic_have[0]);
        // 양손
        if (ps.magic_have[ps.Magic_Select])
        {
            // Magic_Select indexes magic_have, the icon array and magic_Name. When the selected
            // magic is not owned, only the icon is hidden and the name and value texts keep
            // whatever they showed before.
            stats_Image_Magic.enabled = true;
            stats_Image_Magic.sprite = UIManager.instance.icon_Magic[ps.Magic_Select];
            stats_Text_Magic_Name.key = ps.magic_Name[ps.Magic_Select];
            stats_Text_Magic_Name.Localize();
            stats_Text_Magic_CurrentValue.text = "" + ps.Magic;
            stats_Text_Magic_MaxValue.text = "" + ps.MagicMax;
        }
        else
        {
            stats_Image_Magic.enabled = false;
        }
        
        // 크리스탈 이미지 변경
        if (ps.Crystal)
        {
            // The crystal line switches between the have and Donothave keys according to
            // ps.Crystal.
            stats_Image_Crystal.enabled = true;
            stats_Text_Magic_CrystalValue.key = "have";
            stats_Text_Magic_CrystalValue.Localize();
        }
        else
        {
            stats_Image_Crystal.enabled = false;
            stats_Text_Magic_CrystalValue.key = "Donothave";
            stats_Text_Magic_CrystalValue.Localize();
        }
    }
    #endregion

    #region 메뉴 전환
    /// <summary>
    /// Rebuilds the slot list through InitInventory on every open, so the grid always matches the
    /// current storage.
    /// </summary>
    public void OpenInventory()
    {
        ActiveOff();

        //윗 부분 중앙 레이블 텍스트 변경
        menu_Text_Stats.key = "Memu_Inventory";
        menu_Text_Stats.Localize();
        sound.ButSound("Click");
        selectedMenu = "Inventory";

        inventory.SetActive(true);
        // 인벤토리 초기화
        InitInventory();
    }

    public void OpenMagic()
    {
        ActiveOff();

        //윗 부분 중앙 레이블 텍스트 변경
        menu_Text_Stats.key = "Memu_Magic";
        menu_Text_Stats.Localize();
        sound.ButSound("Click");
        selectedMenu = "Magic";

        // Only swaps panels; the magic slots are reset when the shop tab opens, not here.
        magic.SetActive(true);
    }

    /// <summary>
    /// 상점 탭을 엽니다
    /// </summary>
    public void OpenShop()
    {
        ActiveOff();

        //윗 부분 중앙 레이블 텍스트 변경
        menu_Text_Stats.key = "Memu_Shop";
        menu_Text_Stats.Localize();

        sound.ButSound("Click");
        selectedMenu = "Shop";

        shop.SetActive(true);
        // 마법 리셋
        MagicSlot[] magicSlots = magic_Contant.GetComponentsInChildren<MagicSlot>();

        foreach (MagicSlot slot in magicSlots)
        {
            slot.Reset();
        }
    }

    /// <summary>
    /// 아티팩트 탭을 엽니다
    /// </summary>
    public void OpenArtifact()
    {
        ActiveOff();

        //윗 부분 중앙 레이블 텍스트 변경
        menu_Text_Stats.key = "Memu_Artifact";
        menu_Text_Stats.Localize();

        sound.ButSound("Click");
        selectedMenu = "Artifact";

        artifact.SetActive(true);
        // 성물 리셋
        ArtifactSlot[] artifactSlots = artifact_Contant.GetComponentsInChildren<ArtifactSlot>();

        foreach (ArtifactSlot slot in artifactSlots)
        {
            slot.Reset();
        }
    }

    public void OpenSetting()
    {
        ActiveOff();
        // The credit panel sits outside ActiveOff, so it is closed here on its own.
        cradit.SetActive(false);
        //윗 부분 중앙 레이블 텍스트 변경
        menu_Text_Stats.key = "Memu_Setting";
        menu_Text_Stats.Localize();
        sound.ButSound("Click");
        selectedMenu = "Setting";
        setting.SetActive(true);

        // 세팅 슬라이더 불러오기
        setting_Slider_BGM.maxValue = 1;
        // Sliders start from the live volume of the BGM and PlayerSound sources, each in the range
        // 0 to 1. The control sliders start from the joystick's current dead-zone values.
        setting_Slider_BGM.value = GameObject.Find("BGM").GetComponent<AudioSource>().volume;
        setting_Slider_SE.maxValue = 1;
        setting_Slider_SE.value = GameObject.Find("PlayerSound").GetComponent<AudioSource>().volume;

        setting_Slider_Ctrl_x.maxValue = 7;
        setting_Slider_Ctrl_x.value = JoystickManager.instance.deadZoneAjust_x;
        setting_Slider_Ctrl_y.maxValue = 7;
        setting_Slider_Ctrl_y.value = JoystickManager.instance.deadZoneAjust_y;
    }

    #region 리팩토링 관련
    /// <summary>
    /// 메뉴를 한 칸 좌로 이동합니다
    /// </summary>
    public void Menu_But_Back()
    {
        // Tabs form the ring Stats, Inventory, Magic, Shop, Artifact, Setting and back to Stats.
        // Back moves one step against it, so Stats goes to Setting. Each press plays Tap, then the
        // Open method plays Click. A selectedMenu matching no case does nothing.
        sound.ButSound("Tap");
        switch (selectedMenu)
        {
            case "Stats":
                OpenSetting();
                break;
            case "Inventory":
                OpenStats();
                break;
            case "Magic":
                OpenInventory();
                break;
            case "Shop":
                OpenMagic();
                break;
            case "Artifact":
                OpenShop();
                break;
            case "Setting":
                OpenArtifact();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 메뉴른 한 칸 우측으로 이동합니다
    /// </summary>
    public void Menu_But_Next()
    {
        // Same ring in the forward direction, so Setting wraps around to Stats.
        sound.ButSound("Tap");
        switch (selectedMenu)
        {
            case "Stats":
                OpenInventory();
                break;
            case "Inventory":
                OpenMagic();
                break;
            case "Magic":
                OpenShop();
                break;
            case "Shop":
                OpenArtifact();
                break;
            case "Artifact":
                OpenSetting();
                break;
            case "Setting":
                OpenStats();
                break;
            default:
                break;
        }
    }

    public void Menu_Renew()
    {
        // Reopens the current tab to redraw it from fresh data. There is no Tap sound here, only
        // the Click from the Open method.
        switch (selectedMenu)
        {
            case "Stats":
                OpenStats();
                break;
            case "Inventory":
                OpenInventory();
                break;
            case "Magic":
                OpenMagic();
                break;
            case "Shop":
                OpenShop();
                break;
            case "Artifact":
                OpenArtifact();
                break;
            case "Setting":
                OpenSetting();
                break;
            default:
                break;
        }
    }

    #endregion
    #endregion

    #region ===== 인벤토리 기능 영역입니다 =====
    #region 인벤토리 관련 기능
    /// <summary>
    /// 인벤토리를 초기화 합니다. ScollRect Contant에 슬롯을 생성합니다
    /// </summary>
    public void InitInventory()
    {
        // ScollRect Contant를 찾아, 부모로 연결합니다
        GameObject slotParent = GameObject.Find("InventoryContant");

        // Re-read because the slot data below comes straight from the live storage array.
        ps = PlayerStats.instance;

        #region 기존 슬롯 삭제
        // Slots built on the previous open are destroyed before the array is replaced. Otherwise
        // each open would stack another full set under the content object. Unity destroys them at
        // the end of the frame.
        if (slotList != null)
        {
            for (int i = 0; i < slotList.Length; i++)
            {
                Destroy(slotList[i]);
            }
        }
        #endregion
        // 인벤토리 사이즈에 맞게 재생성
        int size = ps.itemStorage.Length;
        Debug.Log("size : " + size);
        // One slot per storage entry. An empty storage gives an empty array and no slots.
        slotList = new GameObject[size];

        // 인벤토리에서 가져옵니다
        for (int i = 0; i < ps.itemStorage.Length; i++)
        {
            Debug.Log("ps.itemStorage.Length : " + ps.itemStorage.Length);
            Debug.Log("i : " + i);
            // 인벤토리 슬롯을 생성경
            slotList[i] = Instantiate(slotFrefab, transform.position, transform.rotation) as GameObject;
            slotList[i].transform.parent = slotParent.transform;

            // 인벤토리에서 생성된 슬롯의 아이템 정보를 가져옵니다
            ItemSlot item = slotList[i].GetComponentInChildren<ItemSlot>();

            // 정보 입력하기 -> 인벤토리의 저장소에 있는 아이템 리스트가, 생성된 슬롯의 아이템 정보에 매칭되도록
            ps.itemStorage[i].SlotNumber = i;
            // From here on the loop reads the storage entry itself, whose SlotNumber was just set
            // to i so it matches the slot's name.
            item = ps.itemStorage[i];

            // 이름 설정
            slotList[i].gameObject.name = "" + i;

            // 텍스트 연결
            Text text = slotList[i].GetComponentInChildren<Text>();

            // 이미지 연결
            Image image = slotList[i].transform.FindChild("ItemSlot_Image").GetComponentInChildren<Image>();
            // The slot shows the item's own sprite.
            image.sprite = item.Image;


            // 구입처에 따라 숫자, 사용중 표기
            if (item.Category == "Supplies" || item.Category == "Event") // 숫자
            {
                text.alignment = TextAnchor.LowerRight;
                text.text = "" + item.Count;
            }
            // Equipped gear shows "use" in the top right. Unequipped gear with an upgrade shows it
            // top left, for example "+3". Gear with neither, and any other category, keeps the
            // prefab's text.
            if (item.Category == "Weapon" || item.Category == "Armor" || item.Category == "Shield") // 사용 중 표기
            {
                text.alignment = TextAnchor.UpperRight;

                if (item.IsUse)
                    text.text = "use";
                else if (item.Upgrade != 0)
                {
                    text.alignment = TextAnchor.UpperLeft;
                    text.text = "+" + item.Upgrade;
                }

                // A shield with an empty CsValue is tinted red. OpenStats leaves such a shield's
                // defence out unless ps.artifact[1] is set.
                if (item.Category == "Shield" && item.CsValue == 0)
                {
                    image.color = Color.red;
                }
            }
        }
    }
    /// <summary>
    /// 아이템 선택하기
    /// </summary>
    /// <param name="slotNumber">아이템 슬롯 넘버</param>
    public void SelectedItem(int slotNumber)
    {
        // 선택된 슬롯 넘버 입력하기
        selectedSlotNumber = slotNumber;

        // slotNumber indexes ps.itemStorage. It is kept in selectedSlotNumber for UseItem, and the
        // big preview shows that entry's image, name and tooltip.
        inv_Image_BigSize.color = Color.white;
        inv_Image_BigSize.sprite = ps.itemStorage[slotNumber].Image;
        inv_TextName.key = ps.itemStorage[slotNumber].Name;
        inv_TextName.Localize();
        inv_Text_Tooltip.key = ps.itemStorage[slotNumber].Tooltip;
        inv_Text_Tooltip.Localize();
    }

    /// <summary>
    /// 인벤토리 선택된 슬롯 초기화
    /// </summary>
    public void ResetInvBigImage()
    {
        // -1 means no slot is selected, together with the cleared image and texts.
        selectedSlotNumber = -1;
        // Hiding the image by colour matches the unselected state SelectedItem undoes with
        // Color.white.
        inv_Image_BigSize.color = Color.clear;
        inv_TextName.key = "textNull";
        inv_Text_Tooltip.key = "textNull";
        inv_TextName.Localize();
        inv_Text_Tooltip.Localize();
    }

    #endregion
    #region 인벤토리 버튼 기능
    /// <summary>
    /// 아이템을 사용합니다
    /// 마법과 작용,필살기 텍스트박스 글자 변경 필요합니다
    /// </summary>
    public void UseItem() // 버튼 연결
    {
        // With an empty storage there is nothing to use. The reset clears the selection and its
        // texts, and the tooltip then says so.
        if (ps.itemStorage.Length <= 0)
        {
            ResetInvBigImage();
            inv_Text_Tooltip.key = "NoMoreItem";
            inv_Text_Tooltip.Localize();
            return;
        }

        // With no slot selected nothing is used.
        if (selectedSlotNumber < 0)
            return;

        // Passes the selected storage index to ItemManager, which applies the item's effect.
        ItemManager.instance.ApplyItemOptions(selectedSlotNumber);

        // After use no slot is selected and the big image is hidden, so the next press needs a
        // fresh pick.
        ResetInvBigImage();
    }
    #endregion
    #endregion

    #region ===== 마법 기능 영역입니다 =====
    /// <summary>
    /// 마법 선택합니다. 굳이 리턴할 필요성은 없어 void로 설정
    /// </summary>
    public void MagicSelect()
    {
        // selectedMagic stays -1 until a magic slot sets it, and then the press only plays the
        // sound. Otherwise the choice goes into ps.Magic_Select, which OpenStats uses as its
        // index.
        SoundManager.instance.ButSound("Click");
        if (selectedMagic != -1)
        {
            Debug.Log("SM : " + selectedMagic);
            ps.Magic_Select = selectedMagic;
        }
    }

    #endregion

    #region ===== 상점 기능 영역 입니다 =====
    #region 상점 관련 기능
    public void SelectedCashMenu()
    {
        // Maps the chosen cash slot id to its tooltip key. An id matching no case leaves the
        // previous tooltip in place. No sound is played here.
        switch (cashSlotNumber)
        {
            case "CashSlot_CrossShock":
                shop_Text_ToolTip.key = "Tip_CashSlot_CrossShock_FreeDia";
                shop_Text_ToolTip.Localize();
                break;

            case "CashSlot_Diamond_10":
                shop_Text_ToolTip.key = "Tip_Diamond_10";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Diamond_62":
                shop_Text_ToolTip.key = "Tip_Diamond_62";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Diamond_140":
                shop_Text_ToolTip.key = "Tip_Diamond_140";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Diamond_320":
                shop_Text_ToolTip.key = "Tip_Diamond_320";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Diamond_700":
                shop_Text_ToolTip.key = "Tip_Diamond_700";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Diamond_1600":
                shop_Text_ToolTip.key = "Tip_Diamond_1600";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Diamond_3500":
                shop_Text_ToolTip.key = "Tip_Diamond_3500";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Gold_1000":
                shop_Text_ToolTip.key = "Tip_Gold_1000";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Gold_5000":
                shop_Text_ToolTip.key = "Tip_Gold_5000";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Gold_10000":
                shop_Text_ToolTip.key = "Tip_Gold_10000";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Gold_50000":
                shop_Text_ToolTip.key = "Tip_Gold_50000";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Mithril_10":
                shop_Text_ToolTip.key = "Tip_Mithril_10";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_Mithril_30":
                shop_Text_ToolTip.key = "Tip_Mithril_30";
                shop_Text_ToolTip.Localize();
                break;
            case "CashSlot_SagesPotion":
                shop_Text_ToolTip.key = "Tip_Sages_1";
                shop_Text_ToolTip.Localize();
                break;
            default: break;
        }
    }
    #endregion
    #region 버튼 기능
    /// <summary>
    /// 다이아를 이용해 아이템을 구입합니다
    /// </summary>
    public void CashBuyBut()
    {
        // Diamond cases start a store purchase and log an analytics transaction. Gold, Mithril and
        // potion cases trade diamonds held in ps instead. The CrossShock case opens the
        // promotional app list.
        sound.ButSound("Click");
        switch (cashSlotNumber)
        {
            case "CashSlot_CrossShock":
                CrossShockBut();
                break;
            case "CashSlot_Diamond_10":
                // Product id and a label go to GoogleIAB. The transaction is logged with its price
                // in KRW.
                GoogleIAB.purchaseProduct("root.loniasaga.diamond_10", "diamond_10");

                UnityEngine.Analytics.Analytics.Transaction("Diamond_10", new decimal(1000), "KRW", null, "diamond_10");

                break;

            case "CashSlot_Diamond_62":
                GoogleIAB.purchaseProduct("root.loniasaga.diamond_62", "diamond_62");
                UnityEngine.Analytics.Analytics.Transaction("Diamond_62", new decimal(5000), "KRW", null, "diamond_62");
                break;

            case "CashSlot_Diamond_140":
                GoogleIAB.purchaseProduct("root.loniasaga.diamond_140", "diamond_140");
                UnityEngine.Analytics.Analytics.Transaction("Diamond_140", new decimal(10000), "KRW", null, "diamond_140");
                break;

            case "CashSlot_Diamond_320":
                GoogleIAB.purchaseProduct("root.loniasaga.diamond_320", "diamond_320");
                UnityEngine.Analytics.Analytics.Transaction("Diamond_320", new decimal(20000), "KRW", null, "diamond_320");
                break;

            case "CashSlot_Diamond_700":
                GoogleIAB.purchaseProduct("root.loniasaga.diamond_700", "diamond_700");
                UnityEngine.Analytics.Analytics.Transaction("Diamond_700", new decimal(40000), "KRW", null, "diamond_700");
                break;

            case "CashSlot_Diamond_1600":
                GoogleIAB.purchaseProduct("root.loniasaga.diamond_1600", "diamond_1600");
                UnityEngine.Analytics.Analytics.Transaction("Diamond_1600", new decimal(80000), "KRW", null, "diamond_1600");
                break;

            case "CashSlot_Diamond_3500":
                GoogleIAB.purchaseProduct("root.loniasaga.diamond_3500", "diamond_3500");
                UnityEngine.Analytics.Analytics.Transaction("Diamond_3500", new decimal(160000), "KRW", null, "diamond_3500");
                break;

            case "CashSlot_Gold_1000":
                // The check uses >=, so an exact balance is enough. For example, 10 diamonds
                // become 0 and gold rises by 1000. Short balances only get the NoDiamond tooltip.
                if (ps.Diamond >= 10)
                {
                    ps.Diamond -= 10;
                    ps.Gold += 1000d;
                    shop_Text_ToolTip.key = "Tip_CashShop_Complete";
                    shop_Text_ToolTip.Localize();
                }
                else
                {
                    shop_Text_ToolTip.key = "NoDiamond";
                    shop_Text_ToolTip.Localize();
                }
                break;

            case "CashSlot_Gold_5000":
                if (ps.Diamond >= 50)
                {
                    ps.Diamond -= 50;
                    ps.Gold += 5000d;
                    shop_Text_ToolTip.key = "Tip_CashShop_Complete";
                    shop_Text_ToolTip.Localize();
                }
                else
                {
                    shop_Text_ToolTip.key = "NoDiamond";
                    shop_Text_ToolTip.Localize();
                }
                break;

            case "CashSlot_Gold_10000":
                if (ps.Diamond >= 100)
                {
                    ps.Diamond -= 100;
                    ps.Gold += 10000d;
                    shop_Text_ToolTip.key = "Tip_CashShop_Complete";
                    shop_Text_ToolTip.Localize();
                }
                else
                {
                    shop_Text_ToolTip.key = "NoDiamond";
                    shop_Text_ToolTip.Localize();
                }
                break;

            case "CashSlot_Gold_50000":
                if (ps.Diamond >= 500)
                {
                    ps.Diamond -= 500;
                    ps.Gold += 50000d;
                    shop_Text_ToolTip.key = "Tip_CashShop_Complete";
                    shop_Text_ToolTip.Localize();
                }
                else
                {
                    shop_Text_ToolTip.key = "NoDiamond";
                    shop_Text_ToolTip.Localize();
                }
                break;

            case "CashSlot_Mithril_10":
                if (ps.Diamond >= 30)
                {
                    ps.Diamond -= 30;
                    // Ten Mithril are granted by ten separate SetItem calls, one item per call.
                    for (int i = 0; i < 10; i++)
                    {
                        ItemManager.instance.SetItem("Event", "Mithril");
                    }
                    shop_Text_ToolTip.key = "Tip_CashShop_Complete";
                    shop_Text_ToolTip.Localize();
                }
                else
                {
                    shop_Text_ToolTip.key = "NoDiamond";
                    shop_Text_ToolTip.Localize();
                }
                break;

            case "CashSlot_Mithril_30":
                if (ps.Diamond >= 90)
                {
                    ps.Diamond -= 90;
                    // Thirty calls for 90 diamonds, the same per-unit rate as the 10-pack.
                    for (int i = 0; i < 30; i++)
                    {
                        ItemManager.instance.SetItem("Event", "Mithril");
                    }
                    shop_Text_ToolTip.key = "Tip_CashShop_Complete";
                    shop_Text_ToolTip.Localize();
                }
                else
                {
                    shop_Text_ToolTip.key = "NoDiamond";
                    shop_Text_ToolTip.Localize();
                }
                break;

            case "CashSlot_SagesPotion":
                // One SagesPotion for 10 diamonds, added as a Supplies item.
                if (ps.Diamond >= 10)
                {
                    ps.Diamond -= 10;
                    ItemManager.instance.SetItem("Supplies", "SagesPotion");
                    shop_Text_ToolTip.key = "Tip_CashShop_Complete";
                    shop_Text_ToolTip.Localize();
                }
                else
                {
                    shop_Text_ToolTip.key = "NoDiamond";
                    shop_Text_ToolTip.Localize();
                }
                break;

            default:
                break;
        }
    }
    #endregion
    #endregion

    #region ===== 아티팩트 기능 영역입니다 =====
    /// <summary>
    /// 아티팩트 슬롯을 선택합니다.
    /// </summary>
    /// <param name="slotNumber">아티팩트 슬롯 넘버</param>
    public void ArtifactSelect(byte slotNumber)
    {
        // slotNumber indexes ps.artifact, the artifact images and the rows of artifactsInfo, whose
        // column 1 is the base localisation key. For an owned artifact the tip key is "Info_" plus
        // that key. Otherwise the image is hidden, the info is blank and the tip key is
        // "HowToGet_" plus that key.
        SoundManager.instance.ButSound("Click");
        if (ps.artifact[slotNumber] == true) // 성물을 가지고 있다면 실행
        {
            art_BigImage.color = Color.white;
            art_BigImage.sprite = ItemDatabase.instance.inventoryArtifactImage[slotNumber];
            art_info_Text.key = ItemDatabase.instance.artifactsInfo[slotNumber, 1];
            art_info_Text.Localize();
            art_Tip_Text.key = "Info_" + ItemDatabase.instance.artifactsInfo[slotNumber, 1];
            art_Tip_Text.Localize();
        }
        else
        {
            art_BigImage.color = Color.clear;
            art_info_Text.key = "textNull";
            art_info_Text.Localize();
            art_Tip_Text.key = "HowToGet_" + ItemDatabase.instance.artifactsInfo[slotNumber, 1];
            art_Tip_Text.Localize();
        }
    }
    #endregion

    // ================================= 세팅 오브젝트 영역입니다 ================================= //
    #region 세팅 기능 영역입니다
    public void Setting_Apply()
    {
        // The control maximum is set again so the slider values read below stay within 0 to 7.
        setting_Slider_Ctrl_x.maxValue = 7;
        setting_Slider_Ctrl_y.maxValue = 7;

        // 오디오 세팅 적용
        GameObject.Find("BGM").GetComponent<AudioSource>().volume = setting_Slider_BGM.value;
        // The BGM slider drives both music sources.
        GameObject.Find("ShopBGM").GetComponent<AudioSource>().volume = setting_Slider_BGM.value;
        // The SE slider drives all five effect sources.
        GameObject.Find("PlayerSound").GetComponent<AudioSource>().volume = setting_Slider_SE.value;
        GameObject.Find("Player").GetComponent<AudioSource>().volume = setting_Slider_SE.value;
        GameObject.Find("ButSound").GetComponent<AudioSource>().volume = setting_Slider_SE.value;
        GameObject.Find("MapEffects").GetComponent<AudioSource>().volume = setting_Slider_SE.value;
        GameObject.Find("MonsterSound").GetComponent<AudioSource>().volume = setting_Slider_SE.value;
        // 조이스틱 세팅 연결
        JoystickManager.instance.deadZoneAjust_x = setting_Slider_Ctrl_x.value;
        JoystickManager.instance.deadZoneAjust_y = setting_Slider_Ctrl_y.value;
        // The dynamic-joystick choice is read straight from its toggle in the scene.
        JoystickManager.instance.isDynamic = GameObject.Find("DynamicJoyStick").GetComponent<Toggle>().isOn;

        // 세팅 세이브
        PlayerPrefs.SetInt("Setting", 1);
        // A "Setting" value of 1 marks that saved values exist, and Setting_Reset writes 0. Slider
        // values are stored as floats under their slider names.
        PlayerPrefs.SetFloat("setting_Slider_BGM", setting_Slider_BGM.value);
        PlayerPrefs.SetFloat("setting_Slider_SE", setting_Slider_SE.value);
        PlayerPrefs.SetFloat("setting_Slider_Ctrl_x", setting_Slider_Ctrl_x.value);
        PlayerPrefs.SetFloat("setting_Slider_Ctrl_y", setting_Slider_Ctrl_y.value);
        // The flag is stored inverted: 0 for a dynamic joystick and 1 for a fixed one.
        if (JoystickManager.instance.isDynamic == true)
        {
            PlayerPrefs.SetInt("DynamicJoyStick", 0);
        }
        else
        {
            PlayerPrefs.SetInt("DynamicJoyStick", 1);
        }
    }
    /// <summary>
    /// 세팅을 리셋하고, 세팅 값에 표시 합니다
    /// </summary>
    public void Setting_Reset()
    {
        // 세팅 값 -> 사운드 매니저 연결리셋
        GameObject.Find("BGM").GetComponent<AudioSource>().volume = 1;
        // Volumes go back to 1 and both dead zones to 4. The saved floats are not rewritten, but
        // the Setting flag is set to 0.
        GameObject.Find("ShopBGM").GetComponent<AudioSource>().volume = 1;
        GameObject.Find("PlayerSound").GetComponent<AudioSource>().volume = 1;
        GameObject.Find("Player").GetComponent<AudioSource>().volume = 1;
        GameObject.Find("ButSound").GetComponent<AudioSource>().volume = 1;
        GameObject.Find("MapEffects").GetComponent<AudioSource>().volume = 1;
        GameObject.Find("MonsterSound").GetComponent<AudioSource>().volume = 1;
        JoystickManager.instance.deadZoneAjust_x = 4;
        JoystickManager.instance.deadZoneAjust_y = 4;

        // 세팅 값들 반영
        setting_Slider_BGM.value = GameObject.Find("BGM").GetComponent<AudioSource>().volume;
        // Sliders re-read the sources instead of being set directly, so the display matches what
        // was just applied.
        setting_Slider_SE.value = GameObject.Find("PlayerSound").GetComponent<AudioSource>().volume;

        setting_Slider_Ctrl_x.maxValue = 7;
        setting_Slider_Ctrl_x.value = JoystickManager.instance.deadZoneAjust_x;
        setting_Slider_Ctrl_y.maxValue = 7;
        setting_Slider_Ctrl_y.value = JoystickManager.instance.deadZoneAjust_y;



        PlayerPrefs.SetInt("Setting", 0);
    }
    #endregion

    #region 크리에이터
    public void Creator()
    {
        // Shows the credit panel over the current tab without changing selectedMenu.
        SoundManager.instance.ButSound("Click");
        cradit.SetActive(true);
    }
    public void But_CreatorClose()
    {
        // Each close asks GoogleDataManager to unlock the Cradit achievement.
        SoundManager.instance.ButSound("Click");
        GoogleDataManager.instance.AchievementUnlock("Cradit");
        cradit.SetActive(false);
    }
    #endregion

    #region 랭킹 관련
    public void Ranking()
    {
        // Hands off to GoogleDataManager to show its leaderboard.
        GoogleDataManager.instance.LeaderBoard();
    }
    public void Achievements()
    {
        // Unity's Social API opens the platform's achievements screen.
        Social.ShowAchievementsUI();
    }
    #endregion

    // ===== 마법 슬롯에서 사용합니다
    public void MagicSlotSelectMsg(string key)
    {
        // Magic slots pass a localisation key, which becomes the magic tab's tooltip.
        magic_Text_ToolTip.key = key;
        magic_Text_ToolTip.Localize();
    }

    #region 코드 입력
    public void CodeEnter()
    {
        Debug.Log("엔터 버튼 클릭");
        // The input text component is found again on each press. Its raw text goes unchanged to
        // PlayerStats.Code.
        codeText = GameObject.Find("CodeText_Feild_Text").GetComponent<Text>();
        Debug.Log("입력된 코드 : " + codeText.text);
        PlayerStats.instance.Code(codeText.text);
        SoundManager.instance.ButSound("Click");
    }
    #endregion

    #region 세이브 하기
    public void SaveGame()
    {
        // Saving is delegated to SaveManager.WebSave after the click sound.
        sound.ButSound("Click");
        SaveManager.instance.WebSave();
    }
    #endregion

    #region 크로스 쇼크 관련
    public void CrossShockBut()
    {
        // Opens the panel with the waiting text showing and clears slots left from an earlier
        // list. The clearing comes before the request, so a repeated open does not duplicate
        // entries.
        crossShock.SetActive(true);
        crossShock_waitText.SetActive(true);

        GameObject crossShock_Contant = GameObject.Find("CrossShock_Contant");

        CrossShockSlot[] slots = crossShock_Contant.GetComponentsInChildren<CrossShockSlot>();

        if (slots != null)
            foreach (CrossShockSlot slot in slots)
            {
                Destroy(slot.gameObject);
            }

        // Asks csCrossShock for its list. MakeCrossShockList builds the slots from
        // csCrossShock.instance.AdList.
        csCrossShock.instance.Get_GetList();
    }
    public void MakeCrossShockList()
    {
        crossShock.SetActive(true);

        // Once the list is being built, the waiting text is hidden.
        crossShock_waitText.SetActive(false);

        // 생성
        Debug.Log("CrossShock Start");
        GameObject crossShock_Contant = GameObject.Find("CrossShock_Contant");

        // One slot per entry in AdList, parented under the content object.
        foreach (adItem app in csCrossShock.instance.AdList)
        {
            GameObject slot = Instantiate(crossSlot, Vector3.zero, Quaternion.identity) as GameObject;

            slot.transform.parent = crossShock_Contant.transform;

            slot.GetComponent<CrossShockSlot>().name = app.Name;
            slot.GetComponent<CrossShockSlot>().introduce = app.Introduce;
            slot.GetComponent<CrossShockSlot>().appKey = app.AppKey;
            // The icon is cut from the fixed rectangle 0,0 to 75,75 of the app texture, with its
            // pivot at the bottom-left corner.
            slot.GetComponent<CrossShockSlot>().icon = Sprite.Create(app.Texture, Rect.MinMaxRect(0, 0, 75, 75), Vector3.zero);
            // Reset is called only after name, introduce, appKey and icon have been assigned.
            slot.GetComponent<CrossShockSlot>().Reset();
        }
    }
    #endregion
    // =============================================================================================================== //   
}
