// The shared player prefab and the villages.
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Most tests begin with NewGame, which lands in Bellpunteu, and use Continue to start the app
/// again on the same data and load, so whatever is checked after Continue has passed through a
/// save.
/// </summary>
public class VillageTests : GameTest
{
	[Fact]
	public void EnteringAMapSpawnsThePlayerAtItsGateAndRunsTheMapEvent()
	{
		NewGame();
		Assert.Equal("Bellpunteu", Engine.LoadedLevel);
		// The player stands on the Valonia gate at level 1 with 24 health and the Training item in
		// slot 0, and the map event's button set is present.
		Assert.Equal(Find("Valonia").transform.position, Find("Player").transform.position);
		Assert.Equal("Lv.1", TextOf("Text_Level"));
		Assert.Equal(24, Find("HealthGauge").GetComponent<Slider>().value);
		Assert.Equal("Bellpunteu", PlayerStats.instance.Stage);
		Assert.Equal("Training", PlayerStats.instance.itemStorage[0].Name);
		Assert.NotNull(Find("EventButSet"));
		Assert.Null(Find("LoadingImage"));
		Assert.Equal(1, Time.timeScale);
		// The game manager stays through a scene load.
		GameManager game = GameManager.instance;
		// Saving to Dyurak loads another scene, and the 2 second wait covers that load before the
		// instances are compared.
		Do("tap SaveManager Save Dyurak", "wait 2");
		Assert.Same(game, GameManager.instance);
	}

	// ---- the menu and what hangs on it ----
	static PlayerStats Ps { get { return PlayerStats.instance; } }
	/// <summary>
	/// The menu's current tab title is read from Back_Labal_Text.
	/// </summary>
	static string Tab { get { return TextOf("Back_Labal_Text"); } }
	static string L(string key) { return Localization.instance.Get(key); }
	static float Volume(string name) { return Find(name).GetComponent<AudioSource>().volume; }
	static string LastBanner() { return Engine.Output.FindLast(l => l.StartsWith("Ads: banner")); }
	static void Give(params string[] items)
	{
		// Each name is passed to SetItem with the tag the item database gives it, so giving
		// RedPotion twice leaves a stack of two that one use brings down to 1.
		foreach (string i in items) ItemManager.instance.SetItem(ItemDatabase.instance.GetItemTag(i), i);
	}

	/// The app started again on the same data, then Continue.
	void Continue()
	{
		// Checking for logged errors first pins any failure to the steps before the restart.
		Assert.Empty(Engine.Errors);
		Program.Start(data, SystemLanguage.English);
		Engine.Run(1f);
		// The 3 second wait covers the level load that LoadGame starts.
		Do("tap MainManager LoadGame", "wait 3");
	}

	[Fact]
	public void TheMenuPausesAndItsTabsShowTheirValuesAndClosingResumes()
	{
		NewGame();
		Do("tap Canvas But_OnClick_Menu");
		// Opening the menu sets the time scale to 0, takes control from the player and removes the
		// attack button.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Ps.ctrlOn);
		Assert.Null(Find("But_Attack"));
		Assert.Equal(L("Memu_Stats"), Tab);
		// At level 1 the Stats tab shows 24 of 24 health, 12 experience to the next level, attack
		// 1, no monster quest and 0 gold.
		Assert.Equal("Lev. 1", TextOf("Stats_Text_Level"));
		Assert.Equal("24 / 24", TextOf("Stats_Text_HealthValue"));
		Assert.Equal("12", TextOf("Stats_Text_ExpNextExpValue"));
		Assert.Equal("1", TextOf("Stats_Text_ATKValue"));
		Assert.Equal(L("textNull"), TextOf("Stats_Quest_Monster_Value"));
		Assert.Equal("0", TextOf("Text_Menu_Gold"));
		// The tabs form a ring: six Next taps from Stats pass Inventory, Magic, Shop, Artifact and
		// Setting and come back to Stats, and Back from Stats wraps around to Setting.
		string[] ring = { "Memu_Inventory", "Memu_Magic", "Memu_Shop", "Memu_Artifact", "Memu_Setting", "Memu_Stats" };
		foreach (string key in ring)
		{
			Do("tap Panel_Menu Menu_But_Next");
			Assert.Equal(L(key), Tab);
		}
		Do("tap Panel_Menu Menu_But_Back");
		Assert.Equal(L("Memu_Setting"), Tab);
		// Only the chosen tab's panel exists.
		Assert.NotNull(Find("Menu_Setting"));
		Assert.Null(Find("Menu_Stats"));
		Do("tap Canvas CloseMenu");
		Assert.Null(Find("Panel_Menu"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Ps.ctrlOn && !GameManager.instance.isMenu);
	}

	[Fact]
	public void UseEquipsAndTakesOffGearAndPotionsEmptyTheirStack()
	{
		NewGame();
		// After the Training item in slot 0, Leather, Wood and RedPotion take slots 1 to 3.
		Give("Leather", "Wood", "RedPotion");
		Ps.Health = 10;
		Do("wait 6", "tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenInventory", "tap 1 Selected");
		Assert.Equal(L("Leather"), TextOf("Inventory_ImageBigSize_TextName"));
		Assert.Equal(L("ToolTip_Leather").Replace("/", "\n"), TextOf("Inventory_Text_ToolTip"));
		// A second press without a new pick uses nothing: slot 0's sword stays off.
		Do("tap Panel_Menu UseItem", "tap Panel_Menu UseItem");
		Assert.True(Ps.armor.IsUse);
		Assert.False(Ps.weapon.IsUse);
		// Slot 0 equips the weapon and slot 2, Wood, the shield, and an equipped slot is labelled
		// "use".
		Do("tap 0 Selected", "tap Panel_Menu UseItem", "tap 2 Selected", "tap Panel_Menu UseItem");
		Assert.True(Ps.armor.IsUse && Ps.weapon.IsUse && Ps.shield.IsUse);
		Assert.True(Ps.armor != null && Ps.shield != null);
		Assert.Equal("use", Find("2").GetComponentInChildren<Text>().text);
		Do("tap Panel_Menu OpenStats");
		// With all three pieces worn, attack goes from 1 to 3 and defense reads 4.
		Assert.Equal("3", TextOf("Stats_Text_ATKValue"));
		Assert.Equal("4", TextOf("Stats_Text_DefValue"));
		// Slot 0 again takes the weapon off and clears its sprite, and the potion in slot 3 heals
		// from 10 to the full 24; as the last of its stack its slot disappears, leaving 3 entries.
		Do("tap Panel_Menu OpenInventory", "tap 0 Selected", "tap Panel_Menu UseItem", "tap 3 Selected", "tap Panel_Menu UseItem");
		Assert.False(Ps.weapon.IsUse);
		Assert.Null(Find("SwordImage1").GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(24, Ps.Health);
		Assert.Equal(3, Ps.itemStorage.Length);
		Assert.Null(Find("3"));
		Do("tap Canvas CloseMenu");
		// With a shield worn, the shield gauge is there once the menu closes.
		Assert.NotNull(Find("ShieldGauge"));
	}

	[Fact]
	public void SuppliesRefillGaugesAndStatsAndTheSagesPotionWaitsOutsideTheVillage()
	{
		NewGame();
		Give("Wood", "HolywaterSilver", "HolywaterIron", "Elixir", "BluePotion", "SagesPotion");
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenInventory", "tap 0 Selected", "tap Panel_Menu UseItem", "tap 1 Selected", "tap Panel_Menu UseItem");
		Ps.shield.CsValue = 5;
		// Each of these one-item stacks empties when used, so slot 2 holds the next item every
		// time: HolywaterSilver, HolywaterIron, Elixir and BluePotion in turn, leaving SagesPotion
		// there.
		for (int i = 0; i < 4; i++) Do("tap 2 Selected", "tap Panel_Menu UseItem");
		// Together they bring the weapon's CsValue to 100, the shield's from 5 to 25, and base
		// attack and defense to 2 each.
		Assert.Equal(100, Ps.weapon.CsValue);
		Assert.Equal(25, Ps.shield.CsValue);
		Assert.Equal(2, Ps.Player_Base_ATK);
		Assert.Equal(2, Ps.Player_Base_DEF);
		Assert.Equal("SagesPotion", Ps.itemStorage[2].Name);
		// Inside the village the Sages potion is not used: its count stays 1 and sages stays off,
		// while the menu closes to show the CanNotUseSages message.
		Do("tap 2 Selected", "tap Panel_Menu UseItem");
		Assert.Equal(1, Ps.itemStorage[2].Count);
		Assert.False(Ps.sages);
		Assert.Null(Find("Panel_Menu"));
		Assert.Equal(L("CanNotUseSages"), TextOf("Text_ShowMsg"));
	}

	[Fact]
	public void TheQuickSlotUsesTheChosenItemAndKeepsTheChoice()
	{
		NewGame();
		Give("RedPotion", "RedPotion");
		Ps.Health = 10;
		// After a press, a 1.1 second wait and a release, the list offers only items on hand,
		// RedPotion but not Powder.
		Do("tap Canvas Press_QuickBut", "wait 1.1", "tap Canvas UseQuickBut");
		Assert.NotNull(Find("Quick_RedPotion"));
		Assert.Null(Find("Quick_Powder"));
		// With RedPotion chosen, a short press and release uses it: the list closes, health goes
		// from 10 to 24 and the stack drops from 2 to 1.
		Do("tap Quick_RedPotion OnClick", "tap Canvas Press_QuickBut", "tap Canvas UseQuickBut");
		Assert.Null(Find("Quick_List"));
		Assert.Equal(24, Ps.Health);
		Assert.Equal("1", TextOf("Quick_SelectItemCount"));
		Assert.Equal("RedPotion", PlayerPrefs.GetString("SetQuickSlot"));
		// After Continue the quick slot still shows the RedPotion icon and name.
		Continue();
		Assert.Equal("InvSupplies_1", Find("Quick_SelectIcon").GetComponent<Image>().sprite.name);
		Assert.Equal("RedPotion", UIManager.instance.quick_SelectNeme);
	}

	[Fact]
	public void SettingsApplyAreSavedAndComeBackOnTheNextMap()
	{
		NewGame();
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenSetting");
		// The x dead zone slider starts at 4.
		Assert.Equal(4, Find("Setting_Slider_Ctrl_x").GetComponent<Slider>().value);
		// Apply sets the music and effect volumes on this scene's audio sources and the x dead
		// zone on the joystick manager.
		Do("set Setting_Slider_BGM 0.3", "set Setting_Slider_SE 0.6", "set Setting_Slider_Ctrl_x 6", "tap Panel_Menu Setting_Apply");
		Assert.Equal(0.3f, Volume("ShopBGM"));
		Assert.Equal(0.6f, Volume("Player"));
		Assert.Equal(6, JoystickManager.instance.deadZoneAjust_x);
		// In the loaded scene the BGM and MonsterSound sources pick up the saved volumes, and the
		// settings slider shows them again.
		Continue();
		Assert.Equal(0.3f, Volume("BGM"));
		Assert.Equal(0.6f, Volume("MonsterSound"));
		Assert.Equal(6, JoystickManager.instance.deadZoneAjust_x);
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenSetting");
		Assert.Equal(0.6f, Find("Setting_Slider_SE").GetComponent<Slider>().value);
	}

	[Fact]
	public void ResetSettingsAreNotCalledBackOnTheNextMap()
	{
		NewGame();
		// Reset after Apply puts the BGM volume and slider back to 1, and that value, not 0.3, is
		// the one the next map loads.
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenSetting", "set Setting_Slider_BGM 0.3", "tap Panel_Menu Setting_Apply", "tap Panel_Menu Setting_Reset");
		Assert.Equal(1, Volume("BGM"));
		Assert.Equal(1, Find("Setting_Slider_BGM").GetComponent<Slider>().value);
		Continue();
		Assert.Equal(1, Volume("BGM"));
	}

	[Fact]
	public void APromoCodePaysOncePerSaveAndUnknownOrEmptyCodesPayNothing()
	{
		NewGame();
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenSetting");
		// The lower- and upper-case forms of one code, an unknown code and an empty one together
		// pay 5 diamonds once.
		foreach (string code in new[] { "indiera", "INDIERA", "NOPE", "" }) Do("set CodeText_Feild_Text " + code, "tap Panel_Menu CodeEnter");
		Assert.Equal(5, Ps.Diamond);
		Assert.Equal("5", TextOf("Text_Menu_Diamond"));
		// GUESTHERO adds an Elixir, and the menu save before Continue keeps both that and the
		// spent code, so entering INDIERA again leaves the diamonds at 5.
		Do("set CodeText_Feild_Text GUESTHERO", "tap Panel_Menu CodeEnter", "tap Panel_Menu SaveGame");
		Continue();
		Assert.Contains(Ps.itemStorage, i => i.Name == "Elixir");
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenSetting", "set CodeText_Feild_Text INDIERA", "tap Panel_Menu CodeEnter");
		Assert.Equal(5, Ps.Diamond);
	}

	[Fact]
	public void TravelSavesLocallyFirstAndTheMenuSaveGoesToTheCloudForALaterContinue()
	{
		NewGame();
		Give("TownReturnScroll");
		Ps.Gold = 123;
		// Using the scroll in slot 1 closes the menu; going through the portal clone it leaves
		// returns to Bellpunteu with gold kept and the scroll gone.
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenInventory", "tap 1 Selected", "tap Panel_Menu UseItem");
		Assert.Null(Find("Panel_Menu"));
		Do("tap TownPortal(Clone) GoToVillage", "wait 3");
		Assert.Equal("Bellpunteu", Engine.LoadedLevel);
		Assert.Equal(123, Ps.Gold);
		Assert.DoesNotContain(Ps.itemStorage, i => i.Name == "TownReturnScroll");
		// With one failure set, the first menu save logs no commit and the second one does.
		PlayGamesPlatform.SavedGameFailures = 1;
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu SaveGame");
		Assert.DoesNotContain(Engine.Output, l => l.StartsWith("PlayGames: saved game ") && l.Contains(" committed"));
		Do("tap Panel_Menu SaveGame");
		Assert.Contains(Engine.Output, l => l.StartsWith("PlayGames: saved game ") && l.Contains(" committed"));
		// Clearing PlayerPrefs leaves no local data, yet the Continue after it still finds
		// Bellpunteu and 123 gold.
		PlayerPrefs.DeleteAll();
		Continue();
		Assert.Equal("Bellpunteu", Engine.LoadedLevel);
		Assert.Equal(123, Ps.Gold);
	}

	[Fact]
	public void FocusAndTheBackKeyPauseCloseAndQuitSaves()
	{
		NewGame();
		// Losing focus opens the stop panel and pauses the game.
		Do("focus off");
		Assert.NotNull(Find("GameStop_Panel"));
		Assert.Equal(0, Time.timeScale);
		// Escape then toggles the stop panel, closing it, opening it and closing it again with the
		// time scale back at 1.
		Do("focus on", "key Escape", "wait 0.3");
		Assert.Null(Find("GameStop_Panel"));
		Do("key Escape", "wait 0.3");
		Assert.NotNull(Find("GameStop_Panel"));
		Do("key Escape", "wait 0.3");
		Assert.Null(Find("GameStop_Panel"));
		Assert.Equal(1, Time.timeScale);
		// With the menu or the shop open, Escape closes that instead, and closing the shop clears
		// isShop.
		Do("tap Canvas But_OnClick_Menu", "key Escape", "wait 0.3");
		Assert.Null(Find("Panel_Menu"));
		Do("touch Body ItemShop", "tap Player ButPress_Use", "key Escape", "wait 0.3");
		Assert.Null(Find("Panel_Shop"));
		Assert.False(GameManager.instance.isShop);
		// Setting gold to 7 just before the quit shows that OnClick_GameEnd saves before recording
		// Quit, since Continue then reads 7.
		Ps.Gold = 7;
		Do("key Escape", "wait 0.3");
		Assert.NotNull(Find("GameStop_Panel"));
		Do("tap Canvas OnClick_GameEnd");
		Assert.Contains("Quit", Application.Records);
		Continue();
		Assert.Equal(7, Ps.Gold);
	}

	[Fact]
	public void TheMenuKeyTogglesTheMenuAndFocusLossLeavesAnOpenMenuAlone()
	{
		NewGame();
		// The Menu key opens the menu; while it is open, focus loss shows no stop panel, and a
		// second Menu key closes it.
		Do("key Menu", "wait 0.3");
		Assert.True(GameManager.instance.isMenu);
		Do("focus off");
		Assert.Null(Find("GameStop_Panel"));
		Do("key Menu", "wait 0.3");
		Assert.Null(Find("Panel_Menu"));
	}

	[Fact]
	public void TheBannerShowsWithTheMenuAndTheLeaderboardGetsTheLevel()
	{
		NewGame();
		Do("tap Canvas But_OnClick_Menu");
		// The banner is shown with the menu and hidden again when the menu closes.
		Assert.EndsWith("shown", LastBanner());
		// Ranking posts the level, 1 here, as a score and opens the leaderboard UI, and
		// Achievements opens the achievements UI.
		Do("tap Panel_Menu Ranking", "tap Panel_Menu Achievements", "tap Canvas CloseMenu");
		Assert.EndsWith("hidden", LastBanner());
		Assert.Contains("PlayGames: score 1 posted to leaderboard CgkI-uaAiuYEEAIQHw", Engine.Output);
		Assert.Contains(Engine.Output, l => l.StartsWith("PlayGames: leaderboard UI"));
		Assert.Contains(Engine.Output, l => l.StartsWith("PlayGames: achievements UI"));
	}

	[Fact]
	public void TheGatekeepersTalkEndsInTheAdOfferAndWatchingItOpensTheVillagesGates()
	{
		NewGame();
		Do("tap SaveManager Save Swindon", "wait 2", "touch Player Gatekeeper", "tap Player ButPress_Use", "wait 0.1");
		// After the Swindon load and the talk with the gatekeeper, three dialog touches reach
		// NPC_Gatekeeper_2 with no event window yet.
		Do("tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "wait 0.2");
		Assert.Equal(L("NPC_Gatekeeper_2"), TextOf("Text_Dialog"));
		Assert.Null(Find("Message_Event_Window"));
		// The fourth touch asks to watch an ad, and both gate colliders stay off until it is
		// answered.
		Do("tap Canvas DiaLogTouch");
		Assert.Equal(L("Ask_WatchAD"), TextOf("Text_ShowMsg"));
		Assert.False(Find("Leviathan").GetComponent<BoxCollider2D>().enabled || Find("Salisbury").GetComponent<BoxCollider2D>().enabled);
		// Shown interstitials are counted first, so the Yes can be checked to show exactly one
		// more.
		int ads = Engine.Output.FindAll(l => l.StartsWith("Ads: interstitial") && l.EndsWith("shown")).Count;
		Do("tap Canvas EventWindow_Yes");
		Assert.Null(Find("Message_Event_Window"));
		Assert.Equal(ads + 1, Engine.Output.FindAll(l => l.StartsWith("Ads: interstitial") && l.EndsWith("shown")).Count);
		// Yes turns on the Leviathan and Salisbury colliders at once, and after 5.1 seconds both
		// gate objects are gone.
		Assert.True(Find("Leviathan").GetComponent<BoxCollider2D>().enabled && Find("Salisbury").GetComponent<BoxCollider2D>().enabled);
		Do("wait 5.1");
		Assert.Null(Find("Gate_Leveathan"));
		Assert.Null(Find("Gate_Salisbury"));
	}
}
