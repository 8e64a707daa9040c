/*
 * Keeps one GameManager alive across scenes and sets the localization language from the system
 * language. On Android it turns the Escape and Menu keys into UI actions, chosen by the isMenu,
 * isShop and isStopWindow flags. At Start it initializes billing and loads a banner and an
 * interstitial ad. It also saves and loads scenes, stopping the analytics session before each
 * change. Key handling is debounced by WaitForBut, which holds backSwichOn for 0.2 real-time
 * seconds.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System.Collections;

public class GameManager : MonoBehaviour {

	private const string appId_Banner   = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	private const string appId_Front    = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	private BannerView bannerView;
	private InterstitialAd interstitial;

	/// <summary>
	/// 게임매니저 
	/// 무조건 항상 있는 곳..
	/// 
	/// 
	/// </summary>
	public GameObject PlayerSet;
	public GameObject uiPrefab;
	public GameObject playerPrefab;
	public GameObject mainCameraPrefab;

	/// <summary>
	/// Other managers set these flags, and Update checks them in this order: menu, shop, stop
	/// window.
	/// </summary>
	public bool isMenu = false;
	public bool isShop = false;
	public bool isStopWindow = false;
	public Localization local;
	
	/// <summary>
	/// While true, Update ignores further Escape and Menu presses.
	/// </summary>
	public bool backSwichOn = false;
	public static GameManager instance = null;


	/// <summary>
	/// GameStart joins these parts in the order 6,4,5,2,3,1,0, so all seven elements must stay
	/// present.
	/// </summary>
	public string[] key = new string[]{"YOUR_PUBLIC_KEY_PART_0","YOUR_PUBLIC_KEY_PART_1","YOUR_PUBLIC_KEY_PART_2","YOUR_PUBLIC_KEY_PART_3",
		"YOUR_PUBLIC_KEY_PART_4","YOUR_PUBLIC_KEY_PART_5","YOUR_PUBLIC_KEY_PART_6"};

	void Awake()
	{ 
		// A duplicate still runs LanguageSetup below, because Destroy takes effect only after the
		// current frame's updates.
		if ( instance == null ) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else if (instance != this) {
			Debug.Log("Root! You try to make same instans! Check it Here");
			Destroy(this.gameObject);
		}
		
		LanguageSetup ();
	}

	#region Global Variable
	public string testMsg = string.Empty;
	public string testMsg2 = string.Empty;
	#endregion

	void Start()
	{
		GameStart ();
	}

	void LanguageSetup()
	{
		//Local Setup
		string sysLang = string.Concat(string.Empty,Application.systemLanguage);
		// Concatenating the SystemLanguage enum yields its name, such as "Korean". Any other
		// language falls back to "English".
		if(sysLang == "Korean")
		{
			local.currentLanguage = local.startingLanguage = "Korea";
		}
		else
		{
			local.currentLanguage = local.startingLanguage = "English";
		}
	}

	/// <summary>
	/// GetKey stays true while a key is held, so WaitForBut limits a held key to about one action
	/// every 0.2 seconds.
	/// </summary>
	void Update () {
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKey (KeyCode.Home))
			{	
				// A Home press ends this frame's handling before Escape or Menu is checked.
				return;
			}
			
			else if (Input.GetKey (KeyCode.Escape))
			{
				if (!backSwichOn) 
				{
					StartCoroutine ("WaitForBut");
					//근데 일단 메뉴가 이미 나와있을 경우?
					if(isMenu)
					{
						UIManager.instance.CloseMenu();
					}
					else if(isShop)
					{
						ShopManager.instance.OnClick_ShopOut();
					}
					else if (isStopWindow)
					{
						UIManager.instance.OnClick_ResetGame();
					} 
					else
					{
						UIManager.instance.ShowStopPanel();
					}
				}
				
			}
			
			
			else if (Input.GetKey(KeyCode.Menu))
			{
				if (!backSwichOn)	
				{
					StartCoroutine ("WaitForBut");

					// The Menu key toggles the menu only when UIManager reports the menu as
					// available.
					if(UIManager.instance.MenuActive())
					{
						if(isMenu)
						{
							UIManager.instance.CloseMenu();
						}
						else
						{
							UIManager.instance.But_OnClick_Menu();
						}
					}
				}

			}
		}
	}
	private  IEnumerator WaitForBut() {
		backSwichOn = true;
		// Real-time waiting keeps the debounce working even when Time.timeScale is 0.
		yield return new WaitForSecondsRealtime(0.2f);
		backSwichOn = false;
		yield return null;
	}
	
	void OnApplicationFocus(bool focusStatus) {
		if(focusStatus == true)
		{
		}
		else
		{
			// Losing focus pauses into the stop panel unless the menu or shop is already open.
			if(!isMenu && !isShop)
			{
				UIManager.instance.ShowStopPanel();
			}
		}
	}

	public void GameStart()
	{
		GoogleIAB.init( key[6] + key[4] + key[5] + key[2] + key[3] + key[1] + key[0] );
		GoogleAD ();
	}

	private void GoogleAD()
	{
		// banner ad
		bannerView = new BannerView(appId_Banner, AdSize.Banner, AdPosition.TopRight);
		AdRequest requestBanner = new AdRequest.Builder().Build();
		bannerView.LoadAd(requestBanner);
		bannerView.Hide ();
		// front ad
		interstitial = new InterstitialAd(appId_Front);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	public void ShowBanner()
	{
		Debug.Log ("Root : Open Banner");
		bannerView.Show ();
	}

	public void HideBanner()
	{
		Debug.Log ("Root : Hide Banner");
		bannerView.Hide ();
	}

	public void ShowFrontBanner()
	{
		// If the interstitial has not finished loading, nothing is shown.
		if (interstitial.IsLoaded()) 
		{
			interstitial.Show ();
		}
	}

	public void GoBackToVillage()
	{
		GoogleDataManager.instance.StopSession ();
		// Maps the last village to one of three save names, and any unknown name saves as
		// "Bellpunteu". For example, "Amaimon" saves "Swindon".
		switch (PlayerStats.instance.LastVillage) {
		case "Valonia":
		case "Bellpunteu":
		case "BellpunteuVillage":
		case "Dyurak":
		case "Leviathan":
			SaveManager.instance.Save("Bellpunteu");
			break;
		case "Swindon":
		case "SwindonVillage":
		case "Salisbury":
		case "Amaimon":
			SaveManager.instance.Save("Swindon");
			break;
		case "Beuleutanyu":
		case "Beuloselliang":
		case "Beljebubeu":
			SaveManager.instance.Save("Beuleutanyu");
			break;
		default:
			SaveManager.instance.Save("Bellpunteu");
			break;
		}
		GoogleDataManager.instance.Event("Item", PlayerStats.instance.Stage, "Gold", (int)PlayerStats.instance.Gold);
	}

	public void SceneLoad(string gate)
	{
		GoogleDataManager.instance.StopSession ();
		// The two dungeon gates load a random scene and send no gold event, unlike a named scene.
		if (gate == "Dungeon") {
			DungeonOpen();
		} else if (gate == "DungeonBoss") {
			DungeonBossOpen();
		} else {
			Application.LoadLevel(gate);
			GoogleDataManager.instance.Event("Item", PlayerStats.instance.Stage, "Gold", (int)PlayerStats.instance.Gold);
		}

	}

	public void DungeonOpen()
	{
		// The integer Random.Range excludes its maximum, so this gives 1–5, one value for each of
		// Dungeon1 to Dungeon5.
		int ran1 = Random.Range(1,6);
		string sLevel = string.Empty;
		switch(ran1)
		{
		case 1:
			sLevel = "Dungeon1";
			break;
		case 2:
			sLevel = "Dungeon2";
			break;
		case 3:
			sLevel = "Dungeon3";
			break;
		case 4:
			sLevel = "Dungeon4";
			break;
		case 5:
			sLevel = "Dungeon5";
			break;
		default:
			sLevel = "Dungeon1";
			break;
		}

		Application.LoadLevel(sLevel);
	}

	public void DungeonBossOpen()
	{
		// Gives 1–4. Odd values pick Leviathan and even values pick Amaimon, so each has an equal
		// chance.
		int ran1 = Random.Range(1,5);
		string sLevel = string.Empty;
		switch(ran1)
		{
		case 1:
			sLevel = "Dungeon_Leviathan";
			break;
		case 2:
			sLevel = "Dungeon_Amaimon";
			break;
		case 3:
			sLevel = "Dungeon_Leviathan";
			break;
		case 4:
			sLevel = "Dungeon_Amaimon";
			break;
		default:
			sLevel = "Dungeon_Leviathan";
			break;
		}
		
		Application.LoadLevel(sLevel);
	}
}
