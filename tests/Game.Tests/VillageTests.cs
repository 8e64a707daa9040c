// The shared player prefab and the villages (issue 5).
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VillageTests : GameTest
{
	[Fact]
	public void EnteringAMapSpawnsThePlayerAtItsGateAndRunsTheMapEvent()
	{
		NewGame();
		Assert.Equal("Bellpunteu", Engine.LoadedLevel);
		Assert.Equal(Find("Valonia").transform.position, Find("Player").transform.position);
		Assert.Equal("Lv.1", TextOf("Text_Level"));
		Assert.Equal(24, Find("HealthGauge").GetComponent<Slider>().value);
		Assert.Equal("Bellpunteu", PlayerStats.instance.Stage);
		Assert.Equal("Training", PlayerStats.instance.itemStorage[0].Name);
		Assert.NotNull(Find("EventButSet"));
		Assert.Null(Find("LoadingImage"));
		Assert.Equal(1, Time.timeScale);
	}
}
