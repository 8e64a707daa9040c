// Cross-promotion: csCrossShock's list, click and reward check against the ad server
// stand-in (stubs/AdServer), started in-process on a free loopback port.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class CrossShockTests : GameTest, IDisposable
{
	readonly string adServer = Scenes.AdServer;
	readonly string list;
	readonly AdServer server;

	public CrossShockTests()
	{
		list = Path.Combine(data, "ads.txt");
		File.WriteAllText(list, "com.example.herorun;Hero Run;hero_run.png;Run, jump; collect the stars!\ncom.example.farm;Farm;farm.png;Grow crops.\n");
		server = AdServer.Start(0, list);
		Scenes.AdServer = server.Url;
	}

	public new void Dispose()
	{
		server.Dispose();
		Scenes.AdServer = adServer;
		base.Dispose();
	}

	/// HTTP answers come in real time: runs frames until done (or about five seconds).
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 250 && !done(); i++) { Thread.Sleep(20); Do("wait 0.02"); }
	}

	bool Asked(string request) { lock (server.Requests) return server.Requests.Contains(request); }

	/// A new game whose GameStart reply and icons have come, with the menu's shop tab open.
	void OpenShop()
	{
		NewGame();
		Until(() => Replies("_GetList") > 0 && csCrossShock.instance.AdList.All(a => a.Texture != null));
		Do("tap Canvas But_OnClick_Menu", "tap Panel_Menu OpenShop", "tap CashSlot_CrossShock Select");
	}

	/// The shop's CrossShock slot bought: the list asked for and its reply taken.
	void OpenList()
	{
		int replies = Replies("_GetList");
		Do("tap Panel_Menu CashBuyBut");
		Until(() => Replies("_GetList") > replies);
	}

	/// The server's replies csCrossShock has taken, of one kind (_GetList, _Click, _GetReward).
	static int Replies(string kind) { return Engine.Output.Count(l => l.Contains("OnLoadWebText:" + kind)); }

	[Fact]
	public void TheShopTabListsEachAdWithItsIconNameAndText()
	{
		OpenShop();
		OpenList();
		Assert.True(File.Exists(Path.Combine(data, "hero_run.png")) && File.Exists(Path.Combine(data, "farm.png")));
		Assert.True(Asked("GameStart.aspx UserKey=device-0001&AppKey=com.example.rpg"));
		Assert.True(Asked("GetList.aspx UserKey=device-0001&AppKey=com.example.rpg"));
		CrossShockSlot[] slots = Find("CrossShock_Contant").GetComponentsInChildren<CrossShockSlot>();
		Assert.Equal(new[] { "Hero Run", "Farm" }, slots.Select(s => s.text_Name.text));
		Assert.Equal(new[] { "Run, jump; collect the stars!", "Grow crops." }, slots.Select(s => s.text_Introduce.text));
		Assert.Equal(new[] { "ICon_com.example.herorun", "ICon_com.example.farm" }, slots.Select(s => s.image_icon.sprite.name));
		Assert.Null(Find("CrossShock_WaitingText"));
		// The next scene's start reply, a short segment before the ads: each icon goes to its own ad.
		File.WriteAllText(list, "-\n" + File.ReadAllText(list));
		File.Delete(Path.Combine(data, "hero_run.png"));
		File.Delete(Path.Combine(data, "farm.png"));
		Do("tap Canvas CloseMenu", "tap SaveManager Save Bellpunteu", "wait 3");
		Until(() => csCrossShock.instance.AdList.Count == 2 && csCrossShock.instance.AdList.All(a => a.Texture != null));
		Assert.Equal(new[] { "Hero Run", "Farm" }, csCrossShock.instance.AdList.Select(a => a.Name));
		Assert.All(csCrossShock.instance.AdList, a => Assert.NotNull(a.Texture));
	}

	[Fact]
	public void ListRepliesWithoutAdsKeepTheWaitingTextWithItsMessage()
	{
		File.Delete(list);
		OpenShop();
		OpenList();
		Assert.Equal("Free diamond offers are paused.", TextOf("CrossShock_WaitingText"));
		File.WriteAllText(list, "# no ads\n");
		OpenList();
		Assert.Equal("Loading offers...", TextOf("CrossShock_WaitingText"));
		server.Dispose();
		OpenList();
		Assert.Contains(Engine.Output, l => l.StartsWith("[Error] OnLoadWebText:_GetList"));
		Assert.Equal("Loading offers...", TextOf("CrossShock_WaitingText"));
		Assert.Empty(Find("CrossShock_Contant").GetComponentsInChildren<CrossShockSlot>());
	}

	[Fact]
	public void ClickingASlotReportsTheClickAndOpensTheAppsLink()
	{
		OpenShop();
		OpenList();
		string app = Find("CrossShockSlot(Clone)").GetComponent<CrossShockSlot>().appKey;
		Assert.StartsWith("com.example.", app);
		Do("tap CrossShockSlot(Clone) OnClick");
		Until(() => Replies("_Click") > 0);
		Assert.True(Asked("Click.aspx UserKey=device-0001&AppKey=com.example.rpg&DestAppKey=" + app));
		Assert.Equal(new[] { "OpenURL https://play.google.com/store/apps/details?id=" + app }, Application.Records);
	}

	[Fact]
	public void ResumingAsksForTheRewardAndCreditsNothing()
	{
		NewGame();
		int diamond = PlayerStats.instance.Diamond;
		Do("tap CrossShock OnApplicationPause true", "tap CrossShock OnApplicationPause false");
		Until(() => Replies("_GetReward") > 0);
		Thread.Sleep(200);
		Do("wait 0.1");
		Assert.Equal(1, Replies("_GetReward"));
		Assert.True(Asked("RewardCheck.aspx UserKey=device-0001&AppKey=com.example.rpg&RewardClear=1"));
		Assert.Equal(diamond, PlayerStats.instance.Diamond);
		Assert.NotEqual("You received free diamonds!", TextOf("Text_ShowMsg"));
	}
}
