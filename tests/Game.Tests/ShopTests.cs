// The village services: shops, bank, inn, cathedral, augur, diamonds, the start pack,
// quests and NPC talks, entered through the doors and NPCs of Bellpunteu.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the town services by walking the player into a door or NPC, pressing Use, and tapping
/// panel buttons by name. It then reads gold, diamonds, health, storage counts and the shown text.
/// Expected lines come from Localization with '/' turned into a line break, and Said or Line skip
/// the typing so the full line is read. Gold, diamonds, health and gauges are set straight on the
/// shared PlayerStats instance to reach each branch, such as too little money, no diamonds, an
/// empty gauge or a finished quest.
/// </summary>
public class ShopTests : GameTest
{
	static PlayerStats ps { get { return PlayerStats.instance; } }
	/// <summary>
	/// The shown text breaks lines where the key's text has '/', so the expected line is changed
	/// the same way.
	/// </summary>
	static string L(string key) { return Localization.instance.Get(key).Replace("/", "\n"); }
	/// <summary>
	/// Returns 0 when no storage slot has the name, otherwise the count of the first slot that
	/// does.
	/// </summary>
	static int CountOf(string name) { ItemSlot s = ps.itemStorage.FirstOrDefault(i => i.Name == name); return s == null ? 0 : s.Count; }

	/// Walks into a door or NPC and presses Use.
	static void Use(string at) { Do("touch Player " + at, "tap Player ButPress_Use", "wait 0.1"); }

	/// The dialog's line, typed out to the end.
	static string Line() { Do("tap Canvas DiaLogTouch", "wait 0.2"); return TextOf("Text_Dialog"); }

	/// The shopkeeper's line, typed out to the end.
	static string Said() { Do("tap Panel_Shop SkipShopMsg", "wait 0.2"); return TextOf("Shop_DialogPanel_Text"); }

	/// Equips storage slot i through the menu's inventory.
	static void Equip(int i) { Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenInventory", "tap " + i + " Selected", "tap Panel_Menu UseItem", "tap Canvas CloseMenu"); }

	[Fact]
	public void ToolAndItemShopListPricesBuyAndSell()
	{
		NewGame();
		// With 200 gold, item 1 at 100 can be bought once, and item 2 is then out of reach.
		ps.Gold = 200;
		Use("ToolShop");
		Assert.Equal(L("Shop_Name_Tool"), TextOf("Shop_Labal_Text"));
		Do("tap Panel_Shop OnClick_Shop_Buy");
		Assert.Equal(25, Find("Shop_Content").transform.childCount);
		// Paying with nothing selected only gives the NoSelected line, and the gold is untouched.
		Do("tap Panel_Shop OnClick_Paid");
		Assert.Equal(L("ToolShop_NoSelected"), Said());
		Assert.Equal(200, ps.Gold);
		Do("tap 1 Selected");
		Assert.Equal("100", TextOf("Shop_Paid_Price"));
		Do("tap Panel_Shop OnClick_Paid");
		Assert.Equal(100, ps.Gold);
		Assert.Equal(1, CountOf("Short"));
		Assert.Equal(L("ToolShop_ItemPaid_Buy"), Said());
		Do("tap 2 Selected", "tap Panel_Shop OnClick_Paid");
		Assert.Equal(L("ToolShop_NotEnoughMoney"), Said());
		Assert.Equal(100, ps.Gold);
		// Selling the Short returns 10 of its 100 price (100 to 110).
		Do("tap Panel_Shop OnClick_ToolShop_Sell", "tap 1 Selected", "tap Panel_Shop OnClick_Paid");
		Assert.Equal(110, ps.Gold);
		Assert.Equal(0, CountOf("Short"));
		// After the sale no slot stays selected.
		Do("tap Panel_Shop OnClick_Paid");
		Assert.Equal(L("ToolShop_NoSelected"), Said());
		Assert.Equal("110", TextOf("Text_Menu_Gold"));

		Do("tap Panel_Shop OnClick_ShopOut", "untouch Player ToolShop");
		Use("ItemShop");
		Do("tap Panel_Shop OnClick_Shop_Buy");
		Assert.Equal(10, Find("Shop_Content").transform.childCount);
		// Two buys with 110 gold get one RedPotion and leave 10. The second buy is refused for
		// lack of money.
		Do("tap 1 Selected", "tap Panel_Shop OnClick_Paid", "tap 1 Selected", "tap Panel_Shop OnClick_Paid");
		Assert.Equal(L("ItemShop_NotEnoughMoney"), Said());
		Assert.Equal(10, ps.Gold);
		Assert.Equal(1, CountOf("RedPotion"));
		// Going to Sell and back to Buy clears the selection, so paying sells nothing and the
		// potion stays.
		Do("tap Panel_Shop OnClick_ToolShop_Sell", "tap " + System.Array.FindIndex(ps.itemStorage, i => i.Name == "RedPotion") + " Selected", "tap Panel_Shop OnClick_Shop_Buy", "tap Panel_Shop OnClick_Paid");
		Assert.Equal(L("ItemShop_NoSelected"), Said());
		Assert.Equal(1, CountOf("RedPotion"));
	}

	[Fact]
	public void UpgradeTakesMithrilAndGoldAndBreaksAboveFiveCoatingAndRepairRefill()
	{
		NewGame();
		ps.Gold = 1000;
		Use("ToolShop");
		// Item 17 is bought, then slots 0 and 1 are equipped, after which weapon and shield are
		// both in use.
		Do("tap Panel_Shop OnClick_Shop_Buy", "tap 17 Selected", "tap Panel_Shop OnClick_Paid", "tap Panel_Shop OnClick_ShopOut");
		Equip(0);
		Equip(1);
		Assert.True(ps.weapon.IsUse && ps.shield.IsUse);
		// Both gauges are emptied so coating and repair have something to refill.
		ps.weapon.CsValue = 0;
		ps.shield.CsValue = 0;
		Do("tap Player ButPress_Use", "tap Panel_Shop OnClick_Equipment", "tap Panel_Shop OnClick_Coting");
		// The ask panel only shows after the 3-second wait.
		Assert.Null(Find("Shop_Event_Panel"));
		Do("wait 3", "tap Panel_Shop OnClick_Event_Yes");
		Assert.Equal(L("ToolShop_Yes"), Said());
		// Coating refills the weapon to 100 for 300 gold, and repair refills the shield to 25 for
		// 100 more.
		Assert.Equal(100, ps.weapon.CsValue);
		Assert.Equal(700, ps.Gold);
		Do("tap Panel_Shop OnClick_Repair", "tap Panel_Shop OnClick_Event_Yes");
		Assert.Equal(25, ps.shield.CsValue);
		Assert.Equal(600, ps.Gold);

		// With no Mithril, the upgrade gives the Upgrade_5 line and changes nothing.
		Do("tap Panel_Shop OnClick_Upgrade", "tap 0 Selected", "tap Panel_Shop OnClick_Paid");
		Assert.Equal(L("ToolShop_Upgrade_5"), Said());
		ItemManager.instance.SetItem("Event", "Mithril");
		ItemManager.instance.SetItem("Event", "Mithril");
		// With two Mithril, the price shown is 5 gold. Paying spends one Mithril and raises
		// Upgrade to 1, value to 3 and max gauge to 110.
		Do("tap Panel_Shop OnClick_Upgrade", "tap 0 Selected");
		Assert.Equal("5", TextOf("Shop_Paid_Price"));
		Do("tap Panel_Shop OnClick_Paid");
		Assert.Equal(L("ToolShop_Upgread_6"), Said());
		Assert.Equal(new[] { 1, 3, 110 }, new[] { ps.weapon.Upgrade, ps.weapon.ItemValue, ps.weapon.CsMaxValue });
		Assert.Equal(595, ps.Gold);
		Assert.Equal(1, CountOf("Mithril"));
		// At Upgrade 9 the next attempt breaks the weapon. It is no longer in use and the last
		// Mithril is spent.
		ps.weapon.Upgrade = 9;
		Do("tap 0 Selected", "tap Panel_Shop OnClick_Paid");
		Assert.Equal(L("ToolShop_Upgread_7"), Said());
		Assert.Equal(0, CountOf("Training"));
		Assert.False(ps.weapon.IsUse);
		Assert.Equal(0, CountOf("Mithril"));
	}

	[Fact]
	public void BankMovesGoldByShareAndBySliderBothWays()
	{
		NewGame();
		ps.Gold = 1000;
		Use("Bank");
		// Deposit at 25% of 1000 shows 250 and moves it into the bank.
		Do("tap Panel_Shop OnClick_Bank_Deposit", "tap Panel_Shop OnClick_Bank_25", "wait 0.1");
		Assert.Equal("250", TextOf("Bank_Money_Now"));
		Do("tap Panel_Shop OnClick_BankWork");
		Assert.Equal(new double[] { 750, 250 }, new[] { ps.Gold, ps.BankGold });
		Assert.Equal("250", TextOf("Bank_Stats"));
		// A slider value of 2000 is capped at the 750 gold held, so all of it goes to the bank.
		Do("set Bank_Stats_Scrollbar 2000", "tap Panel_Shop OnClick_BankWork");
		Assert.Equal(new double[] { 0, 1000 }, new[] { ps.Gold, ps.BankGold });
		Assert.Equal(L("Shop_NPC_Bank_Dialog5"), Said());
		// A withdrawal at 10% of the 1000 banked gives 100. The 100% button then takes the 900
		// left.
		Do("tap Panel_Shop OnClick_Bank_Withdrawal", "tap Panel_Shop OnClick_Bank_10", "tap Panel_Shop OnClick_BankWork");
		Assert.Equal(new double[] { 100, 900 }, new[] { ps.Gold, ps.BankGold });
		Do("tap Panel_Shop OnClick_Bank_100", "tap Panel_Shop OnClick_BankWork", "wait 0.1");
		Assert.Equal(new double[] { 1000, 0 }, new[] { ps.Gold, ps.BankGold });
		Assert.Equal(L("Shop_NPC_Bank_Dialog6"), Said());
		Assert.Equal("1000", TextOf("Text_Menu_Gold"));
	}

	[Fact]
	public void InnRestsForGoldCathedralForFreeAugurRestoresForDiamonds()
	{
		NewGame();
		// 5 gold pays for one rest, which restores Health to 24. The second rest, with 0 gold, is
		// refused and Health stays 1.
		ps.Gold = 5;
		ps.Health = 1;
		Use("Inn");
		Do("tap Panel_Shop OnClick_Inn_Rest", "wait 3", "tap Panel_Shop OnClick_Event_Yes");
		Assert.Equal(L("Shop_NPC_Inn_Dialog5"), Said());
		Assert.Equal(new[] { 0, 24 }, new[] { (int)ps.Gold, ps.Health });
		ps.Health = 1;
		Do("tap Panel_Shop OnClick_Inn_Rest", "wait 3", "tap Panel_Shop OnClick_Event_Yes");
		Assert.Equal(L("Shop_NPC_Inn_Dialog4"), Said());
		Assert.Equal(1, ps.Health);
		Do("tap Panel_Shop OnClick_ShopOut", "untouch Player Inn");
		Use("Cathedral");
		// The cathedral heals to full for free.
		Do("tap Panel_Shop CathedraRest");
		Assert.Equal(24, ps.Health);
		Do("tap Panel_Shop OnClick_ShopOut", "untouch Player Cathedral");

		// Without diamonds, Revert is refused and Exp stays 0. With 6, it returns the 7 lost exp
		// for 3. RevertGold then spends the other 3 to return the 40 lost gold.
		ps.LostExp = 7;
		ps.Player_Lost_Gold = 40;
		Use("Augur");
		Do("tap Panel_Shop Revert", "wait 3", "tap Panel_Shop OnClick_Event_Yes");
		Assert.Equal(L("Shop_NPC_Augur_Dialog4"), Said());
		Assert.Equal(0, ps.Exp);
		ps.Diamond = 6;
		Do("tap Panel_Shop Revert", "wait 3", "tap Panel_Shop OnClick_Event_Yes");
		Assert.Equal(L("Shop_NPC_Augur_Dialog5"), Said());
		Assert.Equal(new double[] { 7, 0, 3 }, new[] { ps.Exp, ps.LostExp, ps.Diamond });
		Do("tap Panel_Shop RevertGold", "wait 3", "tap Panel_Shop OnClick_Event_Yes");
		Assert.Equal(new double[] { 40, 0, 0 }, new[] { ps.Gold, ps.Player_Lost_Gold, ps.Diamond });
		Assert.Equal("40", TextOf("Text_Menu_Gold"));
	}

	[Fact]
	public void DiamondPacksGoToBillingUnpaidAndDiamondsBuyGoldMithrilAndSagesPotion()
	{
		NewGame();
		Do("tap Canvas But_Diamond", "wait 0.2");
		Assert.NotNull(Find("Menu_Shop"));
		// Diamond packs go to billing, which logs them unpaid, and no diamonds are added.
		Do("tap CashSlot_Diamond_10 Select");
		Assert.Equal(L("Tip_Diamond_10"), TextOf("Shop_Text_ToolTip"));
		Do("tap Panel_Menu CashBuyBut", "tap CashSlot_Diamond_3500 Select", "tap Panel_Menu CashBuyBut");
		Assert.Contains(Engine.Output, l => l.Contains(".diamond_10 ") && l.Contains("unpaid"));
		Assert.Contains(Engine.Output, l => l.Contains(".diamond_3500 "));
		Assert.Equal(0, ps.Diamond);
		// Gold_1000 with no diamonds gives NoDiamond and no gold.
		Do("tap CashSlot_Gold_1000 Select", "tap Panel_Menu CashBuyBut");
		Assert.Equal(L("NoDiamond"), TextOf("Shop_Text_ToolTip"));
		Assert.Equal(0, ps.Gold);

		// 50 diamonds cover Gold_1000, Mithril_10 and SagesPotion exactly and leave 0, so a second
		// SagesPotion is refused.
		ps.Diamond = 50;
		Do("tap Panel_Menu CashBuyBut");
		Assert.Equal(L("Tip_CashShop_Complete"), TextOf("Shop_Text_ToolTip"));
		Assert.Equal(1000, ps.Gold);
		Do("tap CashSlot_Mithril_10 Select", "tap Panel_Menu CashBuyBut", "tap CashSlot_SagesPotion Select", "tap Panel_Menu CashBuyBut");
		Assert.Equal(new[] { 10, 1, 0 }, new[] { CountOf("Mithril"), CountOf("SagesPotion"), ps.Diamond });
		Do("tap Panel_Menu CashBuyBut");
		Assert.Equal(L("NoDiamond"), TextOf("Shop_Text_ToolTip"));
		Assert.Equal(1, CountOf("SagesPotion"));
	}

	[Fact]
	public void StartPackIsOfferedForTwelveHoursAndBuyingGoesToBilling()
	{
		NewGame();
		Assert.NotNull(Find("EventButSet"));
		// The timer already reads under twelve hours by the time it is checked.
		Assert.StartsWith("11:59:", TextOf("EventTimer"));
		Assert.Null(Find("EventPackWindow"));
		Do("tap Canvas OnClick_EventPack");
		Assert.NotNull(Find("EventPackWindow"));
		// The pack window pauses the game with timeScale 0. Closing it restores 1 and keeps the
		// button set.
		Assert.Equal(0, Time.timeScale);
		Do("tap Canvas BuyEventItem");
		Assert.Contains(Engine.Output, l => l.Contains(".startpack ") && l.Contains("unpaid"));
		Do("tap Canvas OnClick_EventPackClose");
		Assert.Null(Find("EventPackWindow"));
		Assert.NotNull(Find("EventButSet"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, ps.Diamond);
	}

	[Fact]
	public void QuestBoardOffersQuestsAndTheGiverPaysOnceWhenDone()
	{
		NewGame();
		Use("QuestNPC");
		Assert.Equal(L("QuestNPC_1"), Line());
		Do("tap Canvas DiaLogTouch");
		Assert.Equal(L("QuestNPC_2"), Line());
		Do("tap Canvas DiaLogTouch", "untouch Player QuestNPC");
		// Talking to the giver before any quest pays nothing.
		Assert.Equal(0, ps.Gold);

		// A device whose dates are written with dots.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The board is opened with '.' as the date separator. The old culture is put back even if
		// Use throws.
		CultureInfo dotted = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		dotted.DateTimeFormat.DateSeparator = ".";
		CultureInfo.CurrentCulture = dotted;
		try { Use("QuestBoard"); } finally { CultureInfo.CurrentCulture = culture; }
		Assert.Null(Find("QuestAskWindow"));
		QuestSlot[] slots = Enumerable.Range(0, 8).Select(i => Find("QuestSlot_" + i).GetComponent<QuestSlot>()).ToArray();
		// Picks a slot whose column 5 is Gold. The checks that follow read column 1 as the name,
		// column 3 as the count to reach and column 6 as the reward.
		QuestSlot slot = slots.First(q => q.qm.questList[q.quest_Number, 5] == "Gold");
		string[] row = Enumerable.Range(0, 7).Select(c => slot.qm.questList[slot.quest_Number, c]).ToArray();
		Assert.Equal(L(row[1]), slot.quest_Name.GetComponent<Text>().text);
		Assert.Equal(L(row[5]) + " : " + row[6], slot.quest_ComValue.GetComponent<Text>().text);
		Do("tap " + slot.name + " Select");
		string info = TextOf("Select_Info");
		Do("tap Panel_Quest OnClick_SelectQuest", "untouch Player QuestBoard");
		// Selecting sets the quest with count 0 and max from column 3, then closes the board.
		Assert.Null(Find("Panel_Quest"));
		Assert.Equal(L("SelectNewQuest"), TextOf("Text_ShowMsg"));
		Assert.Equal(new object[] { slot.quest_Number, row[1], 0, int.Parse(row[3]) }, new object[] { ps.quest_Number, ps.quest_MonsterName, ps.quest_Count, ps.quest_MaxCount });
		Use("QuestBoard");
		Assert.Equal(info, TextOf("Select_Info"));
		// Picking another quest while one is active asks first. Hiding the ask keeps the old
		// quest.
		Do("tap " + slots.First(q => q != slot).name + " Select", "tap Panel_Quest OnClick_SelectQuest");
		Assert.NotNull(Find("QuestAskWindow"));
		Do("tap Panel_Quest HideAskWindow", "tap Canvas CloseMenu", "untouch Player QuestBoard");
		Assert.Equal(slot.quest_Number, ps.quest_Number);

		Use("QuestNPC");
		Assert.Equal(L("quest_Not"), Line());
		Do("tap Canvas DiaLogTouch", "untouch Player QuestNPC");
		// At full count the giver pays column 6 once and sets quest_Number to -1. The next talk is
		// the first greeting again, with gold unchanged.
		ps.quest_Count = ps.quest_MaxCount;
		Use("QuestNPC");
		Assert.Equal(L("quest_OK"), Line());
		Assert.Equal(L("GetCompensation"), TextOf("Text_ShowMsg"));
		Assert.Equal(double.Parse(row[6]), ps.Gold);
		Assert.Equal(-1, ps.quest_Number);
		Do("tap Canvas DiaLogTouch", "untouch Player QuestNPC");
		Use("QuestNPC");
		Assert.Equal(L("QuestNPC_1"), Line());
		Assert.Equal(double.Parse(row[6]), ps.Gold);
		Do("tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "untouch Player QuestNPC");
		Use("QuestBoard");
		// The finished quest's slot is marked done and shows its cross.
		Assert.True(slot.isDone && slot.cross.enabled);
		// Fresh draws from the Dyurak rows show each drawn row's own quest, AcidRoot past the Murloc rows too.
		string[] drawn = Enumerable.Range(0, 20).SelectMany(n => { Do("tap Panel_Quest SlotShuffle"); return slots.Select(q => q.quest_Name.key).ToArray(); }).ToArray();
		Assert.Contains("AcidRoot", drawn);
	}

	[Fact]
	public void NpcLinesTypeOneByOneAndTheStoryTriggersDoTheirPart()
	{
		NewGame();
		Do("touch Player Villager");
		Assert.Equal("Talk", TextOf("Text_Attack"));
		// After 0.25 seconds only part of the line is typed, and the menu button is hidden during
		// the talk.
		Do("tap Player ButPress_Use", "wait 0.25");
		string typed = TextOf("Text_Dialog");
		Assert.True(typed.Length > 0 && L("NPC_Villager_1").StartsWith(typed) && typed != L("NPC_Villager_1"));
		Assert.Null(Find("But_Menu"));
		Assert.Equal(L("NPC_Villager_1"), Line());
		Do("tap Canvas DiaLogTouch");
		Assert.Equal(L("NPC_Villager_2"), Line());
		// Three more taps end the talk and bring back the menu and control.
		Do("tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch");
		Assert.NotNull(Find("But_Menu"));
		Assert.True(ps.ctrlOn);
		Do("untouch Player Villager");

		Do("touch Player EventMessage_Jump");
		Assert.Equal(L("Event_Tip_1"), TextOf("Text_ShowMsg"));
		// Reaching the guard removes the jump tip.
		Do("touch Player Event_NPC_Guard");
		Assert.Null(Find("EventMessage_Jump"));
		Assert.Equal(L("NPC_Guard_1"), Line());
		Do("tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "untouch Player Event_NPC_Guard");
		// The save taken before meeting Vivian differs from the one after. Her talk gives 3
		// diamonds, sets EventFlow to 2 and removes the guard, and she is gone 10 seconds later.
		string saved = PlayerPrefs.GetString("Data");
		Do("touch Player Vivian");
		Assert.Equal(L("Vivian_1"), Line());
		Assert.Equal(new[] { 3, 2 }, new[] { ps.Diamond, ps.EventFlow });
		Assert.Null(Find("Event_NPC_Guard"));
		Do("tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "tap Canvas DiaLogTouch", "untouch Player Vivian");
		Assert.NotNull(Find("But_Menu"));
		Assert.NotEqual(saved, PlayerPrefs.GetString("Data"));
		Do("wait 10");
		Assert.Null(Find("Vivian"));
	}
}
