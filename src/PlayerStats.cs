/*
 * Holds the player's persistent state as a scene singleton: stats, currencies, magic slots,
 * artifacts, inventory and redeemed codes. Most numbers live in private fields offset by dataKey
 * or doubleKey, and the public properties add the offset on write and subtract it on read; some
 * setters also clamp values or start a level-up. SaveData copies those offset fields as they are
 * into a PlayerSaveInfo and flattens itemStorage into a string table. LoadData copies them back
 * and rebuilds the inventory and equipped items from that table. Code checks a typed code against
 * codeKey and the already-redeemed list, then hands it to GiveItem.
 */
using UnityEngine;
using System;

public class PlayerStats : MonoBehaviour 
{
	public static PlayerStats instance = null; 

	/// <summary>
	/// SaveData fills this snapshot and LoadData reads it. Its numeric fields hold the same offset
	/// values as the private fields below, not plain numbers, so decode them with GetDataKey or
	/// GetDoubleKey.
	/// </summary>
	[Serializable]
	public class PlayerSaveInfo
	{
		public string saveFilelName = "LoniaSagaTestSaveData";

		public string player_ID;		

		public string player_Stage = "Valonia";
		public string player_LastVillage = "Valonia";

		public bool isPaid_user = false;				// 결제유저

		/// <summary>
		/// Defaults decode to level 1, max experience 12, health 24 of 24, base attack and defence
		/// 1, drop odds 2, three uses in each of the seven magic slots, and magic damage 28.
		/// </summary>
		public int eventFlow = dataKey;

		public int player_Level = dataKey + 1;
		
		public double player_Exp_Max = doubleKey + 12;
		public double player_Exp_Current = doubleKey;
		public double player_Lost_Exp = doubleKey;
		
		public int player_Health_Max = dataKey + 24;
		public int player_Health_Current = dataKey + 24;
		
		public int player_Base_ATK = dataKey + 1;
		public int player_Base_DEF = dataKey + 1;
		
		public int itemDropOdd = dataKey + 2;

		public double player_Gold = doubleKey;
		public double last_Gold = doubleKey;
		public double player_Lost_Gold = doubleKey;

		public double bank_Gold = doubleKey;
		public double lastBank_Gold = doubleKey;

		public int player_Diamond = dataKey;
		public int last_Diamond = dataKey;

		
		public bool[] magic_have = new bool[7];
		public int magic_Select = dataKey;
		public int[] magic_Current = new int[7]{dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3};
		public int[] magic_Max = new int[7]{dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3};
		public int magicDMG = dataKey + 28;

        public bool[] artifact = new bool[9];
        public int[] scoreForArtifact = new int[9];

		public int etcEvent = dataKey;
		public string[] etc = new string[2];

		public bool crystal = false;

		public int storageSize;
		/// <summary>
		/// Flattened inventory with one row per storage slot and 13 string columns, filled by
		/// ItemStorageToData.
		/// </summary>
		public string[,] itemData;

		public string[] code;
	}	


	void Awake()
	{
        Debug.Log("PlayerStats Awake Start");

        // The first PlayerStats becomes instance; a later one reports through UIManager and
        // destroys its own GameObject.
        if(instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{	
            UIManager.instance.ShowMsg("Make a Same Instans");
            Debug.Log ("Root! You try to make same instans! Check it Here");
			Destroy(this.gameObject);
			DontDestroyOnLoad(this.gameObject);
		} 

        // Empty equipment slots; the MagicDMG getter reads weapon.ItemValue, so weapon must exist
        // before that getter runs.
        weapon = new ItemSlot();
        armor = new ItemSlot();
        shield = new ItemSlot();

        Debug.Log("PlayerStats Awake Finshed");
    }


	public void Start()
    {
        Debug.Log("PlayerStats Start");

        // isLoad starts true from its initializer and is cleared only once Start runs.
        isLoad = false;		
	}

    public ItemSlot weapon;
    public ItemSlot armor;
    public ItemSlot shield;
    public ItemSlot[] itemStorage;

    /// <summary>
    /// Every offset-stored int is kept as value + dataKey and every double as value + doubleKey;
    /// the Set methods add the key and the Get methods remove it. Example: Level 5 is stored as
    /// 9011, and a field initialized to dataKey + 1 reads back as 1.
    /// </summary>
    private const int dataKey		= 9006; 
	private const double doubleKey	= 9006.0f;
	
	public int SetDataKey(int val) {	
		return val + dataKey;
	}
	
	public int GetDataKey(int val) {
		return val - dataKey;
	}
	
	public double GetDoubleKey(double val) {
		return val - doubleKey;
	}
	
	public double SetDoubleKey(double val) {	
		return val + doubleKey;
	}
	
	private string saveFilelName = "LoniaSagaTestSaveData";
	
	/// <summary>
	/// Two-entry array: index 0 gets the time from GateTimer and index 1 the dead flag from IsDead.
	/// </summary>
	public string[] etc; 
    /// <summary>
    /// Inventory table used for saving and loading; storageSize is its row count.
    /// </summary>
    public string[,] itemData;

    public int storageSize;

	private string player_ID;
		
	private string player_Stage 		= "Valonia";
	private string player_LastVillage	= "Valonia";

	public bool isSave = false;

	public string Stage{
		set{ player_Stage = value; }
		get{ return player_Stage; } 
	}

	public string LastVillage{
		set{ player_LastVillage = value; }
		get{ return player_LastVillage; }
	}

	public string quest_MonsterName = null;
	public int quest_Count	= 0;
	public int quest_MaxCount = 0;
	public bool sages = false;
	
	public string lastStage = null;

	private bool isPaid_user = false;				// 결제유저
	private bool crystal = false;
	
	public bool PaidUser{
		set{ isPaid_user = value; }
		get{ return isPaid_user; }
	}
	
	public bool Crystal{
		set{ crystal = value; }
		get{ return crystal; }
	}
	
	private int eventFlow = dataKey;
	
	private int player_Level = dataKey + 1;
	
	private double player_Exp_Max  		= doubleKey + 12;
	private double player_Exp_Current 	= doubleKey;	
	private double player_Lost_Exp		= doubleKey;
	
	/// <summary>
	/// Defaults decode to 10 health of 10, attack 0, defence 0 and drop odds 2.
	/// </summary>
	private int player_Health_Max 		= dataKey + 10;
	private int player_Health_Current 	= dataKey + 10;
	
	public int Health {
		// Stores the value, then clamps it into 0..HealthMax by reading it back through the
		// getter. Example: with HealthMax 30, Health = 45 stores 45, sees 45 > 30 and stores 30;
		// Health = -3 ends as 0. When both change, set HealthMax first, because the clamp uses the
		// current maximum.
		set { 
			player_Health_Current = SetDataKey(value); 
			if(Health > HealthMax){ player_Health_Current = SetDataKey(HealthMax); }
			if(0 > Health){ player_Health_Current = SetDataKey(0); }
		}
		get { return GetDataKey(player_Health_Current); }
	}
	
	public int HealthMax {
		set { player_Health_Max = SetDataKey(value); }
		get { return GetDataKey(player_Health_Max); }
	}
		
	private int 	player_Base_ATK = dataKey; 
	private int 	player_Base_DEF = dataKey + 0;
	private int 	itemDropOdd		= dataKey + 2;	
	
	private double 	player_Gold		= doubleKey;	
	private double 	last_Gold		= doubleKey;
	
    public int Player_Base_ATK {
        set { player_Base_ATK = SetDataKey(value); }
        get { return GetDataKey(player_Base_ATK); }
    }

    public int Player_Base_DEF {
        set { player_Base_DEF = SetDataKey(value); }
        get { return GetDataKey(player_Base_DEF); }
    }

	public int EventFlow {
		set{ eventFlow = SetDataKey(value); }
		get{ return GetDataKey(eventFlow); }
	}
	
	public double Gold {
		// Writes only when last_Gold and player_Gold decode to the same amount, and then writes
		// both, so through this setter the pair stays equal. If a loaded save holds different
		// values, every later Gold assignment is dropped and the getter keeps returning
		// player_Gold.
		set{
			if(GetDoubleKey(last_Gold) == GetDoubleKey(player_Gold))
			{
				last_Gold = SetDoubleKey(value);
				player_Gold = SetDoubleKey(value); 
			}
		}
		
		get{ return GetDoubleKey(player_Gold); } 
	}
	
	/// <summary>
	/// Plain offset value with no paired guard.
	/// </summary>
	private double player_Lost_Gold = doubleKey;
	public double Player_Lost_Gold {
		set{ player_Lost_Gold = SetDoubleKey(value); }
		get{ return GetDoubleKey(player_Lost_Gold); } 
	}
	
	private double bank_Gold 		= doubleKey;		// 은행에 입금된 골드		
	private double lastBank_Gold 	= doubleKey;	
	
	public double BankGold {
		set{ 
			// Same paired guard as Gold, applied to lastBank_Gold and bank_Gold.
			if(GetDoubleKey(lastBank_Gold) == GetDoubleKey(bank_Gold))
			{
				lastBank_Gold = SetDoubleKey(value);
				bank_Gold = SetDoubleKey(value);
			}
		}
		get{ return GetDoubleKey(bank_Gold); } 
	}
	
	private int player_Diamond		= dataKey;
	private int last_Diamond		= dataKey;
	
	public int Diamond {
		set{ 
			// Same paired guard. GiveItem's diamond rewards go through here, so they are skipped
			// when last_Diamond and player_Diamond disagree.
			if(GetDataKey(last_Diamond) == GetDataKey(player_Diamond))
			{
				last_Diamond = SetDataKey(value);
				player_Diamond = SetDataKey(value); 
			}
		}
		get{ return GetDataKey(player_Diamond); } 
	}

	public int Level {
		set{player_Level = SetDataKey(value);}
		get{return GetDataKey(player_Level);}
	}
	
	public double Exp {
		set{
            // The artifact bonus is added to every assignment before the clamp, including the
            // reset to 0 inside LevelUP. Example: with artifact[2] set, Exp = 10 stores 12, and
            // Exp = -5 becomes -3 and then 0.
            if (artifact[2])
            {
                value += 2;
            }

            if(value < 0){
				value = 0;
			}
			player_Exp_Current = SetDoubleKey(value);
			// Every Exp write ends with a level-up check, so adding experience only means
			// assigning the new total.
			LevelUP();		
		}
		
		get{ return GetDoubleKey(player_Exp_Current); } 
	}
	
	public double MaxExp {
		set{ player_Exp_Max = SetDoubleKey(value); }
		get{ return GetDoubleKey(player_Exp_Max); } 
	}
	
	public double LostExp {
		set{ player_Lost_Exp = SetDoubleKey(value); }
		get{ return GetDoubleKey(player_Lost_Exp); } 
	}
	
	public int ItemDropOdd{
		get{ return GetDataKey(itemDropOdd); }
		set{ itemDropOdd = SetDataKey(value); }
	}

	public bool[] magic_have = new bool[7];
	/// <summary>
	/// Seven names, one for each index of magic_have, magic_Current and magic_Max.
	/// </summary>
	public string[] magic_Name = new string[7]{
		"Magic_Slot_Leviathan",
		"Magic_Slot_Amaimon",
		"Magic_Slot_Jebulcutter",
		"Magic_Slot_Asyumo",
		"Magic_Slot_Keloid",
		"Magic_Slot_LightCore",
		"Magic_Slot_Soneillon"
	};
	
	/// <summary>
	/// Index of the active magic slot. Magic and MagicMax read and write the slot at this index, so
	/// it must stay within 0..6.
	/// </summary>
	private int magic_Select = dataKey;

	/// <summary>
	/// Remaining uses per slot and their maxima, both starting at 3.
	/// </summary>
	private int[] magic_Current = new int[7]{dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3,
        dataKey + 3};
	private int[] magic_Max = new int[7]{dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3, dataKey + 3,dataKey + 3};

	private int magicDMG = dataKey + 28;

	public int Magic_Select {
		set{ 
			magic_Select = SetDataKey(value);			
		}
		get{ return GetDataKey(magic_Select); }
	}

	/// <summary>
	/// Reads slot i directly, whatever Magic_Select is.
	/// </summary>
	public int Magic_Count(int i){
		return GetDataKey(magic_Current[i]);
	}

	public int Magic {
		set{ 
			// Stores into the selected slot, then clamps to 0..Level by assigning again through
			// this setter, which re-enters once and stops; the cap is Level, not MagicMax.
			// Example: at Level 4, Magic = 7 stores 7, then Magic = 4 stores 4 and both checks
			// pass.
			magic_Current[Magic_Select] = SetDataKey(value);			
			if(Level < Magic){ 
				Magic = Level;
			}
			if(0 > Magic)
			{
				Magic = 0;
			}
		}
		get{ return GetDataKey(magic_Current[Magic_Select]); }
	}
	
	public int MagicMax {
		set{ magic_Max[Magic_Select] = SetDataKey(value); }
		get{ return GetDataKey(magic_Max[Magic_Select]); }
	}

	public int MagicDMG {		
		set{ magicDMG = SetDataKey(value); }
		// The result is stored magic damage plus base attack plus the equipped weapon's ItemValue.
		// Example: the defaults give 28 + 0 + 0 = 28; with base attack 3 and a weapon of value 5
		// it is 36.
		get{ return GetDataKey(magicDMG) + Player_Base_ATK + weapon.ItemValue; }
	}

    /// <summary>
    /// Nine artifact flags; index 2 adds 2 to each Exp assignment.
    /// </summary>
    public bool[] artifact = new bool[9];

    public int[] scoreForArtifact = new int[9];
    
    private int etcEvent 			= dataKey;
	
	public int EtcEvent {
		set{ etcEvent = SetDataKey(value); }
		get{ return GetDataKey(etcEvent); }
	}

	public bool isLoad = true;
	public bool isVillage = true;
	public bool ctrlOn = true;

	public int quest_Number = -1;

	
	/// <summary>
	/// Runs after every Exp write and acts only when Exp is strictly above MaxExp. Leftover
	/// experience is discarded because Exp is reset to 0.
	/// </summary>
	void LevelUP(){	
        if (Exp > MaxExp) {
            // Below level 98, the next threshold comes from ValueOfLevel at the new level minus
            // one. Example: reaching level 2 sets MaxExp to ValueOfLevel[1] = 24, raises HealthMax
            // by 6, refills health, and adds 1 to attack and defence.
            if (Level < 98) {
                Level++;                
                // This assignment goes back through the Exp setter and re-enters LevelUP while
                // MaxExp still holds the old threshold.
                Exp = 0;                
                MaxExp = ValueOfLevel[(Level - 1)];                
                HealthMax = HealthMax + 6;
                Health = HealthMax;
                Player_Base_ATK = Player_Base_ATK + 1;
                Player_Base_DEF = Player_Base_DEF + 1;
                PlayerManager.instance.PlayerLevelUp();
                UIManager.instance.UISetup();
            } else {
                // From level 98 upward MaxExp keeps its value, and each level gives 8 health and 2
                // attack and defence.
                Level++;
                Exp = 0;
                MaxExp = MaxExp;
                HealthMax = HealthMax + 8;
                Health = HealthMax;
                Player_Base_ATK = Player_Base_ATK + 2;
                Player_Base_DEF = Player_Base_DEF + 2;
                PlayerManager.instance.PlayerLevelUp();
                UIManager.instance.UISetup();
            }

			// Reported after either branch, with the current stage and the new level.
			GoogleDataManager.instance.Event("Player", Stage, "Level up", Level);
		}
	}

	/// <summary>
	/// Holds 98 thresholds indexed by the new level minus one. The highest index read is 97, when
	/// level 97 becomes 98.
	/// </summary>
	int[] ValueOfLevel = new int[98]{
		12, 24, 58, 116, 232, 464, 828, 1292, 1756, 2420, 
		3084, 3748, 4412, 5076, 5740, 6404, 7068, 7732, 8396, 9060, 
		9824, 10588, 11352, 12116, 13080, 14044, 15008, 15972, 16936, 18000, 
		19064, 20128, 21192, 22256, 23320, 25384, 27448, 29512, 31576, 33640, 
		36704, 39768, 42832, 45896, 49960, 54024, 58088, 62152, 67216, 72280, 
		77344, 82408, 87472, 92536, 97600, 104664, 111728, 118792, 125856, 132920, 
		145984, 159048, 172112, 185176, 201240, 217304, 233368, 249432, 265496, 295560,
		325624, 355688, 385752, 475816, 565880, 655944, 746008, 836072, 926136, 1016200,
		2032400, 4064800, 8129600, 16255200, 24380800, 48761600, 73142400, 97523200, 121904000, 146284800,
		170665600, 195046400, 219427200, 243808000, 268188800, 292569600, 316950400, 341331200
	};
			
	/// <summary>
	/// Uppercased codes already redeemed. It is null until the first successful redemption or a
	/// load that supplies it, and it is saved and loaded as is.
	/// </summary>
	private string[] code;
	/// <summary>
	/// Codes accepted by Code; each has a matching case in GiveItem.
	/// </summary>
	string[] codeKey = new string[] { 
		"GUESTHERO", 
		"INDIERA", 
		"HUMORUNIV", 
		"ROOT" ,
		"NANOO" ,
		"REPAIRKDJEI",
        "REPAIRPAID",
        "EVENTPACK"
	};	

	/// <summary>
	/// Input is compared in upper case, so codes are case-insensitive.
	/// </summary>
	public void Code(string txt){
		Debug.Log ("Code 1 ");
		bool tempBool = true;
		
		// Blank input and the literal CODE do nothing.
		if(txt == string.Empty || txt == "CODE"){ return; }
		Debug.Log ("Code 2 ");

		// This string triggers RepairData; it is neither checked against nor added to the redeemed
		// list.
		if(txt.ToUpper() == "REPAIRDATACODE0001"){
			RepairData();
			return;
		}

		// A code already in the redeemed list is refused before any reward is given.
		if(code != null)
		{
			for(int j = 0 ; j < this.code.Length ; j++)
			{
				if(txt.ToUpper() == this.code[j])
				{					
					return;
				}
			}
		}
		
		Debug.Log ("Code 3 ");		
		
		// A match grants the reward, and tempBool records whether any match occurred, so unknown
		// codes return at the next check without being stored.
		for(int i = 0 ; i < codeKey.Length ; i++){
			if(txt.ToUpper() == codeKey[i]){				
				GiveItem(txt.ToUpper());		
				tempBool = false;
			}
		}
		
		Debug.Log ("Code 4 ");

		if(tempBool){ return; }			
		
		// The first redemption creates a one-entry list and later ones grow it by one. Example:
		// with code = [INDIERA], input root becomes ROOT, matches, adds two diamonds, and code
		// becomes [INDIERA, ROOT].
		if(code == null){
			Debug.Log ("Code 5 ");
			code = new string[1];			
			code[0] = txt.ToUpper();
		}
		else{
			Debug.Log ("Code 6 ");
			// Builds a copy one entry longer with the new code at the end, then copies it back
			// into a fresh array of the same length.
			int _codeSize = code.Length + 1;
			string[] _code = new string[_codeSize];
			Debug.Log ("Code 7 ");
			
			Debug.Log ("_codeSize : " + _code.Length);
			Debug.Log ("codeSize : " + code.Length);
			
			for(int i = 0 ; i < this.code.Length ; i++)
			{
				Debug.Log("_code" + i + " : " + _code[i]);
				Debug.Log("code" + i + " : " + code[i]);
				_code[i] = code[i];
			}

			Debug.Log ("Code 8 ");
			
			_code[_code.Length - 1] = txt.ToUpper();

			Debug.Log ("Code 9 ");

			code = new string[_code.Length];


			Debug.Log ("Code 10 ");

			for(int i = 0 ; i < _code.Length ; i++)
			{
				code[i] = _code[i];
			}
			
			
			Debug.Log ("Code 11 ");	
			
			
		}
		
		Debug.Log ("CodeSize : " + code.Length);
		
		for(int i = 0 ; i < code.Length ; i++)
		{
			Debug.Log ("SPEEND CODE_" + i + " : " + code[i]);
		}
	}
		
	// 입력한 코드로 상품(아이템, 재화)을 제공하는 메서드
	// 미리 입력된 코드들(codeKey)과 비교하여 검증을 마칠 경우, 상품이 주어짐
	public void GiveItem(string str){
		
		Debug.Log ("Code 5 ");
		Debug.Log("Code : " + str.ToUpper());

		// Diamond rewards add to the current balance through the guarded Diamond setter.
		// REPAIRKDJEI instead sets Diamond to 20 and Gold to 5000 outright.
		switch(str.ToUpper()){
		  case "GUESTHERO" 	: ItemManager.instance.SetItem("Supplies", "Elixir"); break;
		  case "INDIERA" 		: Diamond = Diamond + 5; break;		  		
		  case "HUMORUNIV" 		: Diamond = Diamond + 2; break;
		  case "ROOT" 			: Diamond = Diamond + 2; break;
          // Adds five Mithril by calling SetItem once per item.
          case "NANOO" 			:
              ItemManager.instance.SetItem("Event", "Mithril");
              ItemManager.instance.SetItem("Event", "Mithril");
              ItemManager.instance.SetItem("Event", "Mithril");
              ItemManager.instance.SetItem("Event", "Mithril");
              ItemManager.instance.SetItem("Event", "Mithril");
              break;
          case "REPAIRKDJEI" 	:
              ItemManager.instance.SetItem("Event", "Mithril");
              ItemManager.instance.SetItem("Event", "Mithril");
              ItemManager.instance.SetItem("Event", "Mithril");
              ItemManager.instance.SetItem("Supplies", "Elixir");
              ItemManager.instance.SetItem("Supplies", "Elixir");
              ItemManager.instance.SetItem("Supplies", "Elixir");
              Diamond = 20;
              Gold = 5000;
              break;
          case "REPAIRPAID" 	:
              // Passes a product id to GoogleIAB.consumeProduct; nothing is granted directly here.
              GoogleIAB.consumeProduct("root.loniasaga.diamond_10");
              break;
          case "EVENTPACK":
              EventPackManager.instance.EventSetup();
              break;
        }
        
		// Played for any string passed in, including one that no case matches.
		SoundManager.instance.SoundEffect ("Revive");
	}
	
    private void RepairData() {
        SaveManager.instance.QuickLoad();
    }

    // 저장할 데이터 클래스
    public PlayerSaveInfo SaveData() {
        // Fills the shared playerInfo object on GoogleDataManager in place and returns it, so
        // every save reuses that one object.
        PlayerSaveInfo data = GoogleDataManager.instance.playerInfo;

        // Fields are copied raw, still offset by dataKey or doubleKey.
        data.saveFilelName = this.saveFilelName;

        data.player_ID = this.player_ID;

        data.player_Stage = this.player_Stage;
        data.player_LastVillage = this.player_LastVillage;

        data.isPaid_user = this.isPaid_user;

        data.eventFlow = this.eventFlow;

        data.player_Level = this.player_Level;
        data.player_Exp_Max = this.player_Exp_Max;
        data.player_Exp_Current = this.player_Exp_Current;
        data.player_Lost_Exp = this.player_Lost_Exp;

        data.player_Health_Max = this.player_Health_Max;
        data.player_Health_Current = this.player_Health_Current;

        data.player_Base_ATK = this.player_Base_ATK;
        data.player_Base_DEF = this.player_Base_DEF;

        data.itemDropOdd = this.itemDropOdd;

        data.player_Gold = this.player_Gold;
        data.last_Gold = this.last_Gold;
        data.player_Lost_Gold = this.player_Lost_Gold;

        data.bank_Gold = this.bank_Gold;
        data.lastBank_Gold = this.lastBank_Gold;

        data.player_Diamond = this.player_Diamond;
        data.last_Diamond = this.last_Diamond;

        // Arrays are assigned by reference, so afterwards the save object and this component share
        // the same magic, artifact, etc and code arrays.
        data.magic_have = this.magic_have;

        data.magic_Select = this.magic_Select;
        data.magic_Current = this.magic_Current;
        data.magic_Max = this.magic_Max;
        data.magicDMG = this.magicDMG;

        data.artifact = artifact;
        data.scoreForArtifact = scoreForArtifact;

        data.crystal = this.crystal;

        // Must run before the two lines below, which read the table it builds.
        this.ItemStorageToData();
        data.storageSize = this.storageSize;
        data.itemData = this.itemData;

        data.etcEvent = this.etcEvent;
        data.etc = this.etc;

        data.code = this.code;

        return data;
    }

    public bool LoadData(PlayerSaveInfo saveInfo) {

        // A null snapshot leaves every field untouched and returns false.
        if (saveInfo == null) {
            Debug.Log("Root : saveInfo is null");
            return false;
        }
        
        // Raw offset values are copied straight back. Magic_Select indexes the loaded magic arrays
        // and IsDead writes etc[1], so those arrays need seven entries and at least two entries
        // respectively.
        player_ID = saveInfo.player_ID;

        player_Stage = saveInfo.player_Stage;
        player_LastVillage = saveInfo.player_LastVillage;

        isPaid_user = saveInfo.isPaid_user;

        eventFlow = saveInfo.eventFlow;

        player_Level = saveInfo.player_Level;
        player_Exp_Max = saveInfo.player_Exp_Max;
        player_Exp_Current = saveInfo.player_Exp_Current;
        player_Lost_Exp = saveInfo.player_Lost_Exp;

        player_Health_Max = saveInfo.player_Health_Max;
        player_Health_Current = saveInfo.player_Health_Current;

        player_Base_ATK = saveInfo.player_Base_ATK;
        player_Base_DEF = saveInfo.player_Base_DEF;

        itemDropOdd = saveInfo.itemDropOdd;

        code = saveInfo.code;

        player_Gold = saveInfo.player_Gold;
        last_Gold = saveInfo.last_Gold;
        player_Lost_Gold = saveInfo.player_Lost_Gold;

        bank_Gold = saveInfo.bank_Gold;
        lastBank_Gold = saveInfo.lastBank_Gold;

        player_Diamond = saveInfo.player_Diamond;
        last_Diamond = saveInfo.last_Diamond;

        etc = saveInfo.etc;

        magic_have = saveInfo.magic_have;

        magic_Select = saveInfo.magic_Select;
        magic_Current = saveInfo.magic_Current;
        magic_Max = saveInfo.magic_Max;
        magicDMG = saveInfo.magicDMG;

        artifact = saveInfo.artifact;
        scoreForArtifact = saveInfo.scoreForArtifact;

        crystal = saveInfo.crystal;

        // storageSize and itemData must be set before DataToItemStorage below, which rebuilds
        // inventory and equipment from them.
        storageSize = saveInfo.storageSize;
        itemData = saveInfo.itemData;

        etcEvent = saveInfo.etcEvent;

        this.DataToItemStorage();
        
        return true;
    }

    /// <summary>
    /// Resets through the public setters, so offsets are applied. Exp = 0 runs the level-up check.
    /// Health is clamped against the previous HealthMax, because HealthMax is set afterward. The
    /// Gold, BankGold and Diamond resets apply only where their paired fields agree.
    /// </summary>
    public void SaveReset() {
        this.Level = 1;
        this.Exp = 0;
        this.MaxExp = 10;

        this.Health = 10;
        this.HealthMax = 10;

        this.Gold = 0;
        this.BankGold = 0;
        this.Diamond = 0;

    }

    /// <summary>
    /// Flattens each slot into a row of 13 strings: 0 slot number, 1 item number, 2 can use, 3 in
    /// use, 4 name, 5 category, 6 type, 7 upgrade, 8 and 9 current and max value, 10 item value, 11
    /// price, 12 count. Booleans become True or False, which StirngToBool reads back.
    /// </summary>
    public void ItemStorageToData() {

        // Requires itemStorage to be non-null.
        this.storageSize = this.itemStorage.Length;
        this.itemData = new string[this.storageSize, 13];

        for (int i = 0; i < itemStorage.Length;i++ ) {
            this.itemData[i, 0] = "" + itemStorage[i].SlotNumber;
            this.itemData[i, 1] = "" + itemStorage[i].ItemNumber;
            this.itemData[i, 2] = "" + itemStorage[i].CanUse;
            this.itemData[i, 3] = "" + itemStorage[i].IsUse;
            this.itemData[i, 4] = "" + itemStorage[i].Name;
            this.itemData[i, 5] = "" + itemStorage[i].Category;
            this.itemData[i, 6] = "" + itemStorage[i].Type;
            this.itemData[i, 7] = "" + itemStorage[i].Upgrade;
            this.itemData[i, 8] = "" + itemStorage[i].CsValue;
            this.itemData[i, 9] = "" + itemStorage[i].CsMaxValue;
            this.itemData[i, 10] = "" + itemStorage[i].ItemValue;
            this.itemData[i, 11] = "" + itemStorage[i].Price;
            this.itemData[i, 12] = "" + itemStorage[i].Count;
        }

    }

	public void DataToItemStorage(){
		Debug.Log("PlayerStats - 아이템 사이즈 : " + this.storageSize);
        Debug.Log("PlayerStats - 스토리지 사이즈 : " + this.itemStorage.Length);
		ItemManager.instance.ItemSorting();
		// Runs only when the saved row count differs from the storage length after sorting. When
		// they match, nothing is restored and equipment is not reassigned.
		if(this.storageSize != this.itemStorage.Length){
            Debug.Log("PlayerStats - 아이템 정렬 후 스토리지 사이즈 : " + this.itemStorage.Length);
			for(int i  = 0 ; i < this.storageSize ; i++){
				Debug.Log ("PlayerStats - 아이템 입력을 위한 For 회전 횟수) : " + i);

                Debug.Log("PlayerStats - 아이템 입력전 스토리지 크기 : " + this.itemStorage.Length);
                Debug.Log("생성될 아이템 카테고리 : " + itemData[i, 5] + ", 아이템 이름 : " + itemData[i, 4]);
                // Recreates the item from its saved category (column 5) and name (column 4).
                ItemManager.instance.SetItem(itemData[i, 5], itemData[i, 4]);
                Debug.Log("PlayerStats - 아이템 입력후 스토리지 크기 : " + this.itemStorage.Length);

                int itemNumber = 0;

                // Picks the last slot whose name matches the saved row; if none matches, slot 0 is
                // used.
                for (int slotNumber = 0; slotNumber < this.itemStorage.Length; slotNumber++) {
                    if (this.itemStorage[slotNumber].Name == itemData[i, 4]) {
                        itemNumber = slotNumber;
                    }
                }

                Debug.Log("PlayerStats - itemNumber로 선택된 아이템 : " + itemStorage[itemNumber].Name);                
                // Restores the in-use flag, upgrade, current and max value, item value, price and
                // count. Slot number, item number, can-use and type stay as SetItem produced them.
                // Convert.ToInt32 returns 0 for a null cell and throws FormatException for
                // non-numeric text.
                this.itemStorage[itemNumber].IsUse = StirngToBool(itemData[i, 3]);
                this.itemStorage[itemNumber].Upgrade = Convert.ToInt32(itemData[i, 7]);
                this.itemStorage[itemNumber].CsValue = Convert.ToInt32(itemData[i, 8]);
				this.itemStorage[itemNumber].CsMaxValue = Convert.ToInt32(itemData[i, 9]);
                this.itemStorage[itemNumber].ItemValue = Convert.ToInt32(itemData[i, 10]);
                this.itemStorage[itemNumber].Price = Convert.ToInt32(itemData[i, 11]);
                this.itemStorage[itemNumber].Count = Convert.ToInt32(itemData[i, 12]);
                
				Debug.Log ("MakeItem_" + i + " : " + this.itemStorage[i].Name);  

                Debug.Log("PlayerStats - 아이템 데이터 입력 후 스토리지 크기 : " + this.itemStorage.Length);
            }

            Debug.Log("itemStorage : " + this.itemStorage.Length);
            // Equips every in-use item by category. If several in-use items share a category, the
            // one at the highest index ends up equipped.
            for (int i = 0; i < PlayerStats.instance.itemStorage.Length; i++) {
                if (PlayerStats.instance.itemStorage[i].IsUse) {
                    Debug.Log("사용중인 아이템 : " + PlayerStats.instance.itemStorage[i].Name);
                    if (PlayerStats.instance.itemStorage[i].Category == "Weapon") {
                        Debug.Log("무기 설정 시작 : " + PlayerStats.instance.weapon.Name);
                        PlayerStats.instance.weapon = PlayerStats.instance.itemStorage[i];
                        ItemManager.instance.WeaponSetup();
                    }

                    if (PlayerStats.instance.itemStorage[i].Category == "Armor") {
                        Debug.Log("갑옷 설정 시작 : " + PlayerStats.instance.weapon.Name);
                        PlayerStats.instance.armor = PlayerStats.instance.itemStorage[i];
                        PlayerManager.instance.Changearmor(PlayerStats.instance.armor.Type);
                    }

                    if (PlayerStats.instance.itemStorage[i].Category == "Shield") {
                        Debug.Log("방패 설정 시작 : " + PlayerStats.instance.weapon.Name);
                        PlayerStats.instance.shield = PlayerStats.instance.itemStorage[i];
                        ItemManager.instance.SheildSetup();
                    }
                }
            }

		}
	}
    
	/// <summary>
	/// Only True or true give true; anything else, null included, gives false.
	/// </summary>
	public bool StirngToBool(string str){
		if(str == "True" || str == "true" ){
			return true;
		}
		return false;		
	}
	
    /// <summary>
    /// Replaces etc with two null entries, clearing both the gate time and the dead flag.
    /// </summary>
    public void EtcReset() {
        this.etc = new string[2];
    }
    	            
    public void GateTimer() {
        // Clearing etc first also resets the dead flag in etc[1].
        this.EtcReset();
        // The time is kept in etc[0] as a local-culture DateTime string and in PlayerPrefs
        // "GateTime" as an invariant-culture one (MM/dd/yyyy HH:mm:ss).
        this.etc[0] = "" + System.DateTime.Now;
        PlayerPrefs.SetString("GateTime", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Stores the dead flag as text in etc[1], which must exist with at least two entries, as
    /// EtcReset and GateTimer leave it.
    /// </summary>
    public void IsDead(bool i) {
        if (i) {
            this.etc[1] = "Yes";            
        } else {
            this.etc[1] = "No";            
        }
    }
}
