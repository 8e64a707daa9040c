// Magic, gates and travel, dungeons, the town portal, the boss fights, artifacts and achievements.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdventureTests : GameTest
{
	/// <summary>
	/// Ps reads PlayerStats.instance on every access, so it follows whichever instance exists after
	/// NewGame or a scene change.
	/// </summary>
	static PlayerStats Ps { get { return PlayerStats.instance; } }

	/// A new game, then from Bellpunteu to a scene by the game's own travel.
	void TravelTo(string scene, int eventFlow, string from = null)
	{
		NewGame();
		Ps.EventFlow = eventFlow;
		if (from != null) Ps.Stage = from;
		Do("tap SaveManager Save " + scene, "wait 2");
	}

	/// <summary>
	/// Msg goes through Localization, so the assertions compare against the text for the current
	/// system language rather than a fixed string.
	/// </summary>
	static string Msg(string key) { return Localization.instance.Get(key); }

	/// <summary>
	/// Reported scans every collected output line for a report of this id at progress 100. A
	/// partial progress report does not count.
	/// </summary>
	static bool Reported(string id) { return Engine.Output.Any(l => l.Contains("achievement " + id + " progress 100")); }

	[Fact]
	public void SpellsChosenInTheMenuOrQuickListSpendAChargeAndHitForMagicDamage()
	{
		NewGame();
		// Level and the first three magic_have flags are set before the save step, so the Dungeon
		// scene loads with all three spells owned.
		Ps.Level = 10;
		for (int i = 0; i < 3; i++) Ps.magic_have[i] = true;
		Do("tap SaveManager Save Dungeon", "wait 2");
		MonsterBehavior goblin = Find("Goblin(Clone)").GetComponent<MonsterBehavior>();
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenMagic", "tap Magic_Slot_Amaimon Select", "tap Panel_Menu MagicSelect", "tap Canvas CloseMenu");
		Assert.Equal(1, Ps.Magic_Select);
		Do("tap Canvas UseMagicBut", "touch Magic_AmaimonObject_Left_0 Goblin(Clone)");
		// One cast spends one charge of the selected spell: Magic_Count(1) drops to 2 and
		// Text_Magic shows the same number.
		Assert.Equal(2, Ps.Magic_Count(1));
		Assert.Equal("2", TextOf("Text_Magic"));
		// hit is the damage per spell, MagicDMG minus the goblin's def. With hp at 200, each later
		// check subtracts one more hit, for example 200 - 2 * hit after the second spell.
		int hit = Ps.MagicDMG - goblin.def;
		Assert.Equal(200 - hit, goblin.hp);
		Do("untouch Magic_AmaimonObject_Left_0 Goblin(Clone)", "wait 1", "tap Canvas OpenMagicQuickSlotList", "tap MagicQuick_Jebulcutter OnClick", "tap Canvas UseMagicBut");
		Assert.Equal(2, Ps.Magic_Select);
		Do("touch JebulCutter_Img1 Goblin(Clone)", "untouch JebulCutter_Img1 Goblin(Clone)");
		Assert.Equal(2, Ps.Magic_Count(2));
		Assert.Equal(200 - 2 * hit, goblin.hp);
		// The second spell leaves the goblin's SpriteRenderer disabled. The check after the third
		// spell expects it enabled again, with onMonster set.
		Assert.False(goblin.GetComponent<SpriteRenderer>().enabled);
		Do("wait 1", "tap Canvas OpenMagicQuickSlotList", "tap MagicQuick_Leviathan OnClick", "tap Canvas UseMagicBut", "wait 0.1", "touch WaterMagic(Clone) Goblin(Clone)");
		// Each spell's charge is checked on its own slot: 0 for this one, after 1 and 2 for the
		// earlier spells.
		Assert.Equal(2, Ps.Magic_Count(0));
		Assert.Equal(200 - 3 * hit, goblin.hp);
		Assert.True(goblin.onMonster && goblin.GetComponent<SpriteRenderer>().enabled);
		Assert.NotNull(goblin.GetComponent<Rigidbody2D>());
	}

	[Fact]
	public void ALockedGateOpensForADiamondForTheDayOrForAnAdForTheVisit()
	{
		NewGame();
		// Using Dyurak while its gate stands must leave the player in Bellpunteu, as the next
		// assertion shows.
		Do("touch Dyurak Body", "tap Player ButPress_Use", "wait 2", "untouch Dyurak Body");
		Assert.Equal("Bellpunteu", Engine.LoadedLevel);
		Do("touch Gate_Dyurak Body");
		Assert.Equal("Enter", TextOf("Text_Attack"));
		Do("tap Player ButPress_Use");
		Assert.NotNull(Find("Message_Event_Window"));
		Do("tap Canvas EventWindow_Yes");
		Assert.Equal(Msg("NoDiamond"), TextOf("Text_ShowMsg"));
		// With no diamond the ad path is taken. It is seen through an "Ads: interstitial … shown"
		// output line and through Dyurak's collider becoming enabled.
		Do("tap Canvas AskAD", "tap Canvas EventWindow_Yes");
		Assert.Contains(Engine.Output, l => l.StartsWith("Ads: interstitial") && l.EndsWith("shown"));
		Assert.True(Find("Dyurak").GetComponent<BoxCollider2D>().enabled);
		// Reloading Bellpunteu brings Gate_Dyurak back, so the ad opening lasts only for that
		// visit.
		Do("tap SaveManager Save Bellpunteu", "wait 2");
		Assert.NotNull(Find("Gate_Dyurak"));
		// With one diamond the gate is paid for: Diamond falls to 0 and the gate stays gone even
		// after another reload.
		Ps.Diamond = 1;
		Do("touch Gate_Dyurak Body", "tap Player ButPress_Use", "tap Canvas EventWindow_Yes", "wait 5.1");
		Assert.Equal(0, Ps.Diamond);
		Assert.Null(Find("Gate_Dyurak"));
		Do("tap SaveManager Save Bellpunteu", "wait 2");
		Assert.Null(Find("Gate_Dyurak"));
		Assert.True(Find("Dyurak").GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void TheKeyDoorTakesTheYellowKeyAndCrystalAndTheGateLeadsToTheBossAtTheGateCameFrom()
	{
		NewGame();
		Do("tap SaveManager Save Dyurak", "wait 2", "touch LeviathanLock Body", "tap Player ButPress_Use");
		// The lock asks for its items in order: first the yellow key message, then, once the key
		// is held, the crystal message.
		Assert.Equal(Msg("DonthaveYellowKey"), TextOf("Text_ShowMsg"));
		ItemManager.instance.SetItem("Event", "YellowKey");
		Do("tap Player ButPress_Use");
		Assert.Equal(Msg("DonthaveCrystal"), TextOf("Text_ShowMsg"));
		ItemManager.instance.SetItem("Event", "Crystal");
		Do("tap Player ButPress_Use", "untouch LeviathanLock Body");
		Assert.Equal(Msg("LeviathanRoom"), TextOf("Text_ShowMsg"));
		Assert.Null(Find("LeviathanLock"));
		Assert.Equal(4, Ps.EventFlow);
		// Opening the lock consumes YellowKey and moves EventFlow to 4.
		Assert.DoesNotContain(Ps.itemStorage, i => i.Name == "YellowKey");
		Do("touch Leviathan Body", "tap Player ButPress_Use", "tap Canvas EventWindow_Yes", "wait 2");
		// LastStage keeps Dyurak, the scene the gate was used from. The player appears at x = -12
		// in Leviathan, and EventFlow stays 4.
		Assert.Equal("Dyurak", PlayerPrefs.GetString("LastStage"));
		Assert.Equal("Leviathan", Engine.LoadedLevel);
		Assert.Equal(-12, Find("Player").transform.position.x);
		Assert.Equal(4, Ps.EventFlow);
	}

	[Fact]
	public void TheTownScrollSavesAndReturnsToTheVillageOfItsRegion()
	{
		NewGame();
		Do("tap SaveManager Save Swindon", "wait 2");
		Ps.EventFlow = 5;
		Do("tap SaveManager Save Leviathan", "wait 2");
		// Loading Leviathan after Swindon leaves LastVillage at Swindon, which the scroll later
		// returns to.
		Assert.Equal("Swindon", Ps.LastVillage);
		ItemManager.instance.SetItem("Supplies", "TownReturnScroll");
		// slot is the scroll's index in itemStorage, and that index is used as the target of the
		// tap step.
		int slot = System.Array.FindIndex(Ps.itemStorage, i => i.Name == "TownReturnScroll");
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenInventory", "tap " + slot + " Selected", "tap Panel_Menu UseItem");
		Assert.Null(Find("Panel_Menu"));
		Assert.DoesNotContain(Ps.itemStorage, i => i.Name == "TownReturnScroll");
		Do("tap TownPortal(Clone) GoToVillage", "wait 2");
		Assert.Equal("Leviathan", PlayerPrefs.GetString("LastStage"));
		Assert.Equal("Swindon", Engine.LoadedLevel);
		// The player lands on the Leviathan object in Swindon, matching the LastStage just saved.
		Assert.Equal(Find("Leviathan").transform.position, Find("Player").transform.position);
		Assert.Equal(5, Ps.EventFlow);
	}

	[Fact]
	public void CountedActionsGrantTheirArtifactOnceAtTheThresholdAndTheTabShowsIt()
	{
		NewGame();
		Assert.True(Reported("CgkI-uaAiuYEEAIQCg"));
		// 999 is one below the 1000 reached by the touch. The grant raises Player_Base_DEF by
		// exactly 2. After the half-second wait the counter passes 1000 while DEF stays at def +
		// 2, so the artifact is granted only once.
		Ps.scoreForArtifact[8] = 999;
		int def = Ps.Player_Base_DEF;
		Do("tap SaveManager Save Leviathan", "wait 2", "tap BossEvent SetupGauge", "wait 1.5", "tap BossEvent CameraBack", "touch Boss_Leviathan Player");
		Assert.True(Ps.artifact[8]);
		Assert.Equal(def + 2, Ps.Player_Base_DEF);
		Assert.Equal(1000, Ps.scoreForArtifact[8]);
		Do("wait 0.5");
		Assert.Equal(def + 2, Ps.Player_Base_DEF);
		Assert.True(Ps.scoreForArtifact[8] > 1000);
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenArtifact");
		// shown holds, for each of the nine artifact slots, whether its image is active. Only slot
		// 8 may be.
		bool[] shown = Enumerable.Range(0, 9).Select(i => Find("Artifact_Slot_" + i).GetComponent<ArtifactSlot>().img.activeSelf).ToArray();
		Assert.Equal(new[] { 8 }, Enumerable.Range(0, 9).Where(i => shown[i]));
	}

	[Fact]
	public void LeviathanFightHurtsBothSidesAndTheWinGivesTheWaterMagic()
	{
		TravelTo("Leviathan", 4, "Dyurak");
		Assert.Equal("Leviathan", Engine.LoadedLevel);
		// The Leviathan scene starts with neither the Dyurak exit nor the Main Camera object.
		Assert.Null(Find("Dyurak"));
		Assert.Null(Find("Main Camera"));
		Do("tap BossEvent SetupGauge", "wait 1.5");
		Slider gauge = Find("BossHealthGauge").GetComponent<Slider>();
		// The gauge starts at 500 after SetupGauge and then follows boss.hp after the player's
		// first hit.
		Assert.Equal(500, gauge.value);
		Do("tap BossEvent CameraBack", "move Player 3.5 0", "tap Player Attack");
		Leviathan boss = Find("Boss_Leviathan").GetComponent<Leviathan>();
		Assert.True(boss.hp < 500);
		Assert.Equal(boss.hp, gauge.value);
		int health = Ps.Health;
		Do("tap BossEvent MakeMagic 1", "touch LeviathanWaterMagicBack(Clone) Player");
		Assert.True(Ps.Health < health);
		// With Player_Base_ATK at 1000 the next attack ends the fight. EventFlow becomes 5,
		// magic_have[0] is set and Crystal is cleared.
		Ps.Player_Base_ATK = 1000;
		Do("wait 0.5", "tap Player Attack", "wait 3");
		Assert.Null(Find("Boss_Leviathan"));
		Assert.Equal(5, Ps.EventFlow);
		Assert.True(Ps.magic_have[0]);
		Assert.False(Ps.Crystal);
		Do("tap Player WinEventFinshed");
		Assert.NotNull(Find("WaterMagicBack(Clone)"));
		Assert.Equal(Msg("GetLeviathan"), TextOf("Text_ShowMsg"));
		// Ten seconds after WinEventFinshed the BossEvent is gone, the Dyurak exit is back and the
		// achievement is reported.
		Do("wait 10");
		Assert.Null(Find("BossEvent"));
		Assert.NotNull(Find("Dyurak"));
		Assert.True(Reported("CgkI-uaAiuYEEAIQFg"));
	}

	[Fact]
	public void AmaimonTakesHitsOnItsHandsAndItsWinGivesTheAmaimonMagic()
	{
		TravelTo("Amaimon", 9, "Salisbury");
		Ps.HealthMax = Ps.Health = 200;
		Ps.magic_have[0] = true;
		Do("tap BossEvent SetupGauge", "wait 2", "tap BossEvent CameraBack");
		Assert.Null(Find("Boss_Camera"));
		Assert.Equal(700, Find("BossHealthGauge").GetComponent<Slider>().value);
		Do("move Player 1.6 0", "tap Player Attack");
		Assert.True(Find("Boss_Amaimon").GetComponent<Amaimon>().hp < 700);
		Do("tap BossEvent BossMagic", "touch Amaimon_BossMagic_Left_0 Body");
		// Health must drop by at least 36 minus the player's DEF.
		Assert.True(Ps.Health <= 200 - (36 - Find("Player").GetComponent<PlayerManager>().DEF()));
		Ps.Player_Base_ATK = 5000;
		Do("wait 0.5", "tap Player Attack", "wait 6");
		Assert.Equal(10, Ps.EventFlow);
		// The win selects spell 1. Choosing Leviathan afterwards changes Magic_Select to 0, yet
		// Magic_AmaimonObject still appears.
		Assert.Equal(1, Ps.Magic_Select);
		// The Leviathan magic chosen in the menu while the win plays: the new spell is still the one shown.
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenMagic", "tap Magic_Slot_Leviathan Select", "tap Panel_Menu MagicSelect", "tap Canvas CloseMenu");
		Assert.Equal(0, Ps.Magic_Select);
		Do("tap Player WinEventFinshed");
		Assert.NotNull(Find("Magic_AmaimonObject(Clone)"));
		Do("wait 10");
		Assert.NotNull(Find("Beuleutanyu"));
		Assert.True(Reported("CgkI-uaAiuYEEAIQIA"));
	}

	[Fact]
	public void BeljebubeuPartsShareItsHpAndItsWinGivesTheJebulCutter()
	{
		TravelTo("Beljebubeu", 14, "Beuloselliang");
		Ps.HealthMax = Ps.Health = 500;
		Ps.magic_have[0] = true;
		Do("tap BossEvent SetupGauge", "wait 1.5", "tap BossEvent CameraBack", "tap Canvas UseMagicBut", "wait 0.1", "touch WaterMagic(Clone) Beljebubeu_Body_0", "wait 0.1");
		Beljebubeu boss = Find("Boss_Beljebubeu").GetComponent<Beljebubeu>();
		// A water spell on Beljebubeu_Body_0 lowers the boss's own hp by MagicDMG - def from 900,
		// so the part shares the boss's hp.
		Assert.Equal(900 - (Ps.MagicDMG - boss.def), boss.hp);
		Assert.True(Find("BossEvent").GetComponent<Animator>().GetBool("WaterMagic"));
		Do("tap BossEvent BossMagic", "touch BossJebulCutter_Img1 Body");
		Assert.True(Ps.Health < 500);
		Ps.Player_Base_ATK = 9000;
		Do("wait 0.5", "move Player 2.5 0", "tap Player Attack", "wait 5");
		Assert.Equal(15, Ps.EventFlow);
		Assert.True(Ps.magic_have[2]);
		Do("tap Player WinEventFinshed");
		// The granted JebulCutter clone is placed under MonsterManager.
		Assert.Equal("MonsterManager", Find("JebulCutter(Clone)").transform.parent.name);
		Do("wait 10");
		Assert.NotNull(Find("Cornwall"));
		Assert.True(Reported("CgkI-uaAiuYEEAIQJA"));
	}

	[Fact]
	public void TheBlueKeyOpensADungeonThatPlacesItsGatesAndMonstersAndItsExitLeadsBack()
	{
		NewGame();
		Do("touch DungeonLock_Green Body", "tap Player ButPress_Use");
		Assert.Equal(Msg("DonthaveBlueKey"), TextOf("Text_ShowMsg"));
		ItemManager.instance.SetItem("Event", "BlueKey");
		Do("tap Player ButPress_Use", "untouch DungeonLock_Green Body");
		Assert.Null(Find("DungeonLock_Green"));
		Assert.DoesNotContain(Ps.itemStorage, i => i.Name == "BlueKey");
		Do("touch DungeonGate Body", "tap Player ButPress_Use", "tap Canvas EventWindow_Yes", "wait 2");
		Assert.StartsWith("Dungeon", Engine.LoadedLevel);
		Assert.Equal("Dungeon", Ps.Stage);
		// The dungeon sets Stage to Dungeon, puts the player on StartPoint and moves DungeonGate
		// onto GatePoint_2.
		Assert.Equal(Find("StartPoint").transform.position, Find("Player").transform.position);
		Assert.NotNull(Find("Goblin(Clone)"));
		Assert.Equal(Find("GatePoint_2").transform.position, Find("DungeonGate").transform.position);
		Do("touch Bellpunteu Body", "tap Player ButPress_Use", "tap Canvas EventWindow_Yes", "wait 2");
		Assert.Equal("Bellpunteu", Engine.LoadedLevel);
		// Coming back, the player stands on GreenGate in Bellpunteu.
		Assert.Equal(Find("GreenGate").transform.position, Find("Player").transform.position);
		// With two keys the lock takes one.
		ItemManager.instance.SetItem("Event", "BlueKey");
		ItemManager.instance.SetItem("Event", "BlueKey");
		Do("touch DungeonLock_Green Body", "tap Player ButPress_Use", "untouch DungeonLock_Green Body");
		Assert.Null(Find("DungeonLock_Green"));
		// Of the two keys, one BlueKey remains.
		Assert.Equal(1, Ps.itemStorage.Single(i => i.Name == "BlueKey").Count);
	}

	[Fact]
	public void ADungeonGoblinStopsBeforeThePlayerAndItsAttackEventHurts()
	{
		NewGame();
		Do("tap SaveManager Save Dungeon", "wait 2");
		GameObject goblin = Find("Goblin(Clone)");
		Assert.NotNull(goblin.GetComponent<Goblin>());
		Vector3 at = goblin.transform.position;
		// The goblin is held at its spawn point and the player is placed 0.6 to its left at y 0,
		// within the distance where it stops and sets its Attack flag.
		Do("touch PlayerCullingArea Goblin(Clone)", "move Goblin(Clone) " + at.x + " " + at.y, "move Player " + (at.x - 0.6f) + " 0", "wait 0.1");
		Assert.True(goblin.GetComponent<Animator>().GetBool("Attack"));
		Do("tap Goblin(Clone) Attack");
		// One Attack event must leave Health at 17, which is 24 - (8 - 1).
		Assert.Equal(24 - (8 - 1), Ps.Health);
	}

	[Fact]
	public void TheRedKeyOpensABossDungeonWhoseWinShowsTheExitAndBoxWithoutTheStoryReward()
	{
		NewGame();
		ItemManager.instance.SetItem("Event", "RedKey");
		ItemManager.instance.SetItem("Event", "RedKey");
		Do("touch DungeonLock_Red Body", "tap Player ButPress_Use", "untouch DungeonLock_Red Body");
		// Of the two keys, one RedKey remains.
		Assert.Equal(1, Ps.itemStorage.Single(i => i.Name == "RedKey").Count);
		Do("touch DungeonBossGate Body", "tap Player ButPress_Use", "tap Canvas EventWindow_Yes", "wait 2");
		Assert.StartsWith("Dungeon_", Engine.LoadedLevel);
		// The boss dungeon has no Bellpunteu exit and no RewardBox until the boss is beaten.
		Assert.Null(Find("Bellpunteu"));
		Assert.Null(Find("RewardBox"));
		// EventFlow is forced to 15 and recorded as flow. The win must leave it unchanged and
		// grant neither magic_have[0] nor magic_have[1].
		Ps.EventFlow = 15;
		int flow = Ps.EventFlow;
		Ps.Player_Base_ATK = 9000;
		Do("tap BossEvent SetupGauge", "wait 2", "tap BossEvent CameraBack", "move Player 3.5 0", "tap Player Attack", "wait 6");
		Assert.Equal(flow, Ps.EventFlow);
		Assert.False(Ps.magic_have[0] || Ps.magic_have[1]);
		// Past the story's end the dungeon win still shows no spell: it grants none.
		Do("tap Player WinEventFinshed");
		Assert.Null(Find("JebulCutter(Clone)"));
		Do("wait 10");
		Assert.Null(Find("BossEvent"));
		// After the win sequence the RewardBox appears, and the Bellpunteu exit leads back to that
		// scene.
		Assert.NotNull(Find("RewardBox"));
		Do("touch Bellpunteu Body", "tap Player ButPress_Use", "tap Canvas EventWindow_Yes", "wait 2");
		Assert.Equal("Bellpunteu", Engine.LoadedLevel);
	}
}
