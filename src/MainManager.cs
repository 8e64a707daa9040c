/*
 * Title-screen controller held as a static singleton. It picks the localization language from the
 * system language, signs in through GoogleDataManager, and in SceneStart plays music, reads
 * FirstStart and hides the loading image. New Game starts at once or first asks for confirmation.
 * Load Game either goes through SaveManager.Load or opens the last village scene named in
 * playerInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainManager : MonoBehaviour
{
    public static MainManager instance = null;
    private int firstStart;
    Animator mainAni;
    [SerializeField]
    public UILocalize SystemTextLocalize;

    [SerializeField]
    public UILocalize MainloadingMsg;

    [SerializeField]
    public AudioSource bgm;

    [SerializeField]
    public GameObject loadingImage;

    [SerializeField]
    public bool isLoaded;

    [SerializeField]
    public Localization local;

    [SerializeField]
    public AudioSource mainTouchAudio;

    [SerializeField]
	public GameObject resetAskWindow;

	[SerializeField]
    public GameObject but_newGame;
    [SerializeField]
    public GameObject but_LoadGame;

    void Awake()
    {
        // The first instance becomes the singleton, and any later one is destroyed.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Debug.Log("Root! You try to make same instans! Check it Here");
            Destroy(gameObject);
            DontDestroyOnLoad(gameObject);
        }

        // Destroy takes effect at the end of the frame, so a duplicate still runs LanguageSetup
        // here.
        LanguageSetup();
    }

    // set gamedata local of Language in game scene
    void LanguageSetup()
    {
        // Concatenating with a string gives the enum's name; only Korean selects "Korea", and
        // every other language selects English.
        string sysLang=""+Application.systemLanguage;
        if(sysLang=="Korean")
        {
            local.startingLanguage=local.currentLanguage="Korea";
        }
        else
        {
            local.startingLanguage=local.currentLanguage="English";
        }
    }

    void  Start()
	{
		isLoaded=false;
		SystemTextLocalize=GameObject.Find("System_Text").GetComponent<UILocalize>();
		mainAni=GameObject.Find("Ani").GetComponent<Animator>();

        GoogleDataManager.instance.Signin();
    }	

	public void SceneStart()
	{
			bgm.Play();

			// 처음 시작한 유저인지 체크
			try
			{
                // check first play game
                firstStart=PlayerPrefs.GetInt("FirstStart");
            }
			catch(System.Exception)
			{
				
			}

			loadingImage.SetActive(false);
			// Marks the title screen ready; LoadGame sets this back to false.
			isLoaded=true;
	}

	// 새로운 게임 시작 버튼
	public void NewGamePopupMenu()
	{
      
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts at once; once
		// StartNewGame writes 1, later sessions show the confirmation window.
		if(firstStart!=1)
		{
			StartNewGame();
		}
		else
		{
			mainTouchAudio.Play();
			resetAskWindow.SetActive(true);
		}
    }

    public void StartNewGame()
	{
		but_newGame.SetActive(false);
        but_LoadGame.SetActive(false);

        resetAskWindow.SetActive(false);
		firstStart=0;
		SaveManager.instance.DataSetupFirst();
		mainTouchAudio.Play();
		// Written after DataSetupFirst, so on the next launch this counts as a started game.
		PlayerPrefs.SetInt("FirstStart",1);

		mainAni.SetTrigger("StartAni");		
		
    }

	public void CancelNewGame()
	{
		mainTouchAudio.Play();
		resetAskWindow.SetActive(false);
	}

	public void LoadGame()
	{
        but_newGame.SetActive(false);
        but_LoadGame.SetActive(false);

        mainTouchAudio.Play();
		// 클릭할 수 없도록 처리
		isLoaded=false;		
		SystemTextLocalize.key="Loading1";
		SystemTextLocalize.Localize();
		mainTouchAudio.Play();

		// When firstStart is not 1, the save is loaded through SaveManager; when it is 1, the
		// scene named by player_LastVillage opens directly.
		if(firstStart!=1)
		{
			SystemTextLocalize.key="Loading2";
			SystemTextLocalize.Localize();
			SaveManager.instance.Load();		
		}
		else
		{
            Application.LoadLevel(GoogleDataManager.instance.playerInfo.player_LastVillage);
		}
	}

    /// <summary>
    /// Opens the same last-village scene as LoadGame's second branch.
    /// </summary>
    public void  WebLoading()
    {
        Application.LoadLevel(GoogleDataManager.instance.playerInfo.player_LastVillage);
    }
}
