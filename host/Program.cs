// The host: plays the part of Unity's player. It registers the scene builders, builds the first
// scene, runs the frame loop and reads commands, one a line, from standard input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		string data = Environment.GetEnvironmentVariable("GAME_DATA")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "rpg-host");
		string lang = Environment.GetEnvironmentVariable("LC_ALL") ?? Environment.GetEnvironmentVariable("LANG") ?? "";
		Start(data, lang.StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English);
		Engine.Run(1f);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Execute(line)) break;
	}

	/// Resets the engine, registers the scenes and builds the first one.
	public static void Start(string dataPath, SystemLanguage language)
	{
		Engine.Reset(dataPath);
		Application.systemLanguage = language;
		Scenes.Register();
		Engine.LoadScene(Scenes.First);
	}

	/// Runs one command; false on quit.
	public static bool Execute(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		GameObject go = w.Length > 1 ? Named(w[1]) : null;
		if (w.Length > 1 && go == null && w[0] != "wait" && w[0] != "finger" && w[0] != "key" && w[0] != "focus")
		{
			Console.WriteLine("no active object " + w[1]);
			return true;
		}
		switch (w[0])
		{
			case "tap":
				if (w.Length > 3) go.SendMessage(w[2], string.Join(" ", w.Skip(3)));
				else go.SendMessage(w[2]);
				break;
			case "touch":
			case "untouch":
				GameObject other = Named(w[2]);
				if (other == null) { Console.WriteLine("no active object " + w[2]); return true; }
				Engine.Contact(go, other, w[0] == "touch");
				break;
			case "finger": Input.SetFinger(float.Parse(w[1]), float.Parse(w[2])); break;
			case "lift": Input.Lift(); break;
			case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); break;
			case "focus":
				Engine.Broadcast("OnApplicationFocus", w[1] == "on");
				Engine.Broadcast("OnApplicationPause", w[1] != "on");
				break;
			case "move": go.transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), go.transform.position.z); break;
			case "wait": Engine.Run(float.Parse(w[1])); return true;
			case "show": Console.WriteLine(Show(go)); break;
			case "set": Set(go, string.Join(" ", w.Skip(2))); break;
			case "quit": return false;
			default: Console.WriteLine("commands: tap, touch, untouch, finger, lift, key, focus, move, wait, show, set, quit"); return true;
		}
		Engine.Step();
		return true;
	}

	/// The active object of that name; failing that, the one whose name has spaces where the
	/// command has '_' (a command can't write "Main Camera", so it writes Main_Camera).
	static GameObject Named(string name)
	{
		GameObject go = GameObject.Find(name);
		return go == null && name.Contains('_') ? GameObject.Find(name.Replace('_', ' ')) : go;
	}

	/// What a finger does to a UI part: drags a slider to a value, or types text into a field.
	static void Set(GameObject go, string value)
	{
		if (go.GetComponent<Slider>() != null) go.GetComponent<Slider>().value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		else if (go.GetComponent<Text>() != null) go.GetComponent<Text>().text = value;
	}

	/// An object's state (with no physics simulated, a body's velocity shows its moving, and a
	/// camera's size its zoom) and the values of its UI parts and those of its children.
	public static string Show(GameObject go)
	{
		string s = go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position;
		Rigidbody2D body = go.GetComponent<Rigidbody2D>();
		if (body != null) s += ", velocity " + body.velocity;
		Camera camera = go.GetComponent<Camera>();
		if (camera != null) s += ", camera size " + camera.orthographicSize.ToString("0.00");
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
		{
			string v = Value(t.gameObject);
			if (v != null) s += "\n  " + t.name + ": " + v;
		}
		return s;
	}

	static string Value(GameObject g)
	{
		if (g.GetComponent<Text>() != null) return g.GetComponent<Text>().text;
		if (g.GetComponent<Slider>() != null) { Slider s = g.GetComponent<Slider>(); return s.value + " / " + s.maxValue; }
		if (g.GetComponent<Toggle>() != null) return g.GetComponent<Toggle>().isOn ? "on" : "off";
		if (g.GetComponent<Image>() != null) { Sprite sp = g.GetComponent<Image>().sprite; return sp == null ? null : "[" + sp.name + "]"; }
		return null;
	}
}
