/*
 * Runs the town shop screen. ShopStart stores which shop is open and shows its panel, portrait,
 * name and opening line. The button handlers then switch on that shop name, and on the current
 * submenu, to buy, sell, upgrade, bank gold, rest, revert losses or restore gear. Money, items and
 * equipment are read and changed directly on PlayerStats.instance, and the gold and diamond labels
 * are refreshed afterwards. Buy, sell and upgrade views are rebuilt from slotPrefab, and the slot
 * index in selectNumber links SelectedItem's preview to OnClick_Paid's transaction. Yes/no
 * questions are routed through eventPanelValue.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class ShopManager : MonoBehaviour {
    /// <summary>
    /// Singleton slot that Awake fills with the first instance; a later copy destroys its own
    /// GameObject.
    /// </summary>
    public static ShopManager instance = null;
    public SoundManager sound;
    /// <summary>
    /// Portraits indexed by shop: 0 tool shop, 1 item shop, 2 bank, 3 inn, 4 cathedral, 5 augur, as
    /// read by the panel methods below.
    /// </summary>
    public Sprite[] shopImageSource;
    private Image shop_Image;
    private UILocalize shop_Dialog;
    private UILocalize shop_LabelText;
    private GameObject shop_Event_Panel;
    private GameObject shop_toolShop;
    private GameObject shop_ToolShop_Menu;
    private GameObject shop_ItemShop_Menu;
    private GameObject shop_ToolShop_Menu_Equipment;
    private GameObject shop_ItemView;
    public GameObject slotPrefab;
    /// <summary>
    /// Slot objects currently in Shop_Content, destroyed and rebuilt by each list method. In the
    /// sell and upgrade lists, entries for filtered-out items stay null so that each index still
    /// matches itemStorage.
    /// </summary>
    private GameObject[] itemViewList;
    /// <summary>
    /// Fixed catalogue of 25 entries built in Start; SelectedItem and OnClick_Paid index it by
    /// selectNumber in buy mode.
    /// </summary>
    private ItemSlot[] sellItemList_ToolShop;
    private ItemSlot[] sellItemList_ItemShop;
    private UILocalize but_Buy;
    private Text priceText;
    /// <summary>
    /// Names the question waiting on the yes/no panel ("Inn", "Revert", "RevertGold", "Cotiong",
    /// "Repair"). OnClick_Event_Yes and OnClick_Event_No compare it by exact string.
    /// </summary>
    private string eventPanelValue = "";
    /// <summary>
    /// Current item view mode, "Buy", "Sell" or "Upgrade". It decides how SelectedItem and
    /// OnClick_Paid read selectNumber.
    /// </summary>
    private string menuType = "";
    /// <summary>
    /// Name passed to ShopStart; OnClick_ShopBack, the list builders and the purchase code switch
    /// on it.
    /// </summary>
    private string shopType;
    /// <summary>
    /// Index into the list matching menuType, or -1 for no selection. OnClick_Paid refuses to act
    /// while it is -1.
    /// </summary>
    private int selectNumber;
    /// <summary>
    /// True while the bank view moves gold into the bank and false while it withdraws; the
    /// percentage buttons and OnClick_BankWork branch on it.
    /// </summary>
    private bool isDeposit = true;
    private GameObject bank;
    private GameObject shop_BankMenu;
    private GameObject shop_BankView;
    private Text bank_Stats;
    private Slider bank_Stats_Scrollbar;
    private Text bank_Money_Now;
    private UILocalize bank_Event_But_Text;
    private GameObject augur;
    private GameObject cathedral;
    private GameObject inn;
    /// <summary>
    /// Set by handlers that open a sub-view (buy, sell, equipment, deposit, withdrawal).
    /// OnClick_ShopBack uses it to choose between returning to the shop's main menu and leaving the
    /// shop.
    /// </summary>
    private bool otherTap;
    /// <summary>
    /// Press counter for But_itemShopChest; its value picks which of four dialog lines is shown.
    /// </summary>
    private byte boobes;
    // Use this for initialization
    void Start() {
        // Both catalogues are filled here rather than in Awake, so the ItemDatabase lookups happen
        // after every object's Awake has run.
        SetupItemList_ToolShop();
        SetupItemList_ItemShop();

    }
    #region 레이아웃 컴포넌트 

    /// <summary>
    /// GameObject.Find only returns active objects, so every panel looked up here must be active in
    /// the scene when Awake runs. The panel methods hide them later.
    /// </summary>
    void Awake() {
        // The first ShopManager claims the static slot; any later one destroys its own GameObject.
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Debug.Log("Root! You try to make same instans! Check it Here");

            Destroy(this.gameObject);
            DontDestroyOnLoad(this.gameObject);
        }
        //Singleton
        Debug.Log("Root : ShopManager GameObject Find");

        shop_Image = GameObject.Find("ShopImage").GetComponent<Image>();
        shop_Dialog = GameObject.Find("Shop_DialogPanel_Text").GetComponent<UILocalize>();
        shop_LabelText = GameObject.Find("Shop_Labal_Text").GetComponent<UILocalize>();

        shop_toolShop = GameObject.Find("ToolShop");
        shop_Event_Panel = GameObject.Find("Shop_Event_Panel");

        shop_ToolShop_Menu = GameObject.Find("Shop_ToolShop_Menu");
        shop_ItemShop_Menu = GameObject.Find("Shop_ItemShop_Menu");
        shop_ToolShop_Menu_Equipment = GameObject.Find("Shop_ToolShop_Equipment");
        shop_ItemView = GameObject.Find("Shop_ItemView");
        priceText = GameObject.Find("Shop_Paid_Price").GetComponent<Text>();
        but_Buy = GameObject.Find("Shop_Event_But_Buy_Text").GetComponent<UILocalize>();
        bank = GameObject.Find("Shop_Bank");
        shop_BankMenu = GameObject.Find("Shop_Bank_Menu");
        shop_BankView = GameObject.Find("Shop_BankView");

        bank_Stats = GameObject.Find("Bank_Stats").GetComponent<Text>();
        bank_Stats_Scrollbar = GameObject.Find("Bank_Stats_Scrollbar").GetComponent<Slider>();
        bank_Money_Now = GameObject.Find("Bank_Money_Now").GetComponent<Text>();
        bank_Event_But_Text = GameObject.Find("Bank_Event_But_Text").GetComponent<UILocalize>();

        augur = GameObject.Find("Shop_Augur");
        cathedral = GameObject.Find("Shop_Cathedral");
        inn = GameObject.Find("Shop_Inn");

        // Kept as a field because almost every handler plays a button sound through it.
        sound = SoundManager.instance;
        Debug.Log("Root : ShopManager GameObject Finshed");
    } 
    #endregion
    #region 메뉴 

    /// <summary>
    /// Entry point for opening a shop. It stores shopName in shopType for later handlers, refreshes
    /// the gold and diamond labels, and lets the dialog type out again. It then shows the matching
    /// panel. A name outside the six cases still sets shopType but leaves the panels unchanged.
    /// </summary>
    public void ShopStart(string shopName) {

        GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
        GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
        SoundManager.instance.ShopOpen();

        shopType = shopName;
        sound.ButSound("ShopOpen");

        // With typingSkip false the dialog types normally; ShowEventPanel waits until this turns
        // true again.
        shop_Dialog.typingSkip = false;

        switch (shopName) {
            case "ToolShop":
                ToolShop();
                break;
            case "ItemShop":
                ItemShop();
                break;
            case "Bank":
                Bank();
                break;
            case "Inn":
                Inn();
                break;
            case "Augur":
                Augur();
                break;
            case "Cathedral":
                Cathedral();
                break;
        }

    }

    /// <summary>
    /// Back button. It clears the selection and redraws the current shop's main menu. If no
    /// sub-view was opened since the last back press (otherTap false), it also leaves the shop, so
    /// one press from a sub-view returns to the menu and a second press exits.
    /// </summary>
    public void OnClick_ShopBack() {
        sound.ButSound("Tap");
        selectNumber = -1;
        GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
        GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
        shop_Dialog.typingSkip = false;
        switch (shopType) {
            case "ToolShop":
                ToolShop();
                if (otherTap == false) {
                    OnClick_ShopOut();
                }
                break;
            case "ItemShop":
                ItemShop();
                if (otherTap == false) {
                    OnClick_ShopOut();
                }
                break;
            case "Bank":
                Bank();
                if (otherTap == false) {
                    OnClick_ShopOut();
                }
                break;
            case "Inn":
                Inn();
                if (otherTap == false) {
                    OnClick_ShopOut();
                }
                break;
            case "Augur":
                Augur();
                if (otherTap == false) {
                    OnClick_ShopOut();
                }
                break;
            case "Cathedral":
                Cathedral();
                if (otherTap == false) {
                    OnClick_ShopOut();
                }
                break;
        }
        // Reset after the switch so the next back press, without a new sub-view, closes the shop.
        otherTap = false;
    }

    public void CloseShop() {

    }


    /// <summary>
    /// Hides the top-level panel of every shop. The panel methods call it first so that only the
    /// chosen shop's panel stays visible.
    /// </summary>
    private void CloseAllShopPanel() {
        shop_toolShop.SetActive(false);
        shop_ItemShop_Menu.SetActive(false);
        bank.SetActive(false);
        augur.SetActive(false);
        cathedral.SetActive(false);
        inn.SetActive(false);

    }

    /// <summary>
    /// Hides the sub-views inside a shop (yes/no panel, tool menu, equipment menu, item list, bank
    /// view) so each menu switch starts clean.
    /// </summary>
    private void CloseOther() {
        shop_Event_Panel.SetActive(false);
        shop_ToolShop_Menu.SetActive(false);
        shop_ToolShop_Menu_Equipment.SetActive(false);
        shop_ItemView.SetActive(false);
        shop_BankView.SetActive(false);
    }

    /// <summary>
    /// The tool shop and the item shop share the shop_toolShop panel and differ in portrait, texts
    /// and which menu is activated. Order matters: CloseOther runs after the panel is shown and
    /// before the menu is turned on, so the menu is not hidden again.
    /// </summary>
    public void ToolShop() {
        CloseAllShopPanel();
        shop_toolShop.SetActive(true);
        CloseOther();

        shop_Image.sprite = shopImageSource[0];
        shop_LabelText.key = "Shop_Name_Tool";
        shop_LabelText.Localize();
        shop_Dialog.key = "Shop_NPC_Tool_Dialog1";
        shop_Dialog.Localize();

        shop_ToolShop_Menu.SetActive(true);

    }

    /// <summary>
    /// Same layout as ToolShop, but it shows the item shop menu; shop_ItemShop_Menu is hidden by
    /// CloseAllShopPanel, not CloseOther.
    /// </summary>
    public void ItemShop() {
        CloseAllShopPanel();
        shop_toolShop.SetActive(true);
        CloseOther();

        shop_Image.sprite = shopImageSource[1];
        shop_LabelText.key = "Shop_Name_Item";
        shop_LabelText.Localize();
        shop_Dialog.key = "Shop_NPC_Item_Dialog1";
        shop_Dialog.Localize();

        shop_ItemShop_Menu.SetActive(true);
    }

    /// <summary>
    /// Shows the bank panel and its menu; the amount view stays hidden until a deposit or
    /// withdrawal is chosen.
    /// </summary>
    public void Bank() {
        CloseAllShopPanel();
        bank.SetActive(true);
        CloseOther();

        shop_Image.sprite = shopImageSource[2];
        shop_LabelText.key = "Shop_Name_Bank";
        shop_LabelText.Localize();
        shop_Dialog.key = "Shop_NPC_Bank_Dialog1";
        shop_Dialog.Localize();

        shop_BankMenu.SetActive(true);
    }

    /// <summary>
    /// Unlike the shared shop panel, the augur, cathedral and inn panels are turned on last, after
    /// both close calls.
    /// </summary>
    public void Augur() {
        CloseAllShopPanel();
        CloseOther();

        shop_Image.sprite = shopImageSource[5];
        shop_LabelText.key = "Shop_Name_Augur";
        shop_LabelText.Localize();
        shop_Dialog.key = "Shop_NPC_Augur_Dialog1";
        shop_Dialog.Localize();
        augur.SetActive(true);

    }

    public void Cathedral() {
        CloseAllShopPanel();
        CloseOther();

        shop_Image.sprite = shopImageSource[4];
        shop_LabelText.key = "Shop_Name_Cathedral";
        shop_LabelText.Localize();
        shop_Dialog.key = "Shop_NPC_Cathedra_Dialog1";
        shop_Dialog.Localize();

        cathedral.SetActive(true);
    }

    public void Inn() {

        CloseAllShopPanel();
        CloseOther();

        shop_Image.sprite = shopImageSource[3];
        shop_LabelText.key = "Shop_Name_Inn";
        shop_LabelText.Localize();
        shop_Dialog.key = "Shop_NPC_Inn_Dialog1";
        shop_Dialog.Localize();

        inn.SetActive(true);
    }
    #endregion
    #region NPC 대화 
    public void OnClick_Inn_Dialog() {
        sound.ButSound("Click");
        shop_Dialog.key = "Shop_NPC_Inn_Dialog2";
        shop_Dialog.Localize();
    }

    /// <summary>
    /// Asks the rest question and opens the yes/no panel once the line has finished typing; a yes
    /// leads to InnRest.
    /// </summary>
    public void OnClick_Inn_Rest() {
        eventPanelValue = "Inn";
        sound.ButSound("Click");
        shop_Dialog.key = "Shop_NPC_Inn_Dialog3";
        shop_Dialog.Localize();
        // Started by name, so StopCoroutine("ShowEventPanel") with the same string can stop it.
        StartCoroutine("ShowEventPanel");
    }

    public void OnClick_Cathedral_Dialog() {
        sound.ButSound("Click");
        shop_Dialog.key = "Shop_NPC_Cathedra_Dialog2";
        shop_Dialog.Localize();
    }

    public void OnClick_Augur_Dialog() {
        sound.ButSound("Click");
        shop_Dialog.key = "Shop_NPC_Augur_Dialog2";
        shop_Dialog.Localize();
    }
    /// <summary>
    /// Asks whether to restore lost experience; a yes leads to RevertStart.
    /// </summary>
    public void Revert() {
        eventPanelValue = "Revert";
        sound.ButSound("Click");
        shop_Dialog.key = "Shop_NPC_Augur_Dialog3";
        shop_Dialog.Localize();
        StartCoroutine("ShowEventPanel");
    }
    /// <summary>
    /// Gold version of Revert; a yes leads to RevertStartGold.
    /// </summary>
    public void RevertGold() {
        eventPanelValue = "RevertGold";
        sound.ButSound("Click");
        shop_Dialog.key = "Shop_NPC_Augur_Dialog3_1";
        shop_Dialog.Localize();
        StartCoroutine("ShowEventPanel");
    }
    /// <summary>
    /// Saves through SaveManager with no cost or confirmation.
    /// </summary>
    public void SaveGame() {
        sound.ButSound("Click");
        SaveManager.instance.Save();
        shop_Dialog.key = "Shop_NPC_Augur_Dialog6";
        shop_Dialog.Localize();
    }

    public void OnClick_Bank_Dialog() {
        sound.ButSound("Click");
        shop_Dialog.key = "Shop_NPC_Bank_Dialog2";
        shop_Dialog.Localize();

    }

    /// <summary>
    /// Restores health to HealthMax at no charge, unlike InnRest, which costs 5 gold.
    /// </summary>
    public void CathedraRest() {
        sound.ButSound("Click");
        PlayerStats.instance.Health = PlayerStats.instance.HealthMax;
        shop_Dialog.key = "Shop_NPC_Cathedra_Dialog3";
        shop_Dialog.Localize();
    }
    /// <summary>
    /// Opens the amount view for depositing. The slider's range becomes the player's carried gold
    /// and its value starts at 0. OnClick_BankWork calls this again after each transfer to refresh
    /// the range and the bank balance.
    /// </summary>
    public void OnClick_Bank_Deposit() {
        otherTap = true;
        shop_BankView.SetActive(true);
        isDeposit = true;

        shop_Dialog.key = "Shop_NPC_Bank_Dialog3";
        shop_Dialog.Localize();
        sound.ButSound("Click");

        bank_Event_But_Text.key = "Bank_But_Deposit";
        bank_Event_But_Text.Localize();
        bank_Stats.text = "" + PlayerStats.instance.BankGold;
        // The value is zeroed before the new maxValue is set, so it always starts from an empty
        // amount.
        bank_Stats_Scrollbar.value = 0;
        bank_Stats_Scrollbar.maxValue = ((float)PlayerStats.instance.Gold);
    }

    /// <summary>
    /// Withdrawal counterpart of OnClick_Bank_Deposit; the slider range becomes the banked gold
    /// instead.
    /// </summary>
    public void OnClick_Bank_Withdrawal() {
        otherTap = true;
        shop_BankView.SetActive(true);
        isDeposit = false;

        shop_Dialog.key = "Shop_NPC_Bank_Dialog4";
        shop_Dialog.Localize();
        sound.ButSound("Click");
        bank_Event_But_Text.key = "Bank_But_Withdrawal";
        bank_Event_But_Text.Localize();

        bank_Stats.text = "" + PlayerStats.instance.BankGold;
        bank_Stats_Scrollbar.value = 0;
        bank_Stats_Scrollbar.maxValue = ((float)PlayerStats.instance.BankGold);
    }

    /// <summary>
    /// Percentage buttons set the slider to a share of the balance being moved: carried gold for a
    /// deposit, banked gold for a withdrawal. For example, with 250 gold, 10% gives 25.
    /// </summary>
    public void OnClick_Bank_10() {
        if (isDeposit == true) {
            bank_Stats_Scrollbar.value = (float)PlayerStats.instance.Gold / 10f;

        } else {
            bank_Stats_Scrollbar.value = (float)PlayerStats.instance.BankGold / 10f;
        }

    }
    public void OnClick_Bank_25() {
        if (isDeposit == true) {
            // With 250 gold this gives 62.5; OnClick_BankWork truncates it with an int cast, so 62
            // is moved.
            bank_Stats_Scrollbar.value = (float)(PlayerStats.instance.Gold * 25d) / 100f;

        } else {
            bank_Stats_Scrollbar.value = (float)(PlayerStats.instance.BankGold * 25d) / 100f;

        }
    }

    public void OnClick_Bank_50() {
        if (isDeposit == true) {
            bank_Stats_Scrollbar.value = (float)PlayerStats.instance.Gold / 2f;
        } else {

            bank_Stats_Scrollbar.value = (float)PlayerStats.instance.BankGold / 2f;
        }
    }
    public void OnClick_Bank_75() {
        if (isDeposit == true) {
            bank_Stats_Scrollbar.value = (float)(PlayerStats.instance.Gold * 75d) / 100f;

        } else {
            bank_Stats_Scrollbar.value = (float)(PlayerStats.instance.BankGold * 75d) / 100f;

        }
    }

    public void OnClick_Bank_100() {
        if (isDeposit == true) {
            // 100% sets the value equal to the maxValue chosen when the view opened.
            bank_Stats_Scrollbar.value = (float)PlayerStats.instance.Gold;

        } else {
            bank_Stats_Scrollbar.value = (float)(PlayerStats.instance.BankGold);

        }
    }

    /// <summary>
    /// Moves the slider amount, truncated to an int, between Gold and BankGold. For example,
    /// depositing 62.5 adds 62 to BankGold and takes 62 from Gold. The slider is zeroed before the
    /// refresh call so the new maximum applies to an empty amount.
    /// </summary>
    public void OnClick_BankWork() {

        if (isDeposit == true) {
            PlayerStats.instance.BankGold += (int)bank_Stats_Scrollbar.value;
            PlayerStats.instance.Gold -= (int)bank_Stats_Scrollbar.value;
            bank_Stats_Scrollbar.value = 0;


            // Refreshes the range and balance text. It also sets its own dialog line, which the
            // next two statements replace with the success line.
            OnClick_Bank_Deposit();
            GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
            shop_Dialog.key = "Shop_NPC_Bank_Dialog5";
            shop_Dialog.Localize();
            sound.ButSound("Buy");
        } else {
            PlayerStats.instance.BankGold -= (int)bank_Stats_Scrollbar.value;
            PlayerStats.instance.Gold += (int)bank_Stats_Scrollbar.value;
            bank_Stats_Scrollbar.value = 0;
            OnClick_Bank_Withdrawal();
            GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
            shop_Dialog.key = "Shop_NPC_Bank_Dialog6";
            shop_Dialog.Localize();
            sound.ButSound("Buy");

        }



    }

    /// <summary>
    /// A UnityEngine.Object in a condition is true while it exists, whether or not it is active. So
    /// the amount label and the gold label are rewritten every frame as long as the bank view was
    /// found in Awake.
    /// </summary>
    public void Update() {
        if (shop_BankView) {
            bank_Money_Now.text = "" + (int)bank_Stats_Scrollbar.value;
            GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
        }


    }

    /// <summary>
    /// Leaves the shop. Setting typingSkip true here also ends the wait in any running
    /// ShowEventPanel coroutine.
    /// </summary>
    public void OnClick_ShopOut() {
        shop_Dialog.typingSkip = true;
        sound.ButSound("Click");
        sound.ShopClose();
        UIManager.instance.CloseMenu();
    }

    #endregion
    #region 원터치 대화 
    public void OnClick_ToolShop_Dialog() {
        sound.ButSound("Click");
        shop_Dialog.key = "Shop_NPC_Tool_Dialog2";
        shop_Dialog.Localize();
    }

    public void OnClick_ItemShop_Dialog() {
        sound.ButSound("Click");
        shop_Dialog.key = "Shop_NPC_Item_Dialog2";
        shop_Dialog.Localize();
    }
    #endregion
    #region 상점 입출력 
    /// <summary>
    /// Opens the buy list for the current shopType. It sets otherTap so that back returns to the
    /// menu, and clears the selection so Paid cannot act on an old index.
    /// </summary>
    public void OnClick_Shop_Buy() {
        otherTap = true;
        menuType = "Buy";
        selectNumber = -1;
        sound.ButSound("Click");
        CloseOther();
        shop_ItemView.SetActive(true);

        but_Buy.key = "Shop_Paid";
        but_Buy.Localize();

        ShopViewList();
    }

    /// <summary>
    /// Opens the sell list built from the player's storage; the button text switches to the sell
    /// label.
    /// </summary>
    public void OnClick_ToolShop_Sell() {
        otherTap = true;
        menuType = "Sell";
        selectNumber = -1;
        sound.ButSound("Click");
        CloseOther();
        shop_ItemView.SetActive(true);
        but_Buy.key = "Shop_Paid_Sell";
        but_Buy.Localize();

        ShopSellList();
    }

    /// <summary>
    /// Opens the tool shop's equipment services (coating, repair, upgrade).
    /// </summary>
    public void OnClick_Equipment() {
        otherTap = true;
        sound.ButSound("Click");
        CloseOther();
        shop_ToolShop_Menu_Equipment.SetActive(true);
    }
    /// <summary>
    /// The value "Cotiong" must match the string checked in OnClick_Event_Yes and OnClick_Event_No.
    /// </summary>
    public void OnClick_Coting() {
        eventPanelValue = "Cotiong";
        sound.ButSound("Click");

        shop_Dialog.key = "ToolShop_Cotiong";
        shop_Dialog.Localize();
        StartCoroutine("ShowEventPanel");
    }

    /// <summary>
    /// Unlike the other questions, this shows the yes/no panel at once instead of waiting for the
    /// dialog through ShowEventPanel.
    /// </summary>
    public void OnClick_Repair() {
        eventPanelValue = "Repair";
        sound.ButSound("Click");

        shop_Dialog.key = "ToolShop_Repair";
        shop_Dialog.Localize();
        shop_Event_Panel.SetActive(true);
    }

    /// <summary>
    /// Opens the upgrade list of weapons, armor and shields. This handler does not set otherTap.
    /// </summary>
    public void OnClick_Upgrade() {
        menuType = "Upgrade";
        selectNumber = -1;
        sound.ButSound("Click");

        CloseOther();
        shop_ItemView.SetActive(true);
        shop_Dialog.key = "ToolShop_Upgrade";
        shop_Dialog.Localize();
        but_Buy.key = "Shop_Upgread";
        but_Buy.Localize();
        UpgreadList();
    }


    /// <summary>
    /// Polls once per frame until shop_Dialog.typingSkip becomes true, for example through
    /// SkipShopMsg or OnClick_ShopOut, and then shows the yes/no panel. The do-while always waits
    /// at least one frame.
    /// </summary>
    public IEnumerator ShowEventPanel() {
        do {
            yield return null;
        } while (shop_Dialog.typingSkip == false);
        shop_Event_Panel.SetActive(true);
        yield return null;
    }

    /// <summary>
    /// Dispatches the yes answer on eventPanelValue; each target method hides the panel itself.
    /// </summary>
    public void OnClick_Event_Yes() {
        sound.ButSound("Click");

        if (eventPanelValue == "Cotiong") {
            Coting();
        } else if (eventPanelValue == "Repair") {
            Repair();
        } else if (eventPanelValue == "Revert") {
            RevertStart();
        } else if (eventPanelValue == "RevertGold") {
            RevertStartGold();
        } else if (eventPanelValue == "Inn") {
            InnRest();
        }
    }

    /// <summary>
    /// Shows the refusal line for the pending question, hides the panel and plays the "NoMoney"
    /// sound for every case.
    /// </summary>
    public void OnClick_Event_No() {
        sound.ButSound("Click");
        if (eventPanelValue == "Cotiong") {
            shop_Dialog.key = "ToolShop_No";
            shop_Dialog.Localize();
        } else if (eventPanelValue == "Repair") {
            shop_Dialog.key = "ToolShop_No";
            shop_Dialog.Localize();
        } else if (eventPanelValue == "Revert") {
            shop_Dialog.key = "Shop_NPC_Augur_Dialog7";
            shop_Dialog.Localize();
        } else if (eventPanelValue == "RevertGold") {
            shop_Dialog.key = "Shop_NPC_Augur_Dialog7";
            shop_Dialog.Localize();
        } else if (eventPanelValue == "Inn") {
            shop_Dialog.key = "Shop_NPC_Inn_Dialog6";
            shop_Dialog.Localize();
        }
        shop_Event_Panel.SetActive(false);
        sound.ButSound("NoMoney");
    }

    /// <summary>
    /// Costs 5 gold and restores health to HealthMax. With exactly 5 gold the check passes and Gold
    /// becomes 0.
    /// </summary>
    public void InnRest() {
        shop_Event_Panel.SetActive(false);
        if (PlayerStats.instance.Gold >= 5) {
            PlayerStats.instance.Gold -= 5;
            PlayerStats.instance.Health = PlayerStats.instance.HealthMax;
            shop_Dialog.key = "Shop_NPC_Inn_Dialog5";
            shop_Dialog.Localize();
            sound.ButSound("Tap");
        } else {
            shop_Dialog.key = "Shop_NPC_Inn_Dialog4";
            shop_Dialog.Localize();
            sound.ButSound("Tap");
        }
    }

    /// <summary>
    /// Costs 3 diamonds to add LostExp back to Exp and zero it. With no lost experience, a separate
    /// line is shown and nothing is charged. The diamond label is refreshed in both cases whenever
    /// the player has at least 3 diamonds.
    /// </summary>
    public void RevertStart() {
        shop_Event_Panel.SetActive(false);
        if (PlayerStats.instance.Diamond >= 3) {
            if (PlayerStats.instance.LostExp == 0) {
                shop_Dialog.key = "Shop_NPC_Augur_Dialog8";
                shop_Dialog.Localize();
            } else {
                PlayerStats.instance.Diamond -= 3;
                PlayerStats.instance.Exp += PlayerStats.instance.LostExp;
                PlayerStats.instance.LostExp = 0;

                shop_Dialog.key = "Shop_NPC_Augur_Dialog5";
                shop_Dialog.Localize();
                sound.ButSound("Tap");
            }
            GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
        } else {
            shop_Dialog.key = "Shop_NPC_Augur_Dialog4";
            shop_Dialog.Localize();
        }
    }
    /// <summary>
    /// Same rule as RevertStart, applied to Player_Lost_Gold: 3 diamonds return the lost gold to
    /// Gold and zero the record.
    /// </summary>
    public void RevertStartGold() {
        shop_Event_Panel.SetActive(false);
        if (PlayerStats.instance.Diamond >= 3) {
            if (PlayerStats.instance.Player_Lost_Gold == 0) {
                shop_Dialog.key = "Shop_NPC_Augur_Dialog8_2";
                shop_Dialog.Localize();
            } else {
                PlayerStats.instance.Diamond -= 3;
                PlayerStats.instance.Gold += PlayerStats.instance.Player_Lost_Gold;
                PlayerStats.instance.Player_Lost_Gold = 0;

                shop_Dialog.key = "Shop_NPC_Augur_Dialog5";
                shop_Dialog.Localize();
                sound.ButSound("Tap");
            }
            GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
            GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
        } else {
            shop_Dialog.key = "Shop_NPC_Augur_Dialog4";
            shop_Dialog.Localize();
        }
    }

    /// <summary>
    /// Costs 200 gold and resets CsValue to CsMaxValue on the first equipped weapon found in
    /// itemStorage. The early return on success skips the label refresh at the end. With enough
    /// gold but no equipped weapon, nothing is charged.
    /// </summary>
    public void Coting() {
        shop_Event_Panel.SetActive(false);
        if (PlayerStats.instance.Gold >= 200) {
            for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++) {
                if (PlayerStats.instance.itemStorage[i].Category == "Weapon" && PlayerStats.instance.itemStorage[i].IsUse == true) {
                    PlayerStats.instance.itemStorage[i].CsValue = PlayerStats.instance.itemStorage[i].CsMaxValue;
                    PlayerStats.instance.Gold -= 200;
                    shop_Dialog.key = "ToolShop_Yes";
                    shop_Dialog.Localize();
                    sound.ButSound("Coting");
                    return;
                }
            }
            shop_Dialog.key = "ToolShop_NoWeapon";
            shop_Dialog.Localize();
            sound.ButSound("NoMoney");
        } else {
            shop_Dialog.key = "ToolShop_NotEnoughMoney";
            shop_Dialog.Localize();
        }
        GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
        GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
    }

    /// <summary>
    /// Shield version of Coting at 100 gold: the first equipped shield in storage gets CsValue
    /// reset to CsMaxValue.
    /// </summary>
    public void Repair() {
        shop_Event_Panel.SetActive(false);
        if (PlayerStats.instance.Gold >= 100) {
            for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++) {
                if (PlayerStats.instance.itemStorage[i].Category == "Shield" && PlayerStats.instance.itemStorage[i].IsUse == true) {
                    PlayerStats.instance.itemStorage[i].CsValue = PlayerStats.instance.itemStorage[i].CsMaxValue;
                    PlayerStats.instance.Gold -= 100;
                    shop_Dialog.key = "ToolShop_Yes";
                    shop_Dialog.Localize();
                    sound.ButSound("Repair");
                    return;
                }
            }
            shop_Dialog.key = "ToolShop_NoShield";
            shop_Dialog.Localize();
            sound.ButSound("NoMoney");
        } else {
            shop_Dialog.key = "ToolShop_NotEnoughMoney";
            shop_Dialog.Localize();
        }
        GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
    }

    /// <summary>
    /// Rebuilds the buy list for shopType from the fixed catalogue. The previous slot objects are
    /// destroyed first. Each new slot is parented under Shop_Content and named after its index, and
    /// the catalogue entry at that index supplies the slot's sprite.
    /// </summary>
    public void ShopViewList() {
        GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
        GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
        priceText.text = "";
        GameObject itemView = GameObject.Find("Shop_Content");
        if (itemViewList != null) {
            for (int i = 0; i < itemViewList.Length; i++) {
                Destroy(itemViewList[i]);
            }
        }

        switch (shopType) {
            case "ToolShop":
                itemViewList = new GameObject[sellItemList_ToolShop.Length]; // 아이템 뷰 리스트 갯수 정해줌
                for (int i = 0; i < itemViewList.Length; i++) {
                    itemViewList[i] = Instantiate(slotPrefab, transform.position, transform.rotation) as GameObject; // 프리팹을 생성
                    // Setting transform.parent keeps the world position, so each slot starts at
                    // this manager's position until the content layout places it.
                    itemViewList[i].transform.parent = itemView.transform;
                    itemViewList[i].name = "" + i;
                    var itemSlot = itemViewList[i].GetComponentInChildren<ItemSlot>();
                    itemSlot = sellItemList_ToolShop[i];
                    var itemImage = itemViewList[i].transform.FindChild("ItemSlot_Image").GetComponentInChildren<Image>();
                    itemImage.sprite = itemSlot.Image;
                }
                break;
            case "ItemShop":
                itemViewList = new GameObject[sellItemList_ItemShop.Length]; // 아이템 뷰 리스트 갯수 정해줌
                for (int i = 0; i < itemViewList.Length; i++) {
                    itemViewList[i] = Instantiate(slotPrefab, transform.position, transform.rotation) as GameObject; // 프리팹을 생성
                    itemViewList[i].transform.parent = itemView.transform;
                    itemViewList[i].name = "" + i;
                    var itemSlot = itemViewList[i].GetComponentInChildren<ItemSlot>();
                    itemSlot = sellItemList_ItemShop[i];
                    var itemImage = itemViewList[i].transform.FindChild("ItemSlot_Image").GetComponentInChildren<Image>();
                    itemImage.sprite = itemSlot.Image;
                }
                break;
        }






    }

    /// <summary>
    /// Rebuilds the sell list from itemStorage, showing only items that are neither in the "Event"
    /// category nor equipped. The array keeps storage indices, so a slot named "5" refers to
    /// itemStorage[5] and the skipped indices stay null.
    /// </summary>
    public void ShopSellList() {
        GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
        GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
        priceText.text = "";
        GameObject itemView = GameObject.Find("Shop_Content");
        if (itemViewList != null) {
            for (int i = 0; i < itemViewList.Length; i++) {
                Destroy(itemViewList[i]);
            }
        }

        itemViewList = new GameObject[PlayerStats.instance.itemStorage.Length]; // 아이템 뷰 리스트 갯수 정해줌
        for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++) {
            if (PlayerStats.instance.itemStorage[i].Category != "Event" && PlayerStats.instance.itemStorage[i].IsUse == false) {
                Debug.Log("Show sell list");
                itemViewList[i] = Instantiate(slotPrefab, transform.position, transform.rotation) as GameObject; // 프리팹을 생성
                itemViewList[i].transform.parent = itemView.transform;
                itemViewList[i].name = "" + i;
                var itemSlot = itemViewList[i].GetComponentInChildren<ItemSlot>();
                itemSlot = PlayerStats.instance.itemStorage[i];
                var itemImage = itemViewList[i].transform.FindChild("ItemSlot_Image").GetComponentInChildren<Image>();
                itemImage.sprite = itemSlot.Image;
            }
        }
    }

    /// <summary>
    /// Rebuilds the upgrade list from every Weapon, Armor and Shield entry in storage, equipped or
    /// not. Each slot's first Text child shows the level as "+N" in the lower-left corner, for
    /// example "+3".
    /// </summary>
    public void UpgreadList() {
        priceText.text = "";
        GameObject itemView = GameObject.Find("Shop_Content");
        if (itemViewList != null) {
            for (int i = 0; i < itemViewList.Length; i++) {
                Destroy(itemViewList[i]);
            }
        }

        itemViewList = new GameObject[PlayerStats.instance.itemStorage.Length]; // 아이템 뷰 리스트 갯수 정해줌
        for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++) {
            if (PlayerStats.instance.itemStorage[i].Category == "Weapon" || PlayerStats.instance.itemStorage[i].Category == "Armor" || PlayerStats.instance.itemStorage[i].Category == "Shield") {
                itemViewList[i] = Instantiate(slotPrefab, transform.position, transform.rotation) as GameObject; // 프리팹을 생성
                itemViewList[i].transform.parent = itemView.transform;
                itemViewList[i].name = "" + i;
                var itemSlot = itemViewList[i].GetComponentInChildren<ItemSlot>();
                itemSlot = PlayerStats.instance.itemStorage[i];
                var itemUpgrade = itemViewList[i].GetComponentInChildren<Text>();
                itemUpgrade.alignment = TextAnchor.LowerLeft;
                itemUpgrade.text = "+" + itemSlot.Upgrade;
                var itemImage = itemViewList[i].transform.FindChild("ItemSlot_Image").GetComponentInChildren<Image>();
                itemImage.sprite = itemSlot.Image;
            }
        }
    }
    #endregion
    #region 리스트 만들기 
    /// <summary>
    /// Fills the tool shop catalogue in a fixed order: indices 0–7 weapons, 8–16 armor, 17–24
    /// shields, 25 in total. Each entry is built from column 1 of the matching ItemDatabase table.
    /// SelectedItem builds the dialog key "ToolShop_ItemSelect_" + index, so these texts follow
    /// this order.
    /// </summary>
    public void SetupItemList_ToolShop() {
        Debug.Log("Make a Tool Shop List");
        int listing = 25;
        int numInfo = 0;
        sellItemList_ToolShop = new ItemSlot[listing];
        // 무기 
        for (int i = 0; i < 8; i++) {
            sellItemList_ToolShop[numInfo] = ItemDatabase.instance.SetItemSlot("Weapon", ItemDatabase.instance.weaponsInfo[i, 1]);
            numInfo++;
        }

        //갑옷 
        for (int i = 0; i < 9; i++) {
            sellItemList_ToolShop[numInfo] = ItemDatabase.instance.SetItemSlot("Armor", ItemDatabase.instance.armorInfo[i, 1]);
            numInfo++;
        }

        //방패 
        for (int i = 0; i < 8; i++) {
            sellItemList_ToolShop[numInfo] = ItemDatabase.instance.SetItemSlot("Shield", ItemDatabase.instance.shieldInfo[i, 1]);
            numInfo++;
        }
        Debug.Log("Finshed Tool Shop List");
    }

    /// <summary>
    /// Fills the item shop catalogue with the first 10 rows of suppliesItemInfo, all in the
    /// "Supplies" category.
    /// </summary>
    public void SetupItemList_ItemShop() {
        sellItemList_ItemShop = new ItemSlot[10];

        for (int i = 0; i < 10; ++i) {
            sellItemList_ItemShop[i] = ItemDatabase.instance.SetItemSlot("Supplies", ItemDatabase.instance.suppliesItemInfo[i, 1]);
        }
    }
    #endregion
    #region 상점 이벤트 
    /// <summary>
    /// Sets typingSkip to true, which releases a waiting ShowEventPanel.
    /// </summary>
    public void SkipShopMsg() {
        shop_Dialog.typingSkip = true;
    }
    /// <summary>
    /// Previews the slot the player picked and stores its index in selectNumber for OnClick_Paid.
    /// In buy mode, the index reads the catalogue of the current shop. In sell and upgrade modes,
    /// it reads itemStorage, and the offered or charged amount is Price / 10 with integer division,
    /// so a price of 255 gives 25.
    /// </summary>
    public void SelectedItem(int slotNumber) {
        shop_Dialog.typingSkip = false;
        selectNumber = slotNumber;
        if (menuType == "Buy") {
            switch (shopType) {
                case "ToolShop":
                    priceText.text = "" + sellItemList_ToolShop[selectNumber].Price;

                    shop_Dialog.key = "ToolShop_ItemSelect_" + slotNumber;
                    shop_Dialog.Localize();

                    GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
                    break;
                case "ItemShop":
                    priceText.text = "" + sellItemList_ItemShop[selectNumber].Price;

                    shop_Dialog.key = "ItmeShop_ItemSelect_" + slotNumber;
                    shop_Dialog.Localize();
                    GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
                    GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
                    break;
            }
        } else if (menuType == "Sell") {
            switch (shopType) {
                case "ToolShop":
                    priceText.text = "" + PlayerStats.instance.itemStorage[selectNumber].Price / 10;
                    shop_Dialog.ResetTyping();
                    // LocalizeAdd receives localization keys mixed with literal values (item name
                    // and amount) in reading order.
                    string[] sellItem1 = new string[] { "ToolShop_Sell_1", PlayerStats.instance.itemStorage[selectNumber].Name, "ToolShop_Sell_2", "" + PlayerStats.instance.itemStorage[selectNumber].Price / 10, "ToolShop_Sell_3" };
                    shop_Dialog.LocalizeAdd(sellItem1);
                    break;
                case "ItemShop":
                    priceText.text = "" + PlayerStats.instance.itemStorage[selectNumber].Price / 10;
                    string[] sellItem2 = new string[] { "ItemShop_Sell_1", PlayerStats.instance.itemStorage[selectNumber].Name, "ItemShop_Sell_2", "" + PlayerStats.instance.itemStorage[selectNumber].Price / 10, "ItemShop_Sell_3" };
                    shop_Dialog.LocalizeAdd(sellItem2);

                    GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
                    GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;

                    break;
            }
        } else if (menuType == "Upgrade") {
            // Items at +6 or lower get the standard upgrade line; higher ones get
            // ToolShop_Upgrade_4 in the middle part. The cost shown is Price / 10 either way.
            if (PlayerStats.instance.itemStorage[selectNumber].Upgrade <= 6) {
                priceText.text = "" + PlayerStats.instance.itemStorage[selectNumber].Price / 10;
                string[] upgradeItem1 = new string[] { "ToolShop_Upgrade_1", PlayerStats.instance.itemStorage[selectNumber].Name, "ToolShop_Upgrade_2", "" + PlayerStats.instance.itemStorage[selectNumber].Price / 10, "ToolShop_Upgrade_3" };
                shop_Dialog.LocalizeAdd(upgradeItem1);
            } else {
                priceText.text = "" + PlayerStats.instance.itemStorage[selectNumber].Price / 10;
                string[] upgradeItem1 = new string[] { "ToolShop_Upgrade_1", PlayerStats.instance.itemStorage[selectNumber].Name, "ToolShop_Upgrade_4", "" + PlayerStats.instance.itemStorage[selectNumber].Price / 10, "ToolShop_Upgrade_3" };
                shop_Dialog.LocalizeAdd(upgradeItem1);

                GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
                GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
            }
        }

        Debug.Log("Select : " + slotNumber);
    }

    /// <summary>
    /// Carries out the pending action for selectNumber according to menuType. Buy charges the
    /// catalogue price and hands the item to ItemManager.SetItem. Sell removes one unit and pays
    /// Price / 10. Upgrade consumes one Mithril and Price / 10 gold before rolling in Upgrade.
    /// </summary>
    public void OnClick_Paid() {
        sound.ButSound("Click");
        // selectNumber is -1 until an item is picked in the open buy, sell or upgrade view, and
        // again after leaving a submenu, after a sale and after an upgrade; the prompt here covers
        // only the tool and item shops.
        if (selectNumber == -1) {
            switch (shopType) {
                case "ToolShop":
                    shop_Dialog.key = "ToolShop_NoSelected";
                    shop_Dialog.Localize();
                    break;
                case "ItemShop":
                    shop_Dialog.key = "ItemShop_NoSelected";
                    shop_Dialog.Localize();
                    break;
            }
        } else { // selectNumber가 -1이 아니면

            Debug.Log("Select num : " + selectNumber);
            if (menuType == "Buy") {
                switch (shopType) {
                    case "ToolShop":
                        // The purchase goes through when gold equals the price exactly, leaving 0
                        // gold.
                        if (PlayerStats.instance.Gold >= sellItemList_ToolShop[selectNumber].Price) {
                            PlayerStats.instance.Gold -= sellItemList_ToolShop[selectNumber].Price;
                            ItemManager.instance.SetItem(sellItemList_ToolShop[selectNumber].Category, sellItemList_ToolShop[selectNumber].Name);

                            shop_Dialog.key = "ToolShop_ItemPaid_Buy";
                            shop_Dialog.Localize();

                            GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
                            sound.ButSound("Buy");
                        } else {
                            shop_Dialog.key = "ToolShop_NotEnoughMoney";
                            shop_Dialog.Localize();
                            sound.ButSound("NoMoney");
                        }
                        break;
                    case "ItemShop":
                        if (PlayerStats.instance.Gold >= sellItemList_ItemShop[selectNumber].Price) {
                            PlayerStats.instance.Gold -= sellItemList_ItemShop[selectNumber].Price;
                            ItemManager.instance.SetItem(sellItemList_ItemShop[selectNumber].Category, sellItemList_ItemShop[selectNumber].Name);

                            shop_Dialog.key = "ItemShop_ItemPaid_Buy";
                            shop_Dialog.Localize();

                            GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
                            sound.ButSound("Buy");
                        } else {
                            shop_Dialog.key = "ItemShop_NotEnoughMoney";
                            shop_Dialog.Localize();
                            sound.ButSound("NoMoney");
                        }
                        break;
                }

            } else if (menuType == "Sell") {
                switch (shopType) {
                    case "ToolShop":
                        // Removes one unit of the stack and pays Price / 10 with integer division;
                        // an item priced 9 or less sells for 0.
                        PlayerStats.instance.itemStorage[selectNumber].Count--;
                        PlayerStats.instance.Gold += PlayerStats.instance.itemStorage[selectNumber].Price / 10;
                        shop_Dialog.key = "ToolShop_ItemPaid_Sell";
                        shop_Dialog.Localize();

                        GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
                        sound.ButSound("Buy");
                        selectNumber = -1;
                        break;
                    case "ItemShop":
                        PlayerStats.instance.itemStorage[selectNumber].Count--;
                        PlayerStats.instance.Gold += PlayerStats.instance.itemStorage[selectNumber].Price / 10;
                        shop_Dialog.key = "ItemShop_ItemPaid_Sell";
                        shop_Dialog.Localize();

                        GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
                        sound.ButSound("Buy");
                        selectNumber = -1;
                        break;
                }
                // Storage is re-sorted and the list rebuilt because sorting can move entries. The
                // selection was reset to -1 above so no stale index is reused.
                ItemManager.instance.ItemSorting();
                ShopSellList();
            } else if (menuType == "Upgrade") {
                // Only the first stack named "Mithril" with a count above zero is checked. The
                // Mithril and the gold are both taken before Upgrade rolls, so they are spent
                // whether the roll succeeds or fails.
                for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++) {
                    if (PlayerStats.instance.itemStorage[i].Name == "Mithril" && PlayerStats.instance.itemStorage[i].Count > 0) {
                        if (PlayerStats.instance.Gold >= PlayerStats.instance.itemStorage[selectNumber].Price / 10) {
                            PlayerStats.instance.itemStorage[i].Count--;
                            PlayerStats.instance.Gold -= PlayerStats.instance.itemStorage[selectNumber].Price / 10;
                            Upgrade();
                        } else {
                            shop_Dialog.key = "ToolShop_NotEnoughMoney";
                            shop_Dialog.Localize();
                        }
                        return;
                    }
                }
                shop_Dialog.key = "ToolShop_Upgrade_5";
                shop_Dialog.Localize();
            }
        }
    }
    /// <summary>
    /// Rolls an upgrade for itemStorage[selectNumber]. The chance depends on the current level: 0–2
    /// gives 90, 3–5 gives 70, 6–8 gives 40, and 9 or more gives 10. artifact[6] adds 5.
    /// Random.RandomRange(0, 100) returns 0–99 and success needs rate &gt; roll, so a rate of 90
    /// succeeds on 90 of the 100 values.
    /// </summary>
    public void Upgrade() {
        int curUpgrade = PlayerStats.instance.itemStorage[selectNumber].Upgrade;
        int successRate;
        if (curUpgrade > 8) {
            successRate = 10;
        } else if (curUpgrade > 5) {
            successRate = 40;
        } else if (curUpgrade > 2) {
            successRate = 70;
        } else {
            successRate = 90;
        }
        if (PlayerStats.instance.artifact[6])
            successRate += 5;
        if (successRate > Random.RandomRange(0, 100)) {
            sound.ButSound("Upgrade_Success");

            shop_Dialog.key = "ToolShop_Upgread_6";
            shop_Dialog.Localize();
            // A success raises Upgrade and ItemValue by 1 and CsMaxValue by 10. A shield is also
            // refilled to the new maximum.
            PlayerStats.instance.itemStorage[selectNumber].Upgrade++;
            PlayerStats.instance.itemStorage[selectNumber].ItemValue++;
            PlayerStats.instance.itemStorage[selectNumber].CsMaxValue += 10;
            GoogleDataManager.instance.Event("Upgread", "Success", PlayerStats.instance.itemStorage[selectNumber].Name, PlayerStats.instance.itemStorage[selectNumber].Upgrade);
            if (PlayerStats.instance.itemStorage[selectNumber].Category == "Shield")
                PlayerStats.instance.itemStorage[selectNumber].CsValue = PlayerStats.instance.itemStorage[selectNumber].CsMaxValue;
        } else {
            // Name and level are read before any sorting, so the failure event below reports the
            // item that was rolled even if the list moves.
            string itemName = PlayerStats.instance.itemStorage[selectNumber].Name;
            int itemUpgrade = PlayerStats.instance.itemStorage[selectNumber].Upgrade;
            // A failure at +6 or higher destroys one unit. If it is equipped, it is taken off
            // first through the slot matching its category. The game is then saved.
            if (curUpgrade > 5) {
                if (PlayerStats.instance.itemStorage[selectNumber].IsUse) {
                    switch (PlayerStats.instance.itemStorage[selectNumber].Category) {
                        case "Weapon":
                            PlayerStats.instance.weapon.IsUse = false;
                            ItemManager.instance.TakeOff_Weapon();
                            break;
                        case "Armor":
                            PlayerStats.instance.armor.IsUse = false;
                            ItemManager.instance.TakeOff_Armor();
                            break;
                        case "Shield":
                            PlayerStats.instance.shield.IsUse = false;
                            ItemManager.instance.TakeOff_Shieldn();
                            break;
                    }
                }

                PlayerStats.instance.itemStorage[selectNumber].Count--;
                ItemManager.instance.ItemSorting();
                selectNumber = -1;
                SaveManager.instance.Save();
                UpgreadList();
            }

            shop_Dialog.key = "ToolShop_Upgread_7";
            shop_Dialog.Localize();
            sound.ButSound("Upgrade_Fail");
            GoogleDataManager.instance.Achievement("Upgrade");
            GoogleDataManager.instance.Event("Upgread", "Fail", itemName, itemUpgrade);
        }
        // Sorting, rebuilding and clearing selectNumber run after every roll, so the next Paid
        // press needs a fresh selection.
        ItemManager.instance.ItemSorting();
        UpgreadList();
        selectNumber = -1;
        GameObject.Find("Text_Menu_Gold").GetComponent<Text>().text = "" + PlayerStats.instance.Gold;
        GameObject.Find("Text_Menu_Diamond").GetComponent<Text>().text = "" + PlayerStats.instance.Diamond;
    }
    #endregion
    /// <summary>
    /// Responds only while the item shop is open. Each press shows a line chosen by the counter: up
    /// to 10 presses gives the first line, 11–15 the second, 16–21 the third, and 22 or more the
    /// fourth. Each press also reports the "Breast" achievement. The byte counter wraps from 255
    /// back to 0 under C#'s default unchecked arithmetic.
    /// </summary>
    public void But_itemShopChest() {
        if (shopType == "ItemShop") {
            if (boobes > 21) {
                shop_Dialog.key = "ItmeShop_ItemSelect_13";
                shop_Dialog.Localize();
                GoogleDataManager.instance.Achievement("Breast");
                boobes++;
            } else if (boobes > 15) {
                shop_Dialog.key = "ItmeShop_ItemSelect_12";
                shop_Dialog.Localize();
                GoogleDataManager.instance.Achievement("Breast");
                boobes++;
            } else if (boobes > 10) {
                shop_Dialog.key = "ItmeShop_ItemSelect_11";
                shop_Dialog.Localize();
                GoogleDataManager.instance.Achievement("Breast");
                boobes++;
            } else {
                shop_Dialog.key = "ItmeShop_ItemSelect_10";
                shop_Dialog.Localize();

                GoogleDataManager.instance.Achievement("Breast");

                boobes++;
            }

        }
    }
}
