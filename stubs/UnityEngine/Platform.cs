// Stand-in for Unity's platform services: Application, Screen, Input (touches and keys set by the host),
// PlayerPrefs (kept in a file), Debug (standard output), WWW/WWWForm (real HTTP), Social,
// Analytics (printed), AndroidJavaClass (the device id is the fixed "device-0001") and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum RuntimePlatform { Android }
	public enum SystemLanguage { English, Korean }

	public static class Application
	{
		public static string persistentDataPath = Path.GetTempPath();
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// Quit and OpenURL calls, as "Quit" and "OpenURL <url>".
		public static readonly List<string> Records = new List<string>();
		public static void LoadLevel(string name) { Debug.Log("[LoadLevel] " + name); Engine.RequestLevel(name); }
		/// <summary>
		/// Quit only records and logs the call, and the process keeps running. Unity closes the
		/// player.
		/// </summary>
		public static void Quit() { Records.Add("Quit"); Debug.Log("[Application] Quit"); }
		/// <summary>
		/// OpenURL only records and logs the URL, and nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Records.Add("OpenURL " + url); Debug.Log("[Application] OpenURL " + url); }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public enum KeyCode { None, Escape, Home, Menu }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch? finger;
		static Vector2? moveTo;
		static bool lift;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		/// <summary>
		/// At most one touch exists here, driven by SetFinger and Lift. Unity reports every finger
		/// on the screen.
		/// </summary>
		public static Touch[] touches { get { return finger.HasValue ? new[] { finger.Value } : new Touch[0]; } }
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		/// Host input: a finger down (or moved) at a screen point, lifted, or a key held for one frame.
		public static void SetFinger(float x, float y) { moveTo = new Vector2(x, y); }
		public static void Lift() { lift = true; }
		public static void PressKey(KeyCode key) { next.Add(key); }

		internal static void Reset() { finger = null; moveTo = null; lift = false; held.Clear(); next.Clear(); }
		internal static void Advance()
		{
			held.Clear(); held.UnionWith(next); next.Clear();
			if (finger.HasValue && finger.Value.phase == TouchPhase.Ended) finger = null;
			Touch t = finger ?? new Touch();
			if (moveTo.HasValue)
			{
				t.phase = finger.HasValue ? TouchPhase.Moved : TouchPhase.Began;
				t.deltaPosition = finger.HasValue ? moveTo.Value - t.position : Vector2.zero;
				t.position = moveTo.Value;
				moveTo = null;
			}
			else if (!finger.HasValue) { lift = false; return; }
			else if (lift) { t.phase = TouchPhase.Ended; lift = false; }
			else { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; }
			finger = t;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e"); }
		static string Unescape(string s) { return s.Replace("\\e", "=").Replace("\\n", "\n").Replace("\\\\", "\\"); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllLines(File, values.Select(p => Escape(p.Key) + "=" + Escape(p.Value)));
		}
		/// <summary>
		/// Every Set writes the whole file at once. Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, string value) { values[key] = value; Save(); }
		static string Get(string key) { return values.TryGetValue(key, out string v) ? v : null; }

		public static void DeleteAll() { values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return int.TryParse(Get(key), out int v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Engine.Errors.Add("" + message); Write("Error: " + message); }
		static void Write(string line)
		{
			Engine.Output.Add(line);
			if (Engine.Echo) Console.WriteLine(line);
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
	}

	/// A real HTTP request: GET, or a form POST; isDone turns true when the answer has come.
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		public string url { get; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception ex) { error = ex.Message; }
			});
		}
		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get { Texture2D t = new Texture2D(2, 2) { name = Path.GetFileName(url) }; t.LoadImage(bytes); return t; }
		}
		public void Dispose() { }
	}

	public static class Social
	{
		/// <summary>
		/// Active starts as null, so every Social call throws until the host assigns a platform.
		/// Unity supplies a default platform.
		/// </summary>
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}

	/// android_id is the fixed AndroidJavaClass.DeviceId; the other calls return plain objects.
	public class AndroidJavaObject
	{
		public T Call<T>(string method, params object[] args) { return (T)(object)new AndroidJavaObject(); }
		public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(); }
		public T CallStatic<T>(string method, params object[] args)
		{
			// Any string CallStatic gives "" unless its last argument is android_id, which gives
			// the fixed DeviceId.
			if (typeof(T) == typeof(string)) return (T)(object)(args.Length > 1 && "android_id".Equals(args[args.Length - 1]) ? AndroidJavaClass.DeviceId : "");
			return (T)(object)new AndroidJavaObject();
		}
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public const string DeviceId = "device-0001";
		public AndroidJavaClass(string className) { }
	}

	public class UnityException : Exception { public UnityException(string message) : base(message) { } }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }
	public static class Analytics
	{
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Debug.Log("[Analytics] Transaction " + productId + " " + amount + " " + currency);
			return AnalyticsResult.Ok;
		}
	}
}
