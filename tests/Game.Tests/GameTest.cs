// Shared set-up: each test starts the host on a fresh data folder and drives it with host commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string data = Directory.CreateTempSubdirectory("game-test").FullName;

	protected void Boot(SystemLanguage language = SystemLanguage.English)
	{
		Engine.Echo = false;
		UnityEngine.Random.InitState(7);
		Program.Start(data, language);
		Engine.Run(1f);
	}

	/// A new game, through the intro, into Bellpunteu.
	protected void NewGame()
	{
		Boot();
		Do("tap MainManager NewGamePopupMenu", "tap Ani ShowIntro", "wait 0.1", "tap IntroAni NextScene", "wait 3");
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Program.Execute(line);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }

	public void Dispose()
	{
		Assert.Empty(Engine.Errors);
		Directory.Delete(data, true);
	}
}
