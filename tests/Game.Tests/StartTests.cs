// The start: boot to the menu, new game, continue, and the intro.
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Each Do string is read as steps in order, such as "tap", an object name and a method name, or
/// "wait" and a number of seconds, and every assertion reads the resulting scene, text, preferences
/// or log.
/// </summary>
public class StartTests : GameTest
{
	[Fact]
	public void BootSignsInAndOpensTheMenuInTheSystemLanguage()
	{
		// Booting with the Korean system language must end on the Main level, with "Korea" as the
		// current language, the main manager loaded and the loading image gone.
		Boot(SystemLanguage.Korean);
		Assert.Equal("Main", Engine.LoadedLevel);
		Assert.Equal("Korea", Localization.instance.currentLanguage);
		Assert.True(MainManager.instance.isLoaded);
		Assert.Null(Find("LoadingImage"));
		Do("tap MainManager LoadGame");
		// The system text must be the localized Loading2 string, and the second check makes sure
		// what is shown is not just the key itself.
		Assert.Equal(Localization.instance.Get("Loading2"), TextOf("System_Text"));
		Assert.NotEqual("Loading2", TextOf("System_Text"));
	}

	[Fact]
	public void NewGameStartsAtOnceWithoutAnEarlierGame()
	{
		Boot();
		// With no earlier game, one tap asks nothing: it sets FirstStart to 1 and SelectSlotNumber
		// to -1, writes Data, fires StartAni and removes the New Game button.
		Do("tap MainManager NewGamePopupMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("FirstStart"));
		Assert.Equal(-1, PlayerPrefs.GetInt("SelectSlotNumber"));
		Assert.NotEmpty(PlayerPrefs.GetString("Data"));
		Assert.Contains("StartAni", Find("Ani").GetComponent<Animator>().Triggers);
		Assert.Null(Find("But_NewGame"));
		// The 0.1 second wait lets the scene load finish before the level is checked.
		Do("tap Ani ShowIntro", "wait 0.1");
		Assert.Equal("IntroAni", Engine.LoadedLevel);
	}

	[Fact]
	public void NewGameOverAnEarlierGameAsksFirstAndCancelCloses()
	{
		Boot();
		Do("tap MainManager NewGamePopupMenu");
		// Starting again on the same data makes the game begun by the first tap count as an
		// earlier game, and Engine.Run(1f) lets the restarted app run for a second before the next
		// tap.
		Program.Start(data, SystemLanguage.English);
		Engine.Run(1f);
		Do("tap MainManager NewGamePopupMenu");
		// Now the tap only opens ResetAskWindow and fires no animator trigger.
		Assert.NotNull(Find("ResetAskWindow"));
		Assert.Empty(Find("Ani").GetComponent<Animator>().Triggers);
		// Cancel closes the window and leaves the New Game button in place.
		Do("tap MainManager CancelNewGame");
		Assert.Null(Find("ResetAskWindow"));
		Assert.NotNull(Find("But_NewGame"));
	}

	[Fact]
	public void ContinueOpensTheLastVillageFromTheLocalSave()
	{
		Boot();
		Do("tap MainManager NewGamePopupMenu");
		Program.Start(data, SystemLanguage.English);
		Engine.Run(1f);
		// LoadGame reads the save left by the first run and opens the village it names, here
		// Valonia.
		Do("tap MainManager LoadGame", "wait 0.1");
		Assert.Equal("Valonia", Engine.LoadedLevel);
	}

	[Fact]
	public void AnUnreadableCloudSaveStartsANewGame()
	{
		Boot();
		// One failure is set on the Play Games saved-game read, so this LoadGame meets an
		// unreadable cloud save.
		PlayGamesPlatform.SavedGameFailures = 1;
		Do("tap MainManager LoadGame", "wait 1");
		Assert.Empty(Find("Ani").GetComponent<Animator>().Triggers);
		Assert.Equal(Localization.instance.Get("Loading2"), TextOf("System_Text"));
		// The new game comes only after a long wait: one second in, no trigger has fired and the
		// loading text is shown, but by 1 + 120 = 121 seconds StartAni has fired and FirstStart is
		// 1.
		Do("wait 120");
		Assert.Contains("StartAni", Find("Ani").GetComponent<Animator>().Triggers);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstStart"));
		// Another 121 seconds add no second trigger, and the log holds a single read of the
		// LoniaSaga save.
		Do("wait 121");
		Assert.Single(Find("Ani").GetComponent<Animator>().Triggers);
		Assert.Single(Engine.Output, l => l.StartsWith("PlayGames: saved game LoniaSaga read"));
	}

	[Fact]
	public void IntroShowsEachLineTypedAndATouchFinishesThenResumes()
	{
		Boot();
		// IntroEvent1 starts typing the first line, so after 0.25 seconds only a shorter,
		// non-empty prefix of it is shown while the intro animator is in playback.
		Do("tap MainManager NewGamePopupMenu", "tap Ani ShowIntro", "wait 0.1", "tap IntroAni IntroEvent1", "wait 0.25");
		string line = Localization.instance.Get("Intro_1");
		string typed = TextOf("DialogMsgBox");
		Assert.True(typed.Length > 0 && typed.Length < line.Length && line.StartsWith(typed));
		Assert.True(Find("IntroAni").GetComponent<Animator>().isPlayback);
		// The first touch finishes the line at once, with each slash in the localized text turned
		// into a line break.
		Do("tap IntroAni TouchEvent", "wait 0.2");
		Assert.Equal(line.Replace("/", "\n"), TextOf("DialogMsgBox"));
		// A second touch clears the box to the textNull text and takes the animator out of
		// playback.
		Do("tap IntroAni TouchEvent", "wait 0.2");
		Assert.False(Find("IntroAni").GetComponent<Animator>().isPlayback);
		Assert.Equal(Localization.instance.Get("textNull"), TextOf("DialogMsgBox"));
		Do("tap IntroAni IntroEvent2", "tap IntroAni TouchEvent", "wait 0.2");
		Assert.Equal(Localization.instance.Get("Intro_2").Replace("/", "\n"), TextOf("DialogMsgBox"));
		// NextScene leaves the intro for Bellpunteu.
		Do("tap IntroAni NextScene", "wait 0.1");
		Assert.Equal("Bellpunteu", Engine.LoadedLevel);
	}
}
