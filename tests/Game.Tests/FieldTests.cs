// The fields and their monsters: moving, attacking, blocking, taking damage, dying and
// reviving, killing monsters, drops, chests and levelling up.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives field play through the host's text commands. Each test starts a new game, reaches a field
/// by saving into it and loading it, then moves, touches or taps named objects. It then checks
/// health, monster hp, animator flags, gauges, drops and scores. Every helper reads the shared
/// PlayerStats instance and finds objects by name, so the expected numbers depend on where each
/// scene places its objects and on the random seed fixed at boot. Tests that change fields call Go,
/// which waits for the load to finish before the next command looks anything up.
/// </summary>
public class FieldTests : GameTest
{
	/// <summary>
	/// The getter reads PlayerStats.instance on every access, so a value replaced by a scene load
	/// is still seen.
	/// </summary>
	static PlayerStats Ps { get { return PlayerStats.instance; } }
	/// <summary>
	/// GameObject.Find skips inactive objects and returns null, so this throws for a monster that
	/// is hidden or already removed.
	/// </summary>
	static int Hp(string monster) { return Find(monster).GetComponent<MonsterStats>().hp; }

	/// A new game, then to a field the way its gate goes: SaveManager.Save(name) saves and loads it.
	void Enter(string field)
	{
		NewGame();
		// NewGame must come first, since it boots the host that Go's commands are sent to.
		Go(field);
	}

	/// <summary>
	/// The two-second wait lets the new scene finish loading, so later Find calls see its objects.
	/// </summary>
	static void Go(string field) { Do("tap SaveManager Save " + field, "wait 2"); }

	/// <summary>
	/// The tapped name is the storage slot number. UseItem equips whatever is selected, and closing
	/// the menu lets later taps and fingers reach the field again.
	/// </summary>
	static void Equip(int slot) { Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenInventory", "tap " + slot + " Selected", "tap Panel_Menu UseItem", "tap Canvas CloseMenu"); }

	[Fact]
	public void TheStickMovesThePlayerWhoJumpsCrouchesAndClimbs()
	{
		Enter("Dyurak");
		GameObject player = Find("Player");
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		Animator anim = player.GetComponent<Animator>();
		// The player starts exactly at the Bellpunteu object, the field it came from.
		Assert.Equal(Find("Bellpunteu").transform.position, player.transform.position);
		Assert.True(PlayerManager.instance.grounded);
		// The finger goes down at 200,300 and slides right to 400,300, which moves the player at
		// 1.5 with no vertical speed. Sliding to 0,300 reverses this to -1.5 and flips the
		// sprite's x scale negative.
		Do("finger 200 300", "finger 400 300", "wait 0.1");
		Assert.Equal(new Vector2(1.5f, 0), body.velocity);
		Assert.True(anim.GetBool("Move"));
		Do("finger 0 300", "wait 0.1");
		Assert.Equal(-1.5f, body.velocity.x);
		Assert.True(player.transform.localScale.x < 0);
		// Dragging the stick down to y 100 crouches, and a jump pressed while crouched is not
		// taken.
		Do("finger 200 100", "wait 0.1", "tap Player ButPress_Jump");
		Assert.True(anim.GetBool("Sit"));
		Assert.False(anim.GetBool("Jump"));
		// Pushed right while crouched, the player moves at 0.5 instead of 1.5.
		Do("finger 400 100", "wait 0.1");
		Assert.Equal(0.5f, body.velocity.x);
		// Lifting the finger ends the crouch, so this jump press sets Jump and gives upward speed.
		Do("lift", "wait 0.1", "tap Player ButPress_Jump");
		Assert.True(anim.GetBool("Jump"));
		Assert.True(body.velocity.y > 0);
		// With Body on the ladder, pushing the stick straight up climbs at 0.5 with gravity turned
		// off.
		Do("touch Body Ladder", "finger 200 300", "finger 200 500", "wait 0.1");
		Assert.Equal(new Vector2(0, 0.5f), body.velocity);
		Assert.Equal(0, body.gravityScale);
		// Leaving the ladder restores a gravity scale of 1. Moving the player 20 up takes it off
		// the ground.
		Do("lift", "untouch Body Ladder", "move Player 0 20", "wait 0.1");
		Assert.Equal(1, body.gravityScale);
		Assert.False(PlayerManager.instance.grounded);
	}

	[Fact]
	public void TheAttackEventHitsTheFirstMonsterInReachForAtkLessDefOncePerCooldown()
	{
		Enter("Dyurak");
		Equip(0);
		// Snail and Frog are both placed in front of the player, the Snail nearer. Use starts the
		// swing and the Attack event applies the hit, so only the Snail drops from 12 to 9 and the
		// Frog keeps 10.
		Do("move Snail 0.5 -0.5", "move Frog 0.8 -0.5", "tap Player ButPress_Use", "wait 0.1", "tap Player Attack");
		Assert.Equal(12 - 3, Hp("Snail"));
		Assert.Equal(10, Hp("Frog"));
		// A second Attack event at once leaves the Snail at 9, because the cooldown from the first
		// hit is still running.
		Do("tap Player Attack");
		Assert.Equal(9, Hp("Snail"));
		// After 0.7 seconds a third hit lands (9 to 6). Releasing Use then clears the Attack flag.
		Do("wait 0.7", "tap Player Attack", "tap Player ButDisableds_Use");
		Assert.Equal(6, Hp("Snail"));
		Assert.False(Find("Player").GetComponent<Animator>().GetBool("Attack"));
	}

	[Fact]
	public void AMonsterTakingHitsByMessageLosesAtLeastOne()
	{
		Enter("Dyurak");
		// No weapon is equipped here. Two Attack events with no wait between them take the
		// AcidRoot from 15 to 13, and the hit plays the StarFish hit clip.
		Do("move AcidRoot 0.5 -0.5", "tap Player ButPress_Use", "wait 0.1", "tap Player Attack", "tap Player Attack");
		Assert.Equal(15 - 2, Hp("AcidRoot"));
		Assert.Equal(MonsterManager.instance.audio_StarFish_Hit, MonsterManager.instance.audio.clip);
	}

	[Fact]
	public void HoldingTheShieldMovesDamageToItsGauge()
	{
		Enter("Dyurak");
		// A Wood shield is added to storage and then equipped from slot 1.
		ItemManager.instance.SetItem("Shield", "Wood");
		Equip(1);
		// With the shield raised, the Turtle's contact leaves Health at 24, while the shield value
		// and its slider both read 24.
		Do("tap Player ButPress_Shield", "touch PlayerCullingArea Turtle", "touch Player Turtle", "wait 0.1");
		Assert.Equal(24, Ps.Health);
		Assert.Equal(24, Ps.shield.CsValue);
		Assert.Equal(24, Find("ShieldGauge").GetComponent<Slider>().value);
		// Once the shield is lowered, the Turtle still touching lands after 0.4 seconds: 24 less
		// (6 - 2) leaves 20.
		Do("tap Player ButDisableds_Shield", "wait 0.4");
		Assert.Equal(24 - (6 - 2), Ps.Health);
		// With an empty shield gauge, pressing the shield button does not raise it.
		Ps.shield.CsValue = 0;
		Do("untouch Player Turtle", "tap Player ButPress_Shield");
		Assert.False(PlayerManager.instance.isShield);
		// A boar blocked while it recovers from a hit ends its cooldown and knockback all the same.
		Go("Salisbury");
		WildBoar boar = Find("WildBoar").GetComponent<WildBoar>();
		Ps.shield.CsValue = 24;
		// In Salisbury the boar takes a hit first, so it is recovering when it runs into the
		// raised shield. Both its flags are set and they clear after 3.1 seconds.
		Do("touch PlayerCullingArea WildBoar", "tap WildBoar GetDamage 1", "tap Player ButPress_Shield", "touch Player WildBoar", "untouch Player WildBoar");
		Assert.True(boar.isAttackCooltime && boar.isKnokbackTiem);
		Do("wait 3.1");
		Assert.False(boar.isAttackCooltime || boar.isKnokbackTiem);
	}

	[Fact]
	public void ContactHurtsAfterDefWithAShortInvulnerabilityAndDeclinedReviveGoesHome()
	{
		Enter("Dyurak");
		Ps.Gold = 10;
		Ps.Exp = 5;
		// Contact with the Frog takes 24 to 20 and turns the sprite red.
		Do("touch PlayerCullingArea Frog", "touch Player Frog", "wait 0.1");
		Assert.Equal(24 - 4, Ps.Health);
		Assert.Equal(Color.red, Find("Player").GetComponent<SpriteRenderer>().color);
		// Still 20 after 0.2 seconds: the player cannot be hurt again yet.
		Do("wait 0.2");
		Assert.Equal(20, Ps.Health);
		// After 0.5 seconds in all, the Frog still touching lands again: 20 to 16.
		Do("wait 0.3", "untouch Player Frog");
		Assert.Equal(16, Ps.Health);
		// A Thorn touch takes 11, from 16 to 5.
		Do("wait 0.4", "touch Body Thorn", "untouch Body Thorn");
		Assert.Equal(16 - 11, Ps.Health);
		// The second Thorn touch kills. Exp drops to 0 and Gold halves from 10 to 5.
		Do("wait 0.5", "touch Body Thorn");
		Assert.True(Ps.Health <= 0);
		Assert.True(PlayerManager.instance.isPlayerDead);
		Assert.Equal(0, Ps.Exp);
		Assert.Equal(5, Ps.Gold);
		// The revive prompt shows after 5 seconds. Yes with no diamonds shows NoDiamond, and after
		// 3 more seconds Bellpunteu is loaded with the loss kept.
		Do("wait 5");
		Assert.Equal(Localization.instance.Get("Ask_Revive"), TextOf("Text_ShowMsg"));
		Do("tap Canvas EventWindow_Yes");
		Assert.Equal(Localization.instance.Get("NoDiamond"), TextOf("Text_ShowMsg"));
		Do("wait 3");
		Assert.Equal("Bellpunteu", Engine.LoadedLevel);
		Assert.Equal(5, Ps.Gold);
		Assert.Equal(0, Ps.Exp);
	}

	[Fact]
	public void FiveDiamondsReviveWithTheLossBack()
	{
		Enter("Dyurak");
		Ps.Gold = 10;
		Ps.Exp = 5;
		Ps.Diamond = 5;
		Ps.Health = 1;
		// Health 1 means one Thorn touch kills. With 5 diamonds, Yes revives: the window closes,
		// the diamonds go to 0, the 10 gold and 5 exp come back, and Health is full at 24.
		Do("touch Body Thorn", "wait 5", "tap Canvas EventWindow_Yes", "wait 0.1");
		Assert.False(Find("Message_Event_Window"));
		Assert.Equal(0, Ps.Diamond);
		Assert.Equal(10, Ps.Gold);
		Assert.Equal(5, Ps.Exp);
		Assert.Equal(24, Ps.Health);
		// A touch right after the revive does no harm. Five seconds later the Thorn takes 11
		// again.
		Do("untouch Body Thorn", "touch Body Thorn");
		Assert.Equal(24, Ps.Health);
		Do("wait 5", "untouch Body Thorn", "touch Body Thorn");
		Assert.Equal(24 - 11, Ps.Health);
	}

	[Fact]
	public void MissilesAndAcidIgnoreDefArrowsDoNotAndTheShieldTakesAQuarterOfAMissile()
	{
		Enter("Dyurak");
		// Waking the Cannon through the culling area, its missile within 4 seconds takes 7 (24 to
		// 17).
		Do("touch PlayerCullingArea Cannon", "wait 4", "touch Body Missile(Clone)");
		Assert.Equal(24 - 7, Ps.Health);
		// The Snail's acid takes 11 (17 to 6).
		Do("wait 0.5", "tap Snail Attack", "touch Body AcidMissile(Clone)");
		Assert.Equal(17 - 11, Ps.Health);
		ItemManager.instance.SetItem("Shield", "Wood");
		Equip(1);
		// With the shield up, the missile's damage goes to the shield. Health stays 6, and the
		// shield drops to 25 - 7 / 4, which is 24 with integer division.
		Do("tap Player ButPress_Shield", "wait 4", "untouch Body Missile(Clone)", "touch Body Missile(Clone)");
		Assert.Equal(6, Ps.Health);
		Assert.Equal(25 - 7 / 4, Ps.shield.CsValue);
		Go("Beuloselliang");
		Ps.Health = 24;
		Do("tap Goblin_Bow Attack", "touch Body Arrow(Clone)");
		// The goblin's arrow takes 15 + 3 - 2 = 16, from 24 to 8.
		Assert.Equal(24 - (15 + 3 - 2), Ps.Health);
	}

	[Fact]
	public void AWokenWalkerPatrolsTurnsAtWallsAndLedgesFacesAHitFromBehindAndStopsToAttack()
	{
		Enter("Beuloselliang");
		GameObject goblin = Find("Goblin_Knife");
		MonsterBehavior mb = goblin.GetComponent<MonsterBehavior>();
		// With the player 30 away, the goblin stays hidden and unmoved at x 6.
		Do("move Player 30 0", "wait 1");
		Assert.False(goblin.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(6, goblin.transform.position.x);
		// Once the culling area touches it, the goblin shows and walks about half a unit in 1.5
		// seconds.
		Do("touch PlayerCullingArea Goblin_Knife", "wait 1.5");
		Assert.True(goblin.GetComponent<SpriteRenderer>().enabled);
		Assert.InRange(goblin.transform.position.x, 5.4f, 5.6f);
		// Placed at these two spots, the goblin faces left and then right.
		Do("move Goblin_Knife -9.8 -0.5", "wait 0.1");
		Assert.False(mb.facingRight);
		Do("move Goblin_Knife -0.8 -0.5", "wait 0.1");
		Assert.True(mb.facingRight);
		// A hit taken with the player at 13.2 leaves it facing left.
		Do("move Goblin_Knife 12 -0.5", "move Player 13.2 0", "wait 0.1", "tap Goblin_Knife GetDamage 1");
		Assert.False(mb.facingRight);
		// With the player at 12.6 it stops and starts its attack. The Attack event takes 24 less
		// (20 - 1), leaving 5.
		Do("move Player 12.6 0", "wait 0.1");
		Assert.False(mb.isMove);
		Assert.True(goblin.GetComponent<Animator>().GetBool("Attack"));
		Do("tap Goblin_Knife Attack");
		Assert.Equal(24 - (20 - 1), Ps.Health);
		// Moving both far apart lets the goblin walk again, and its Rigidbody2D is still there.
		Do("move Player 30 0", "move Goblin_Knife 100 -0.5", "wait 0.1");
		Assert.True(mb.isMove);
		Assert.NotNull(goblin.GetComponent<Rigidbody2D>());
		Do("untouch PlayerCullingArea Goblin_Knife");
		Assert.False(goblin.GetComponent<SpriteRenderer>().enabled);
		// The flower turns away from the ledge its check line reaches into, even when it is well inside.
		Transform flower = Find("Flower").transform;
		// Dropped at 22,1.8, the flower ends between 1.2 and 1.4 high after a second.
		Do("touch PlayerCullingArea Flower", "move Flower 22 1.8", "wait 1");
		Assert.InRange(flower.position.y, 1.2f, 1.4f);
	}

	[Fact]
	public void AMovingPlatformCarriesThePlayerWhoStandsOnIt()
	{
		Enter("Dyurak");
		Transform player = Find("Player").transform, lift = Find("MovePlatform").transform;
		// Standing on the platform makes it the player's parent, so the player moves by exactly
		// the platform's offset. Leaving puts the player back under PlayerSet(Clone).
		Do("move Player 51 0", "touch Player MovePlatform");
		Assert.Equal(lift, player.parent);
		Vector3 liftWas = lift.position, playerWas = player.position;
		Do("wait 1");
		Assert.NotEqual(liftWas.y, lift.position.y);
		Assert.Equal(lift.position - liftWas, player.position - playerWas);
		Do("untouch Player MovePlatform");
		Assert.Equal(Find("PlayerSet(Clone)").transform, player.parent);
	}

	[Fact]
	public void TheCullingAreaWakesTheMaceWhichThenHurtsThePlayerItTouches()
	{
		Enter("Dyurak");
		MaceCenter center = Find("MaceCenter").GetComponent<MaceCenter>();
		// Before the culling area wakes it, the mace does no harm. Once it is awake, a touch takes
		// 12 - 1.
		Do("touch Player Mace", "untouch Player Mace");
		Assert.Equal(24, Ps.Health);
		Do("touch PlayerCullingArea Mace");
		Assert.True(center.onMonster && center.GetComponent<SpriteRenderer>().enabled);
		Do("touch Player Mace");
		Assert.Equal(24 - (12 - 1), Ps.Health);
	}

	[Fact]
	public void AMapPartShowsOnlyWhileTheCullingAreaTouchesIt()
	{
		Enter("Dyurak");
		// GameObject.Find only sees active objects, so null here means HighMap is hidden.
		Assert.Null(Find("HighMap"));
		Do("touch PlayerCullingArea MapCulling");
		Assert.NotNull(Find("HighMap"));
		Do("untouch PlayerCullingArea MapCulling");
		Assert.Null(Find("HighMap"));
	}

	[Fact]
	public void CoinsAndDroppedItemsArePickedUpWithTheirMessage()
	{
		Enter("Dyurak");
		// A drop odd of 400 makes the Frog's death leave an item, which is found by its tag at the
		// Frog's spot. The test relies on one being there.
		Ps.ItemDropOdd = 400;
		Vector3 at = Find("Frog").transform.position;
		Do("tap Frog GetDamage 999");
		GameObject item = null;
		foreach (string tag in new[] { "Supplies", "Weapon", "Armor", "Shield", "Event" })
			foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag)) if (g.transform.position == at) item = g;
		string name = item.name;
		Do("touch Body " + name, "wait 0.1");
		Assert.Contains(Ps.itemStorage, i => i.Name == name && i != null);
		Assert.Null(Find(name));
		// The dropped coin is worth 3 gold and shows "3 Gold". Once picked up it is switched off.
		GameObject coin = CoinManager.instance.useCoin;
		Do("touch Body " + coin.name);
		Assert.Equal(3, Ps.Gold);
		Assert.Equal("3 Gold", TextOf("MainMsg"));
		Assert.False(coin.GetComponent<Coin>().coinOn);
		// The Crystal sets its flag rather than going into storage.
		Do("touch Body Crystal");
		Assert.True(Ps.Crystal);
		Assert.DoesNotContain(Ps.itemStorage, i => i.Name == "Crystal");
	}

	[Fact]
	public void AChestGivesItsItemAndCountsTowardItsArtifact()
	{
		Enter("Dyurak");
		// The count starts at 49. The KeyBox takes it to 50, which grants artifact 3 and sets the
		// drop odd to 4.
		Ps.scoreForArtifact[3] = 49;
		Do("touch Body KeyBox");
		Assert.True(Ps.artifact[3]);
		Assert.Equal(4, Ps.ItemDropOdd);
		Assert.Equal(Localization.instance.Get("Artifact_3"), TextOf("Text_ShowMsg"));
		Assert.False(Find("KeyBox").GetComponent<BoxCollider2D>().enabled);
		Do("touch Body YellowKey");
		Assert.Equal(Localization.instance.Get("YellowKey") + Localization.instance.Get("LastSentence"), TextOf("Text_ShowMsg"));
		// A chest whose three rolls all failed holds nothing: it opens empty and still counts.
		Find("Chest").GetComponent<Chest>().makeItem = null;
		Do("touch Body Chest");
		Assert.Equal(51, Ps.scoreForArtifact[3]);
		Assert.False(Find("Chest").GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void ExpPastTheThresholdRaisesLevelHealthAtkAndDef()
	{
		Enter("Beuloselliang");
		// With 12 exp, killing the Ent passes the threshold. The result is level 2, Exp 0, MaxExp
		// 24, Health and HealthMax 30, attack and defence 2, and a 257-wide health bar. The level
		// survives the move to Salisbury.
		Ps.Exp = 12;
		Assert.Equal(1, Ps.Level);
		Do("tap Ent GetDamage 999", "wait 0.1");
		Assert.Equal(2, Ps.Level);
		Assert.Equal(0, Ps.Exp);
		Assert.Equal(24, Ps.MaxExp);
		Assert.Equal(30, Ps.HealthMax);
		Assert.Equal(30, Ps.Health);
		Assert.Equal(2, Ps.Player_Base_ATK);
		Assert.Equal(2, Ps.Player_Base_DEF);
		Assert.True(Find("Player_LevelUpParticle").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal("Lv.2", TextOf("Text_Level"));
		Assert.Equal(257, Find("HealthGauge").GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(30, Find("HealthGauge").GetComponent<Slider>().value);
		Assert.Equal(24, Find("ExpGauge").GetComponent<Slider>().maxValue);
		Go("Salisbury");
		Assert.Equal(2, Ps.Level);
	}

	[Theory]
	[InlineData("Dyurak", "Snail Frog Turtle StarFish AcidRoot Cannon")]
	[InlineData("Salisbury", "GiantWorm WildBoar")]
	[InlineData("Beuloselliang", "Goblin_Knife Goblin_Bow Ent Bee Flower Vine")]
	public void EachMonsterDiesOnceForItsExpCoinDropQuestAndKill(string field, string kinds)
	{
		Enter(field);
		// A high MaxExp keeps a level-up from resetting Exp, and the 400 odd makes every counted
		// kill drop.
		Ps.MaxExp = 1000;
		Ps.ItemDropOdd = 400;
		foreach (string kind in kinds.Split(' '))
		{
			MonsterStats m = Find(kind).GetComponent<MonsterStats>();
			int kills = Ps.scoreForArtifact[7], quest = Ps.quest_Count, items = Drops();
			Ps.quest_MonsterName = kind;
			Ps.Exp = 0;
			// Only the Snail is killed with sages on, which doubles its exp.
			Ps.sages = kind == "Snail";
			Vector3 at = m.transform.position;
			Do("tap " + kind + " GetDamage 999");
			// These kinds give up their coin and die sound only once the Sound_Dead event is
			// tapped.
			if (m is MonsterBehavior || m is GiantWorm || m is WildBoar) Do("tap " + kind + " Sound_Dead");
			Assert.Equal(m.coin, CoinManager.instance.useCoin.GetComponent<Coin>().coinValue);
			Assert.EndsWith("_Die", MonsterManager.instance.audio.clip.name);
			// A second hit in the same frame grants nothing more.
			Do("tap " + kind + " GetDamage 999");
			Assert.Equal(m.exp * (Ps.sages ? 2 : 1), Ps.Exp);
			Assert.Equal(quest + 1, Ps.quest_Count);
			if (!(m is Bee)) Assert.Equal(at, MonsterManager.instance.dieParticle.transform.position);
			// AcidRoot, Cannon and Vine drop nothing. Those three and StarFish add nothing to the
			// kill count in scoreForArtifact[7].
			Assert.Equal(m is AcidRoot || m is Cannon || m is Vine ? items : items + 1, Drops());
			Assert.Equal(kills + (m is StarFish || m is AcidRoot || m is Cannon || m is Vine ? 0 : 1), Ps.scoreForArtifact[7]);
			Assert.All(m.GetComponentsInChildren<Collider2D>(true), c => Assert.False(c.enabled));
			// Ten seconds after death the monster is gone from the scene.
			Do("wait 10");
			Assert.Null(Find(kind));
		}
	}

	/// <summary>
	/// Counts active objects under the five item tags; objects with any other tag are not counted.
	/// </summary>
	static int Drops()
	{
		int n = 0;
		foreach (string tag in new[] { "Supplies", "Weapon", "Armor", "Shield", "Event" }) n += GameObject.FindGameObjectsWithTag(tag).Length;
		return n;
	}
}
