/*
 * Connects the game to Google Play Games and Google Analytics through one scene object, which is
 * reachable from the static instance field. Awake registers that object and configures and
 * activates Play Games, and Signin then retries authentication every two seconds until it
 * succeeds, after which SaveManager loads the save. Achievement turns game event names into
 * incremental achievement steps, and for some events it counts progress in
 * PlayerStats.scoreForArtifact, granting an artifact with its bonus, effect and sound when a
 * threshold is reached. AchievementUnlock reports full progress for one-off achievements, and two
 * of them grant artifacts and log an analytics event. The remaining methods submit the leaderboard
 * score or forward calls to the analytics component.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GoogleDataManager : MonoBehaviour {
    /// <summary>
    /// Scratch storage used only by UnlockCheck, overwritten on every call.
    /// </summary>
    private string achievementText;
    private string[] achievementFields;

    /// <summary>
    /// Dereferenced without a null check by LogScreen, StopSession and Event, so it must be
    /// assigned before any of them is called, including through AchievementUnlock's artifact
    /// callbacks.
    /// </summary>
    public GoogleAnalyticsV4 googleAnalytics;


    public PlayerStats.PlayerSaveInfo playerInfo = new PlayerStats.PlayerSaveInfo();
		
	public static GoogleDataManager instance = null;
	/// <summary>
	/// The first object to wake claims the static instance, and any later duplicate destroys its
	/// own GameObject.
	/// </summary>
	private void Awake()
	{
		if (instance == null)
			instance = this;
		else if (instance != this)
		{
			Debug.Log("Root! You try to make same instans! Check it Here");
			Object.Destroy(gameObject);
			DontDestroyOnLoad(gameObject);
		}

        InitGame();
	}

    /// <summary>
    /// InitializeInstance has to run before Activate so that the saved-games and cloud-save
    /// settings are in place when Play Games becomes Social.Active, which is the state Signin waits
    /// for.
    /// </summary>
    private void InitGame() {
        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder()
            .EnableDeprecatedCloudSave()
            .EnableSavedGames()
            .Build();


        PlayGamesPlatform.InitializeInstance(configuration);
        PlayGamesPlatform.DebugLogEnabled = false;
        PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// Retries are scheduled with Invoke by method name, so renaming this method without changing
    /// the two strings silently stops the retries. There is no retry limit.
    /// </summary>
    public void Signin() {
       
        // Until Activate has made Play Games the active social platform, authentication is not
        // attempted and the check repeats after 2 seconds.
        if(PlayGamesPlatform.Instance == Social.Active) {
            Social.localUser.Authenticate((bool success) => {
                Debug.Log("Root : 로그인");
                if(success) {
                    Debug.Log("Root : 로그인 성공");
                    SaveManager.instance.QuickLoad();
                } else {
                    // A failed login schedules another attempt 2 seconds later, so it keeps trying
                    // until one succeeds.
                    Invoke("Signin", 2f);
                }
            });
        } else{
            Invoke("Signin", 2f);
        }
    }


    //// ==================================================== ////
    ////                        업적
    //// ==================================================== ////
    public void Achievement(string achName) {
        // Each monster name adds one step to its own achievement. Names with no case, including
        // the ones AchievementUnlock handles, do nothing here.
        switch(achName) {
            case "Mushroom":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQFw", 1, (bool success) => {
                    
                });
                break;
            case "Slime":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQGA", 1, (bool success) => {

                });
                break;
            case "Murloc":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQGQ", 1, (bool success) => {

                });
                break;
            case "Frog":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQGw", 1, (bool success) => {

                });
                break;
            case "Turtle":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQHA", 1, (bool success) => {

                });
                break;
            case "Lizardman":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQHQ", 1, (bool success) => {

                });
                break;
            case "GiantWorm":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQIQ", 1, (bool success) => {

                });
                break;
            case "WildBoar":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQIg", 1, (bool success) => {

                });
                break;
            case "Ogre":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQIw", 1, (bool success) => {

                });
                break;
            case "OwlBear":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQJQ", 1, (bool success) => {

                });
                break;
            case "Ent":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQJg", 1, (bool success) => {

                });
                break;
            case "Goblin":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQJw", 1, (bool success) => {

                });
                break;
            case "Breast":
                PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQHg", 1, (bool success) => {

                });
                break;

            // Artifact counters follow one pattern: each call adds one, and the grant runs only
            // when the threshold is reached and the artifact flag is still false. For example, the
            // 50th "Dead" call makes scoreForArtifact[0] equal 50, which grants artifact 0 and
            // adds 10 to HealthMax. Later calls keep counting, but the flag blocks any second
            // grant. Indices 1 and 2 belong to AchievementUnlock.
            case "Dead":
                PlayerStats.instance.scoreForArtifact[0]++;
                if(PlayerStats.instance.scoreForArtifact[0] >= 50 && !PlayerStats.instance.artifact[0]) {
                    UIManager.instance.ShowMsg("Artifact_0");
                    PlayerStats.instance.artifact[0] = true;
                    PlayerStats.instance.HealthMax += 10;
                    // GameObject.Find returns null when no active object has this name, so the
                    // chained GetComponent call needs that object and its ParticleSystem to be
                    // present in the scene.
                    GameObject.Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().Play();
                    SoundManager.instance.SoundEffect("LevelUp");
                    // Increments by the whole threshold at once, so the achievement receives all
                    // of its steps at the moment the artifact is granted instead of one step per
                    // event.
                    PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQCw", 50, (bool success) => {

                    });
                }
                break;
            // At 50 chests the grant adds 2 to ItemDropOdd.
            case "Chest":
                PlayerStats.instance.scoreForArtifact[3]++;
                if(PlayerStats.instance.scoreForArtifact[3] >= 50 && !PlayerStats.instance.artifact[3]) {
                    UIManager.instance.ShowMsg("Artifact_3");
                    PlayerStats.instance.ItemDropOdd += 2;
                    PlayerStats.instance.artifact[3] = true;
                    GameObject.Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().Play();
                    SoundManager.instance.SoundEffect("LevelUp");
                    PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQDg", 50, (bool success) => {

                    });
                }
                break;
            // At 1000 calls the grant adds 4 to MagicDMG.
            case "Magic":
                PlayerStats.instance.scoreForArtifact[4]++;
                if(PlayerStats.instance.scoreForArtifact[4] >= 1000 && !PlayerStats.instance.artifact[4]) {
                    UIManager.instance.ShowMsg("Artifact_4");
                    PlayerStats.instance.artifact[4] = true;
                    PlayerStats.instance.MagicDMG += 4;
                    GameObject.Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().Play();
                    SoundManager.instance.SoundEffect("LevelUp");
                    PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQDw", 1000, (bool success) => {

                    });
                }
                break;
            // At 8 calls the grant sets only the flag and gives no stat bonus.
            case "PaidAgain":
                PlayerStats.instance.scoreForArtifact[5]++;
                if(PlayerStats.instance.scoreForArtifact[5] >= 8 && !PlayerStats.instance.artifact[5]) {
                    UIManager.instance.ShowMsg("Artifact_5");
                    PlayerStats.instance.artifact[5] = true;
                    GameObject.Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().Play();
                    SoundManager.instance.SoundEffect("LevelUp");
                    PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQEA", 8, (bool success) => {

                    });
                }
                break;
            // At 10 upgrades the grant likewise changes no stat.
            case "Upgrade":
                PlayerStats.instance.scoreForArtifact[6]++;
                if(PlayerStats.instance.scoreForArtifact[6] >= 10 && !PlayerStats.instance.artifact[6]) {
                    UIManager.instance.ShowMsg("Artifact_6");
                    PlayerStats.instance.artifact[6] = true;
                    GameObject.Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().Play();
                    SoundManager.instance.SoundEffect("LevelUp");
                    PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQEQ", 10, (bool success) => {

                    });
                }
                break;
            // At 1000 kills the grant adds 2 to Player_Base_ATK.
            case "Kill":
                PlayerStats.instance.scoreForArtifact[7]++;
                if(PlayerStats.instance.scoreForArtifact[7] >= 1000 && !PlayerStats.instance.artifact[7]) {
                    UIManager.instance.ShowMsg("Artifact_7");
                    PlayerStats.instance.artifact[7] = true;
                    PlayerStats.instance.Player_Base_ATK += 2;
                    GameObject.Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().Play();
                    SoundManager.instance.SoundEffect("LevelUp");
                    PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQEg", 1000, (bool success) => {

                    });
                }
                break;
            // At 1000 hits taken the grant adds 2 to Player_Base_DEF.
            case "TakeDamage":
                PlayerStats.instance.scoreForArtifact[8]++;
                if(PlayerStats.instance.scoreForArtifact[8] >= 1000 && !PlayerStats.instance.artifact[8]) {
                    UIManager.instance.ShowMsg("Artifact_8");
                    PlayerStats.instance.artifact[8] = true;
                    PlayerStats.instance.Player_Base_DEF += 2;
                    GameObject.Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().Play();
                    SoundManager.instance.SoundEffect("LevelUp");
                    PlayGamesPlatform.Instance.IncrementAchievement("CgkI-uaAiuYEEAIQEw", 1000, (bool success) => {

                    });
                }
                break;
        }
    }

    /// <summary>
    /// Reads the achievement's string form and takes the sixth comma-separated field, comparing the
    /// text after its '=' with "True". For example, "key=True" returns true and "key=False" returns
    /// false. A field without '=' gives IndexOf -1, plus 1 is 0, so the whole field is compared. If
    /// GetAchievement yields null, the concatenation gives "", Split returns a single field, and
    /// index 5 throws.
    /// </summary>
    private bool UnlockCheck(string key) {
        achievementText = string.Empty + PlayGamesPlatform.Instance.GetAchievement(key);
        achievementFields = achievementText.Split(',');
        if("True" == achievementFields[5].Substring(achievementFields[5].IndexOf('=') + 1)) {
            Debug.Log("Art : true");
            return true;
        } else {
            Debug.Log("Art : false");
            return false;
        }
    }

    /// <summary>
    /// Progress of 100 reports the achievement as fully unlocked. The callbacks do not read the
    /// success flag, so the artifact grants run whenever a callback is invoked.
    /// </summary>
    public void AchievementUnlock(string achName) {
        switch(achName) {
            case "Bellpunteu":
                Social.ReportProgress("CgkI-uaAiuYEEAIQCg", 100d, (bool success) => {

                });
                break;
            case "Cradit":
                Social.ReportProgress("CgkI-uaAiuYEEAIQDA", 100d, (bool success) => {
                    // The artifact flag limits both the message and the analytics event to the
                    // first time this callback finds the artifact missing.
                    if(!PlayerStats.instance.artifact[1]) {
                        UIManager.instance.ShowMsg("Artifact_1");
                        PlayerStats.instance.artifact[1] = true;
                        Event("Artifact", PlayerStats.instance.Stage, "Beulising", 1);
                    }
                });
                break;
            case "Paid":
                Social.ReportProgress("CgkI-uaAiuYEEAIQDQ", 100d, (bool success) => {
                    if(!PlayerStats.instance.artifact[2]) {
                        UIManager.instance.ShowMsg("Artifact_2");
                        PlayerStats.instance.artifact[2] = true;
                        Event("Artifact", PlayerStats.instance.Stage, "Laulin", 1);
                    }
                });
                break;
            case "Leviathan":
                Social.ReportProgress("CgkI-uaAiuYEEAIQFg", 100d, (bool success) => {

                });
                break;
            case "Amaimon":
                Social.ReportProgress("CgkI-uaAiuYEEAIQIA", 100d, (bool success) => {

                });
                break;
            case "Belijebubeu":
                Social.ReportProgress("CgkI-uaAiuYEEAIQJA", 100d, (bool success) => {

                });
                break;
        }
    }
    //// ==================================================== ////
    public void LeaderBoard() {
        // Submits the player's level as the score and opens the leaderboard UI from the callback
        // whether or not the report succeeded.
        Social.ReportScore(PlayerStats.instance.Level, "CgkI-uaAiuYEEAIQHw", (bool success) => {
            Social.ShowLeaderboardUI();
        });
    }
    //// ==================================================== ////
    //// -------------------  구글 트래픽  -------------------////
    //// ==================================================== ////
    public void LogScreen(string screenName) {
        googleAnalytics.LogScreen(screenName);
        googleAnalytics.StopSession();
    }
    public void StopSession() {
        googleAnalytics.StopSession();
    }
    /// <summary>
    /// Passes the four arguments to LogEvent in the same order, with stage as the second argument
    /// and value as the event's number.
    /// </summary>
    public void Event(string categole, string stage, string getEvent, int value) {
        googleAnalytics.LogEvent(categole, stage, getEvent, value);
    }
    //// ==================================================== ////
}
