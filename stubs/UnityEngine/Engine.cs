// Stand-in for Unity's player loop (stand-in only, no Unity counterpart): scenes built by registered
// builders, the lifecycle (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate), coroutines, Invoke,
// delayed Destroy, Instantiate, LoadLevel, host-delivered contacts and input. The host and the tests
// drive it: Engine.Scene(name, builder), Engine.LoadScene(name), Engine.Run(seconds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long and runs FixedUpdate once, unlike Unity, where frame
		/// time varies and FixedUpdate may run zero or several times in one frame.
		/// </summary>
		public const float FrameTime = 0.02f;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour mb, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static readonly List<(GameObject a, GameObject b, bool trigger)> contacts = new List<(GameObject, GameObject, bool)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static bool building;
		static string pendingLevel;
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> Output = new List<string>();
		public static string LoadedLevel { get; internal set; }
		public static bool Echo = true;

		/// Registers the builder of a scene that LoadLevel(name) builds.
		public static void Scene(string name, Action build) { builders[name] = build; }

		/// Clears every object, timer and input, and points persistent data at a folder.
		public static void Reset(string dataPath)
		{
			foreach (GameObject go in scene.ToList()) if (go.transform.parent == null) DestroyNow(go);
			scene.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); contacts.Clear();
			Errors.Clear(); Output.Clear();
			pendingLevel = null; LoadedLevel = null;
			Time.Reset();
			Input.Reset();
			Application.persistentDataPath = dataPath;
			Application.Records.Clear();
			PlayerPrefs.Load();
		}

		/// Makes an object and its children a prefab: out of the scene until Instantiate copies it.
		public static GameObject Prefab(GameObject root)
		{
			foreach (Transform t in All(root.transform)) { scene.Remove(t.gameObject); t.gameObject.prefab = true; }
			return root;
		}

		static IEnumerable<Transform> All(Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToList()) foreach (Transform d in All(c)) yield return d;
		}

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }

		internal static void Register(GameObject go) { scene.Add(go); }

		internal static void Added(Component c)
		{
			// Behaviours added while a scene builder runs are not woken here, because LoadScene
			// wakes them all once the builder returns. Unity runs Awake as soon as AddComponent
			// gives an active object a behaviour.
			if (!building && !c.gameObject.prefab && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call(mb, "Awake", false, null);
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable", false, null);
		}

		static void WakeAll(IEnumerable<GameObject> objects)
		{
			foreach (GameObject go in objects.ToList())
				if (!go.prefab && go.activeInHierarchy)
					foreach (Component c in go.components.ToList()) if (c is MonoBehaviour mb) Wake(mb);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.prefab || building) return;
			foreach (Transform t in All(go.transform))
			{
				GameObject g = t.gameObject;
				if (!g.activeSelf) continue;
				foreach (Component c in g.components.ToList())
				{
					if (!(c is MonoBehaviour mb)) continue;
					if (nowActive) { if (!mb.awoken) Wake(mb); else if (mb.enabled) Call(mb, "OnEnable", false, null); }
					else if (mb.awoken)
					{
						if (mb.enabled) Call(mb, "OnDisable", false, null);
						StopCoroutines(mb, null);
					}
				}
			}
		}

		/// Builds a scene at once (the first scene); LoadLevel builds at the end of a frame.
		public static void LoadScene(string name)
		{
			foreach (GameObject go in scene.ToList()) if (go.transform.parent == null && !go.transform.root.gameObject.keep) DestroyNow(go);
			scene.RemoveAll(g => g.destroyed);
			LoadedLevel = name;
			Debug.Log("[scene] " + name);
			if (!builders.TryGetValue(name, out Action build)) { Debug.Log("[scene] no builder for " + name); return; }
			int first = scene.Count;
			building = true;
			try { build(); } finally { building = false; }
			WakeAll(scene.Skip(first));
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += FrameTime) Step();
		}

		/// One frame of the player loop.
		public static void Step()
		{
			Time.Advance(FrameTime);
			Input.Advance();
			List<MonoBehaviour> live;
			while ((live = Behaviours().Where(mb => !mb.started).ToList()).Count > 0)
				foreach (MonoBehaviour mb in live) if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start", false, null); }
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour mb in Behaviours()) Call(mb, "FixedUpdate", false, null);
				foreach (var c in contacts.ToList()) Deliver(c.a, c.b, c.trigger, "Stay");
				Resume(c => c.waitFor is WaitForFixedUpdate);
			}
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "Update", false, null);
			// Realtime waits count the fixed frames of unscaled time rather than wall-clock time
			// as Unity does. They still elapse while timeScale is 0, but only as fast as frames
			// are stepped.
			Resume(c => c.waitFor == null
				|| (c.waitFor is WaitForSeconds && Time.time >= c.resumeAt)
				|| (c.waitFor is WaitForSecondsRealtime && Time.unscaledTime >= c.resumeAt)
				|| (c.waitFor is Coroutine other && other.done)
				|| (c.waitFor is WWW www && www.isDone));
			foreach (var inv in invokes.ToList())
			{
				if (!invokes.Contains(inv) || Time.time + 0.00001f < inv.at) continue;
				invokes.Remove(inv);
				if (inv.mb != null) Call(inv.mb, inv.name, false, null);
			}
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "LateUpdate", false, null);
			foreach (var d in destroys.ToList())
				if (Time.time + 0.00001f >= d.at) { destroys.Remove(d); DestroyNow(d.obj); }
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.destroyed) list.Add(mb);
			return list;
		}

		/// Calls a method by name on a behaviour (private ones too); false when it has none.
		internal static bool Call(MonoBehaviour mb, string name, bool hasValue, object value)
		{
			if (mb.destroyed) return false;
			if ((name == "Update" || name == "FixedUpdate" || name == "LateUpdate") && (!mb.started || !mb.isActiveAndEnabled)) return false;
			MethodInfo m = FindMethod(mb.GetType(), name, hasValue);
			if (m == null && hasValue) m = FindMethod(mb.GetType(), name, false);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e) StartCoroutine(mb, e, name);
			}
			catch (TargetInvocationException ex) { Fail(mb, name, ex.InnerException); }
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is string s)
			{
				if (type == typeof(int)) return int.Parse(s);
				if (type == typeof(float)) return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
				if (type == typeof(bool)) return bool.Parse(s);
				if (type.IsEnum) return Enum.Parse(type, s);
			}
			return System.Convert.ChangeType(value, type);
		}

		static void Fail(MonoBehaviour mb, string name, Exception ex)
		{
			Debug.LogError(mb.GetType().Name + "." + name + " on " + mb.name + ": " + ex);
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			if (methods.TryGetValue((type, name, withValue), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (withValue ? 1 : 0));
			methods[(type, name, withValue)] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = mb, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; break; }
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Fail(co.owner, co.methodName ?? "coroutine", ex); co.done = true; break; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitFor = cur;
				if (cur is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				if (cur is WaitForSecondsRealtime r) co.resumeAt = Time.unscaledTime + r.seconds;
				return;
			}
			coroutines.Remove(co);
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (ready(co)) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, string name)
		{
			foreach (Coroutine co in coroutines.ToList())
				if (ReferenceEquals(co.owner, mb) && (name == null || co.methodName == name)) { co.done = true; coroutines.Remove(co); }
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time) { invokes.Add((mb, name, Time.time + time)); }
		internal static void CancelInvoke(MonoBehaviour mb, string name) { invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (name == null || i.name == name)); }

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform t in All(go.transform).Reverse())
				{
					foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c);
					t.gameObject.destroyed = true;
					scene.Remove(t.gameObject);
				}
				go.transform.SetParent(null, false);
			}
			else if (obj is Component c) DestroyComponent(c);
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed || c.gameObject == null) { c.destroyed = true; return; }
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", false, null);
				Call(mb, "OnDestroy", false, null);
				StopCoroutines(mb, null);
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		internal static Object Instantiate(Object original, Transform parent)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Transform> sources = All(root.transform).ToList();
			foreach (Transform t in sources)
			{
				GameObject g = t.gameObject, copy = new GameObject(g.name);
				copy.tag = g.tag; copy.layer = g.layer; copy.activeSelfValue = g.activeSelfValue;
				copy.transform.localPosition = t.localPosition; copy.transform.localScale = t.localScale; copy.transform.localRotation = t.localRotation;
				map[g] = copy; map[t] = copy.transform;
				if (t != root.transform) copy.transform.SetParent((Transform)map[t.parent], false);
				foreach (Component c in g.components)
					if (!(c is Transform))
					{
						Component n = (Component)Activator.CreateInstance(c.GetType());
						copy.Attach(n);
						map[c] = n;
					}
			}
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			GameObject made = (GameObject)map[root];
			made.name = root.name + "(Clone)";
			if (parent != null) made.transform.SetParent(parent, false);
			if (!building) WakeAll(All(made.transform).Select(t => t.gameObject));
			return map[original];
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engineType = t.Assembly == typeof(Engine).Assembly;
					if (!engineType && (f.Attributes.HasFlag(FieldAttributes.NotSerialized) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return o != null && map.TryGetValue(o, out Object m) ? m : value;
			if (value is Array a)
			{
				// Multi-dimensional arrays are copied shallowly. Unity does not serialize them, so
				// its copy keeps what the constructor gave.
				if (a.Rank > 1) return a.Clone();
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other class instance, such as a nested serializable class, ends up shared by the
			// original and the copy, while Unity's Instantiate gives the copy its own deep copy.
			return value;
		}

		/// A message Unity's player sends to every active behaviour, such as the app's focus and pause events.
		public static void Broadcast(string method, object value)
		{
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, method, true, value);
		}

		/// A contact between two objects, sent to both; it stays (Stay messages) until ended.
		public static void Contact(GameObject a, GameObject b, bool begin)
		{
			Collider2D ca = ColliderOf(a), cb = ColliderOf(b);
			bool trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger);
			contacts.RemoveAll(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
			if (begin) contacts.Add((a, b, trigger));
			Deliver(a, b, trigger, begin ? "Enter" : "Exit");
		}

		/// An object's collider; a body (Rigidbody2D) with its colliders on its children touches with them.
		static Collider2D ColliderOf(GameObject go)
		{
			Collider2D c = go.GetComponent<Collider2D>();
			return c == null && go.GetComponent<Rigidbody2D>() != null ? go.GetComponentInChildren<Collider2D>() : c;
		}

		/// No Enter or Stay message reaches or comes from a switched-off collider.
		static void Deliver(GameObject a, GameObject b, bool trigger, string phase)
		{
			// Messages go out whether or not either object has a Rigidbody2D, unlike Unity, which
			// reports a 2D contact only when at least one of the two has a body.
			if (a == null || b == null || (phase != "Exit" && (Off(a) || Off(b)))) return;
			Send(a, b, trigger, phase);
			Send(b, a, trigger, phase);
		}

		static bool Off(GameObject go)
		{
			Collider2D c = ColliderOf(go);
			return c != null && !c.enabled;
		}

		static void Send(GameObject to, GameObject other, bool trigger, string phase)
		{
			if (to == null || other == null || !to.activeInHierarchy) return;
			object arg = trigger ? (object)ColliderOf(other) : new Collision2D(other);
			if (trigger && arg == null) return;
			foreach (Component c in to.components.ToList())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
					Call(mb, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", true, arg);
		}
	}

	public sealed class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForSecondsRealtime
	{
		public readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate { }
}
