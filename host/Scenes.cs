// Scene builders: the host's stand-in for Unity's scene files. Each builder places the objects a
// scene's scripts find or need wired, with blank placeholder art; the game's classes do the rest.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string First = "Loading";

	public static void Register()
	{
		Engine.Scene(First, Loading);
		Engine.Scene("Main", MainMenu);
		Engine.Scene("IntroAni", Intro);
		RegisterVillages();
		RegisterFields();
		RegisterBosses();
		RegisterDungeons();
	}

	// Map scenes register from their own files.
	static partial void RegisterVillages();
	static partial void RegisterFields();
	static partial void RegisterBosses();
	static partial void RegisterDungeons();

	// ---- helpers ----
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Obj<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	public static Sprite Art(string name) { return new Sprite(name); }
	public static Sprite[] Art(string name, int count)
	{
		Sprite[] list = new Sprite[count];
		for (int i = 0; i < count; i++) list[i] = Art(name + "_" + i);
		return list;
	}
	public static AudioClip Clip(string name) { return new AudioClip(name); }

	public static AudioSource Audio(string name, Transform parent = null)
	{
		AudioSource a = Obj<AudioSource>(name, parent);
		a.clip = Clip(name);
		return a;
	}

	/// A Text with a UILocalize, keyed by key (or by the object's name when key is empty).
	public static UILocalize Label(string name, Transform parent = null, string key = "", bool dialog = false)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Text>();
		UILocalize l = go.AddComponent<UILocalize>();
		l.key = key;
		l.dialog = dialog;
		return l;
	}

	public static Text Text(string name, Transform parent = null) { return Obj<Text>(name, parent); }
	public static Image Image(string name, Transform parent = null) { return Obj<Image>(name, parent); }

	public static Localization Language()
	{
		return Obj<Localization>("Localization");
	}

	// ---- the first scene, the main menu and the intro ----
	static void Loading()
	{
		Obj<LoadingScene>("LoadingScene");
	}

	static void MainMenu()
	{
		Localization local = Language();
		GameObject menu = Obj("MainManager");
		Obj<GoogleDataManager>("GoogleDataManager");
		SaveManager save = Obj<SaveManager>("SaveManager");
		save.load_Massage = menu;
		Label("System_Text", null, "textNull");
		GameObject ani = Obj("Ani");
		ani.AddComponent<Animator>();
		ani.AddComponent<NextScene>();
		Audio("TypingSound");

		MainManager m = menu.AddComponent<MainManager>();
		m.local = local;
		m.bgm = Audio("BGM");
		m.mainTouchAudio = Audio("MainTouch");
		m.loadingImage = Image("LoadingImage").gameObject;
		m.resetAskWindow = Obj("ResetAskWindow");
		m.resetAskWindow.SetActive(false);
		m.but_newGame = Obj<Button>("But_NewGame").gameObject;
		m.but_LoadGame = Obj<Button>("But_LoadGame").gameObject;
	}

	static void Intro()
	{
		Language();
		Audio("TypingSound");
		Obj<Button>("TouchPanel");
		Label("DialogMsgBox", null, "textNull", true).gameObject.AddComponent<DialogViewFontSize>();
		GameObject intro = Obj("IntroAni");
		intro.AddComponent<Animator>();
		// The intro's music and sounds, stepped through by its animation events.
		AniSoundPlayer sound = intro.AddComponent<AniSoundPlayer>();
		sound.audioSource = intro.AddComponent<AudioSource>();
		sound.ac = new[] { Clip("Intro_Music"), Clip("Intro_Storm"), Clip("Intro_Bell") };
		IntroAni ani = intro.AddComponent<IntroAni>();
		ani.keyVal = new string[9];
		for (int i = 0; i < 9; i++) ani.keyVal[i] = "Intro_" + (i + 1);
	}
}
