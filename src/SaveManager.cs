/*
 * Keeps player progress in two places: a Base64 copy of the BinaryFormatter-serialized
 * PlayerStats.PlayerSaveInfo under the PlayerPrefs key "Data", and a Google Play Games saved game
 * named by gameSaveFileName. Save, Save(gate) and SaveAndQuit write only the local copy, while
 * WebSave, Load and LoadAgain set saveOrderValue and open the cloud file. OnSavedGameOpened
 * branches on saveOrderValue to write or read, and the write and read callbacks release isSaveing
 * and act on callbackOrder. A busy request retries each second through RestartSaved and gives up
 * after 150 retries, and each load starts a 120-second watchdog that loads again while isLoading
 * stays set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;



public class SaveManager : MonoBehaviour
{
    private const string gameSaveFileName = "LoniaSaga";
    float gameTime = 0f;
    bool isSaveing = false;
    bool isLoading = false;

    public byte[] saveData;
    public GameObject load_Massage;
    string saveOrderValue = string.Empty;
    string callbackOrder = string.Empty;
    string sceneData = string.Empty;
    byte waitTime = 0;
    byte saveOrderTime = 0;
    TimeSpan ts = new TimeSpan(0, 0, 0);
    public string[] savedData;
    public string[] savedYear;
    public string[] savedTime;

    public static SaveManager instance = null;

    void Awake()
    {
        // The first instance goes into the static field; a later copy destroys its own GameObject.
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
    }

    void FixedUpdate()
    {
        // gameTime is the playtime in seconds that becomes TimeSpan ts for the cloud metadata;
        // inside FixedUpdate, Time.deltaTime returns the fixed step.
        gameTime += Time.deltaTime;
    }

    //퀵 세이브
    public void Save()
    {
        // Quest fields go to their own keys, then only the local save runs; the cleared
        // callbackOrder means nothing follows it.
        SaveQuestInfo();
        saveOrderValue = "Save";
        callbackOrder = string.Empty;
        QuickSave();
    }

    public void Save(string gate)
    {
        // callbackOrder "Scene" makes ScreenQuickSave load the scene named by gate right after it
        // writes PlayerPrefs.
        SaveQuestInfo();
        saveOrderValue = "Save";
        callbackOrder = "Scene";
        sceneData = gate;
        ScreenQuickSave();
    }

    public void WebSave()
    {
        // This is the only entry point that writes to the cloud. It skips SaveQuestInfo, and
        // OnSavedGameOpened serializes the data once the file is open.
        saveOrderValue = "Save";
        callbackOrder = string.Empty;
        OpenSavedGame(gameSaveFileName);
    }

    public void SaveAndQuit()
    {
        // callbackOrder "Quit" makes ScreenQuickSave end with Application.Quit.
        SaveQuestInfo();
        saveOrderValue = "Save";
        callbackOrder = "Quit";
        ScreenQuickSave();
    }

    public void Load()
    {
        saveOrderValue = "Load";
        OpenSavedGame(gameSaveFileName);
    }

    public void LoadAgain()
    {
        saveOrderValue = "Load";
        // Clearing isSaveing first makes OpenSavedGame start a new request instead of queueing
        // behind the one still held.
        isSaveing = false;
        OpenSavedGame(gameSaveFileName);
    }

    public void OpenSavedGame(string filename)
    {
        // saveOrderTime counts requests and is reset only after a successful cloud write.
        saveOrderTime++;
        // isSaveing allows one cloud request at a time; the write and read callbacks, WaitToMuch
        // and LoadAgain clear it.
        if (!isSaveing)
        {
            isSaveing = true;
            waitTime = 0;
            Debug.Log("Root : 구글 세이브&로드를 시작합니다.");
            GooglePlayGames.OurUtils.Logger.d("Root : OpenSavedGame");

            if (saveOrderValue == "Load")
            {
                isLoading = true;
                // The watchdog runs once per load request that actually starts, not once per
                // retry.
                StartCoroutine("WaitForLoadToMuch");
            }

            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            // Conflicting copies are settled by keeping the one with the longest playtime; the
            // result arrives in OnSavedGameOpened.
            savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
        }
        else if (waitTime > 150)
        {
            // waitTime grows by one per RestartSaved pass of about a second, so the 151st retry,
            // roughly two and a half minutes in, abandons the request.
            Debug.Log("Root : 너무 많은 세이브 요청으로 인해 퀵 세이브를 전환합니다.");
            WaitToMuch();
        }
        else
        {
            Debug.Log("Root : 구글과 연동 중이던 작업이 완료되지 않았습니다. 1초 후 다시 시작합니다.");
            // Otherwise the request waits one second and calls OpenSavedGame again with the same
            // saveOrderValue.
            StartCoroutine("RestartSaved");
        }
    }

    IEnumerator RestartSaved()
    {
        yield return new WaitForSeconds(1);
        waitTime++;
        OpenSavedGame(gameSaveFileName);
        yield return null;
    }

    void WaitToMuch()
    {
        // A load that waited too long drops the stuck request and opens the saved game again.
        if (saveOrderValue == "Load")
        {
            LoadAgain();
            return;
        }

        // A save falls back to the local copy and releases isSaveing so later cloud requests can
        // start.
        Debug.Log("WaitToMuch : 퀵 세이브를 실행 합니다.");
        QuickSave();
        isSaveing = false;

        if (callbackOrder == "Scene")
        {
            // A scene change held in callbackOrder still runs after the fallback.
            Debug.Log("다음 씬 호출을 실행 합니다.");
            GameManager.instance.SceneLoad(sceneData);
            isSaveing = false;
        }
    }

    //설치된 기기 구글 로그인 및  클라우드 세이브 체크 
    public void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (saveOrderValue == "Save")
        {

            Debug.Log("일반 세이브 시작");
            saveOrderValue = string.Empty;
            // ts captures playtime at this moment; for example, a gameTime of 5400 becomes 1:30:00
            // in the metadata.
            ts = TimeSpan.FromSeconds(gameTime);

            Debug.Log("데이터 압축 준비");
            BinaryFormatter saveDataFormater = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();

            PlayerStats.PlayerSaveInfo playerInfo = PlayerStats.instance.SaveData();

            Debug.Log("세이브 메니져 -> 세이브 : 세이브 될 데이터 정보");
            saveDataFormater.Serialize(stream, playerInfo);
            // GetBuffer returns the stream's internal array, whose length is its capacity rather
            // than the number of bytes written.
            saveData = stream.GetBuffer();

            Debug.Log("일반 세이브에서 퀵세이브 파일 생성");

            // The local copy is written before the cloud attempt, so a failed cloud write still
            // leaves data for QuickLoad.
            PlayerPrefs.SetString("Data", Convert.ToBase64String(saveData));

            Debug.Log("구글 세이브 일반");
            // When the open fails, the write is skipped and OnSavedGameWritten only clears
            // isSaveing.
            if (status == SavedGameRequestStatus.Success)
            {
                SaveGame(game, saveData, ts);
            }
            else
            {
                OnSavedGameWritten(status, game);
            }
        }
        else if (saveOrderValue == "Load")
        {
            Debug.Log("구글에서 로딩을 시작합니다.");
            if (status == SavedGameRequestStatus.Success)
            {
                // ReadBinaryData continues in OnSavedGameDataRead, and a failed open goes there
                // directly with null data.
                LoadGameData(game);
            }
            else
            {
                OnSavedGameDataRead(status, null);
            }
        }
    }

    //콜백된 데이터를 구글로 송부
    void SaveGame(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        // Commits the bytes with the playtime and a timestamped description, and completion goes
        // to OnSavedGameWritten.
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
        builder = builder
            .WithUpdatedPlayedTime(totalPlaytime)
            .WithUpdatedDescription("Saved game at " + DateTime.Now);

        SavedGameMetadataUpdate updatedMetadata = builder.Build();
        savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
    }

    //구글 저장 성공후 알림
    public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        // On success the counter and the lock reset, then callbackOrder decides between a scene
        // load, a quit or nothing.
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("Root : 저장 성공");

            saveOrderTime = 0;
            isSaveing = false;

            Debug.Log("callbackOrder : " + callbackOrder);
            if (callbackOrder == "Scene")
            {
                GameManager.instance.SceneLoad(sceneData);
            }
            else if (callbackOrder == "Quit")
            {
                Debug.Log("callbackOrder : Quit");
                Application.Quit();
            }
        }
        else
        {
            // A failure only releases the lock and keeps callbackOrder; nothing here retries the
            // write.
            isSaveing = false;
            Debug.Log("저장에 실패하였습니다.");
        }
    }

    //구글 유저 데이터 로딩 시작
    void LoadGameData(ISavedGameMetadata game)
    {
        GooglePlayGames.OurUtils.Logger.d("Root : 구글을 통한 로딩 시작");
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
    }

    //구글에서 가져온 데이타를 디코딩
    public void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
        GooglePlayGames.OurUtils.Logger.d("Root : 로딩 완료");
        // The lock is released whatever the status.
        isSaveing = false;
        if (status == SavedGameRequestStatus.Success)
        {

            // A successful read with null data returns with isLoading still set, so the watchdog
            // loads again later.
            if (data == null)
            {
                Debug.Log("로딩은 성공하였지만 불러온 데이터가 없습니다.");
                return;
            }

            try
            {
                Debug.Log("QuickSaved");
                // The raw bytes are cached locally before decoding, and if decoding throws,
                // DataSetupFirst overwrites that cache.
                PlayerPrefs.SetString("Data", Convert.ToBase64String(data));
                Debug.Log("로딩된 데이터의 디코딩을 시작합니다.");
                BinaryFormatter formatter = new BinaryFormatter();
                MemoryStream stream = new MemoryStream(data);
                PlayerStats.PlayerSaveInfo playerInfo = new PlayerStats.PlayerSaveInfo();
                playerInfo = (PlayerStats.PlayerSaveInfo)formatter.Deserialize(stream);
                // Decoded data goes to GoogleDataManager rather than straight into PlayerStats.
                GoogleDataManager.instance.playerInfo = playerInfo;
            }
            catch (Exception)
            {
                Debug.Log("로딩에 실패 하였습니다. 저장된 데이터가 존재하지 않습니다.");
                Debug.Log("다음 퀵 세이브 데이터는 초기화된 데이터로 준비 됩니다.");
                // Any exception counts as no save: the local data is reset to a fresh
                // PlayerSaveInfo and the scene is sent StartNewGame.
                DataSetupFirst();
                load_Massage.SendMessage("StartNewGame", SendMessageOptions.DontRequireReceiver);
                isLoading = false;
                return;
            }

            Debug.Log("로딩을 완료하였습니다. 퀵세이브를 준비합니다.");
            // FirstStart is set to 1 only after a successful decode, and the scene is then sent
            // WebLoading.
            PlayerPrefs.SetInt("FirstStart", 1);

            Debug.Log("퀵세이브 파일이 준비되었습니다. 다음 작업을 위한 메시지를 씬에 전달 합니다.");
            load_Massage.SendMessage("WebLoading", SendMessageOptions.DontRequireReceiver);
            isLoading = false;
        }
        else
        {
            GooglePlayGames.OurUtils.Logger.d("Root : Load Fail_2");
            // isLoading stays set, so WaitForLoadToMuch, started with this load, loads again later.
        }
    }

    public void DataSetupFirst()
    {
        //클래스 형식으로 데이터의 설정 값을 가져 옮
        Debug.Log("데이터 압축 준비");
        BinaryFormatter saveDataFormater = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        // A default-constructed PlayerSaveInfo becomes the local save, and the quest time is
        // cleared with SelectSlotNumber set to -1.
        PlayerStats.PlayerSaveInfo playerInfo = new PlayerStats.PlayerSaveInfo();

        saveDataFormater.Serialize(stream, playerInfo);
        saveData = stream.GetBuffer();

        Debug.Log("퀵세이브 압축 완료");
        PlayerPrefs.SetString("Data", Convert.ToBase64String(saveData));

        Debug.Log("퀵세이브 저장 완료");

        PlayerPrefs.SetString("QuestMakeTime", string.Empty);
        PlayerPrefs.SetInt("SelectSlotNumber", -1);
    }


    //퀵 세이브 설정
    public void QuickSave()
    {
        // This is a local-only save that clears saveOrderValue, writes the serialized PlayerStats
        // to "Data" and lastStage to its own key, and touches neither isSaveing nor the cloud.
        Debug.Log("퀵 세이브 시작");
        saveOrderValue = string.Empty;
        ts = TimeSpan.FromSeconds(gameTime);

        //클래스 형식으로 데이터의 설정 값을 가져 옮
        Debug.Log("데이터 압축 준비");
        BinaryFormatter saveDataFormater = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        PlayerStats.PlayerSaveInfo playerInfo = PlayerStats.instance.SaveData();
        Debug.Log("구글 문제 발생으로 인한 세이브");

        saveDataFormater.Serialize(stream, playerInfo);
        saveData = stream.GetBuffer();


        Debug.Log("일반 세이브에서 퀵세이브 파일 생성");
        PlayerPrefs.SetString("Data", Convert.ToBase64String(saveData));
        PlayerPrefs.SetString("LastStage", PlayerStats.instance.lastStage);
    }


    public void ScreenQuickSave()
    {
        // Performs the same local save as QuickSave, then acts on callbackOrder: "Scene" loads
        // sceneData and "Quit" quits.
        Debug.Log("퀵 세이브 시작");
        saveOrderValue = string.Empty;
        ts = TimeSpan.FromSeconds(gameTime);

        //클래스 형식으로 데이터의 설정 값을 가져 옮
        Debug.Log("데이터 압축 준비");
        BinaryFormatter saveDataFormater = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        PlayerStats.PlayerSaveInfo playerInfo = PlayerStats.instance.SaveData();
        Debug.Log("구글 문제 발생으로 인한 세이브");

        saveDataFormater.Serialize(stream, playerInfo);
        saveData = stream.GetBuffer();


        Debug.Log("일반 세이브에서 퀵세이브 파일 생성");
        PlayerPrefs.SetString("Data", Convert.ToBase64String(saveData));
        PlayerPrefs.SetString("LastStage", PlayerStats.instance.lastStage);

        if (callbackOrder == "Scene")
        {
            GameManager.instance.SceneLoad(sceneData);
        }
        else if (callbackOrder == "Quit")
        {
            Debug.Log("callbackOrder : Quit");
            Application.Quit();
        }
    }

    //퀵 로드 설정
    public void QuickLoad()
    {
        // Decodes the local Base64 copy into GoogleDataManager.playerInfo; when no local data
        // exists nothing is decoded, and the scene is sent SceneStart either way.
        string savedPlayer = PlayerPrefs.GetString("Data");
        if (!string.IsNullOrEmpty(savedPlayer))
        {
            //클래스 형식으로 데이터의 설정 값을 가져 옮
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream(Convert.FromBase64String(savedPlayer));
            PlayerStats.PlayerSaveInfo playerInfo = new PlayerStats.PlayerSaveInfo();

            playerInfo = (PlayerStats.PlayerSaveInfo)formatter.Deserialize(stream);
            GoogleDataManager.instance.playerInfo = playerInfo;
            Debug.Log("세이브 메니져 -> 로딩 : 퀵로드된 데이터 정보");
            Debug.Log("퀵 로딩을 완료하였습니다. 다음 작업을 위한 메시지를 씬에 전달합니다.");
            load_Massage.SendMessage("SceneStart", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.Log("퀵 로딩에 실패하였습니다. 구글을 통한 로딩을 시작합니다.");
            load_Massage.SendMessage("SceneStart", SendMessageOptions.DontRequireReceiver);
        }
    }

    IEnumerator WaitForLoadToMuch()
    {
        // After 120 seconds, if no decode has cleared isLoading, Load runs again and passes
        // through OpenSavedGame's lock.
        yield return new WaitForSeconds(120);

        if (isLoading)
        {
            Load();
        }
        yield return null;
    }

    public void SaveQuestInfo()
    {
        // Quest fields are stored under separate PlayerPrefs keys, outside the serialized save.
        PlayerPrefs.SetInt("quest_Number", PlayerStats.instance.quest_Number);
        PlayerPrefs.SetString("quest_MonsterName", PlayerStats.instance.quest_MonsterName);
        PlayerPrefs.SetInt("quest_Count", PlayerStats.instance.quest_Count);
        PlayerPrefs.SetInt("quest_MaxCount", PlayerStats.instance.quest_MaxCount);
    }

    public void LoadQuestInfo()
    {
        // quest_Number defaults to -1 when it was never saved, and the other fields default to 0
        // or an empty string.
        PlayerStats.instance.quest_Number = PlayerPrefs.GetInt("quest_Number", -1);
        PlayerStats.instance.quest_MonsterName = PlayerPrefs.GetString("quest_MonsterName");
        PlayerStats.instance.quest_Count = PlayerPrefs.GetInt("quest_Count");
        PlayerStats.instance.quest_MaxCount = PlayerPrefs.GetInt("quest_MaxCount");
    }

    public void SaveDataTime(string timeName, DateTime dt)
    {
        string gameTime;
        // The DateTime is stored through its default string conversion, which follows the current
        // culture.
        gameTime = string.Empty + dt;
        PlayerPrefs.SetString(timeName, gameTime);
        Debug.Log(gameTime);
    }

    public DateTime LoadDataTime(string timeName)
    {
        // The text is split on '/', then its third part on a space and the time on ':', so it is
        // read as month/day/year hour:minute:second.
        savedData = PlayerPrefs.GetString(timeName).Split('/');

        // Text with no '/' returns the current time minus one day.
        if (savedData.Length < 2)
        {
            Debug.Log("Null ");
            DateTime datetime = System.DateTime.Now;
            datetime = datetime.AddDays(-1);
            return datetime;
        }

        savedYear = savedData[2].Split(' ');
        savedTime = savedYear[1].Split(':');

        // savedYear[0] is the year, savedData[0] the month, savedData[1] the day, and savedTime
        // holds the hour, minute and second in order.
        DateTime LoadTime = new DateTime(Convert.ToInt32(savedYear[0]), Convert.ToInt32(savedData[0]), Convert.ToInt32(savedData[1]), Convert.ToInt32(savedTime[0]), Convert.ToInt32(savedTime[1]), Convert.ToInt32(savedTime[2]));
        return LoadTime;
    }
}
