// Stand-in for the Unity engine's player loop: the host program (example/ or a test) builds
// objects, registers levels and calls Frame; Host runs Awake / OnEnable / Start / Update /
// animations / invokes / coroutines / LateUpdate / OnGUI in Unity's order on a simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal interface ITicked { void Tick(float deltaTime); }

	public static class Host
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();
		static bool loadingScene;
		static string pendingLevel;

		/// <summary>Receives every report: log, warning, error, url, sound, quit.</summary>
		public static event Action<string, string> onReport;
		/// <summary>When false, reports are not written to standard error.</summary>
		public static bool echoReports = true;
		/// <summary>Tests set this so an exception in a script fails them; Unity logs it and goes on.</summary>
		public static bool throwExceptions;
		public static bool quitRequested { get; private set; }
		public static string loadedLevelName { get; private set; }

		public static IEnumerable<GameObject> rootObjects { get { return roots.ToArray(); } }

		public static void Report(string kind, string text)
		{
			if (echoReports) Console.Error.WriteLine(kind + ": " + text.Replace("\r", "").Replace("\n", " "));
			if (onReport != null) onReport(kind, text);
		}

		/// <summary>Destroys every object and clears the clock, input and levels.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyGameObject(go);
			roots.Clear();
			components.Clear();
			levels.Clear();
			pendingLevel = null;
			loadedLevelName = null;
			loadingScene = false;
			quitRequested = false;
			Time.Reset();
			Input.Reset();
			GUILayout.Reset();
		}

		#region Scenes
		/// <summary>Objects created until EndScene get Awake / OnEnable only then, as at a scene load.</summary>
		public static void BeginScene() { loadingScene = true; }
		public static void EndScene()
		{
			loadingScene = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) Activate(mb);
			}
		}

		public static void RegisterLevel(string levelName, Action build) { levels[levelName] = build; }
		internal static void RequestLevel(string levelName)
		{
			if (!levels.ContainsKey(levelName)) { Debug.LogError("Level '" + levelName + "' is not registered."); return; }
			pendingLevel = levelName;
		}
		public static void LoadLevelNow(string levelName)
		{
			pendingLevel = null;
			foreach (GameObject go in roots.ToArray()) if (!go.keepOnLoad) DestroyGameObject(go);
			loadedLevelName = levelName;
			BeginScene();
			levels[levelName]();
			EndScene();
		}
		internal static void RequestQuit() { quitRequested = true; Report("quit", "application quit"); }
		#endregion

		#region Frames
		public static void Run(float seconds, float deltaTime = 0.05f)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / deltaTime));
			for (int i = 0; i < frames; i++) Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 0.05f)
		{
			Time.Advance(deltaTime);
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
			foreach (Component c in components.ToArray())
				if (c is ITicked && !c.destroyed && ((Behaviour)c).isActiveAndEnabled) Guard(() => ((ITicked)c).Tick(deltaTime));
			foreach (MonoBehaviour mb in Live()) RunInvokes(mb);
			foreach (MonoBehaviour mb in Live())
				foreach (Coroutine co in mb.coroutines.ToArray())
					if (mb.coroutines.Contains(co) && (co.resumeFrame >= 0 ? co.resumeFrame <= Time.frameCount : co.resumeAt <= Time.time)) Step(mb, co);
			foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
			GUILayout.BeginFrame();
			foreach (MonoBehaviour mb in Live()) if (mb.isActiveAndEnabled) Call(mb, "OnGUI");
			GUILayout.EndFrame();
			Input.EndFrame();
			if (pendingLevel != null) LoadLevelNow(pendingLevel);
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour && !c.destroyed) live.Add((MonoBehaviour)c);
			return live;
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			while (!mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				int due = -1;
				for (int i = 0; i < mb.invokes.Count; i++)
					if (mb.invokes[i].Value <= Time.time && (due < 0 || mb.invokes[i].Value < mb.invokes[due].Value)) due = i;
				if (due < 0) return;
				string method = mb.invokes[due].Key;
				mb.invokes.RemoveAt(due);
				if (FindMessage(mb.GetType(), method) == null) Debug.LogError("Trying to Invoke method: " + mb.GetType() + "." + method + " couldn't be called.");
				else Call(mb, method);
			}
		}

		internal static void Step(MonoBehaviour mb, Coroutine co)
		{
			bool more = false;
			Guard(() => more = co.routine.MoveNext());
			if (!more) { mb.coroutines.Remove(co); return; }
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			// Only WaitForSeconds is honoured. Any other yielded value, including a nested
			// coroutine or WaitForEndOfFrame, resumes next frame, while Unity waits for the nested
			// coroutine or the end of the frame.
			co.resumeFrame = wait == null ? Time.frameCount + 1 : -1;
			co.resumeAt = wait == null ? -1f : Time.time + wait.seconds;
		}
		#endregion

		#region Messages
		internal static MethodInfo FindMessage(Type type, string methodName)
		{
			string key = type.FullName + ":" + methodName;
			MethodInfo found;
			if (messageCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
			messageCache[key] = found;
			return found;
		}

		static void Call(MonoBehaviour mb, string methodName)
		{
			MethodInfo m = FindMessage(mb.GetType(), methodName);
			if (m == null || mb.destroyed) return;
			Guard(() =>
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { null });
				if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			});
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				if (throwExceptions) ExceptionDispatchInfo.Capture(inner).Throw();
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace);
			}
		}
		#endregion

		#region Life cycle
		internal static void ComponentAdded(Component c)
		{
			components.Add(c);
			if (c is MonoBehaviour && !loadingScene && c.gameObject.activeInHierarchy) Activate((MonoBehaviour)c);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || loadingScene || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Activate(mb);
			else if (mb.awoken) Call(mb, "OnDisable");
		}

		internal static void HierarchyActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (nowActive) { if (!loadingScene) Activate(mb); }
				else
				{
					mb.coroutines.Clear();
					if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeFlag) HierarchyActivationChanged(child.gameObject, nowActive);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			components.Remove(c);
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyGameObject(child.gameObject);
			foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
			Transform parent = go.transform.parent;
			if (parent != null) parent.children.Remove(go.transform); else roots.Remove(go);
			components.Remove(go.transform);
			go.transform.destroyed = true;
			go.destroyed = true;
		}
		#endregion

		#region Instantiate
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = loadingScene;
			loadingScene = true;
			GameObject clone = CloneHierarchy(original, map);
			clone.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			loadingScene = wasLoading;
			if (!loadingScene)
				foreach (Object o in map.Values)
					if (o is MonoBehaviour && ((MonoBehaviour)o).gameObject.activeInHierarchy) Activate((MonoBehaviour)o);
			return clone;
		}

		static GameObject CloneHierarchy(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.activeFlag = original.activeFlag;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = copy.AddComponent(c.GetType());
				if (c is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, map);
				roots.Remove(childCopy);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Copies every field not marked NonSerialized, private ones included, while
					// Unity copies only serialized fields. Reference values such as lists are
					// shared with the original here; Unity gives the clone its own copy.
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					object value = f.GetValue(from);
					Object asObject = value as Object;
					Object mapped;
					if (!(asObject is null) && map.TryGetValue(asObject, out mapped)) value = mapped;
					f.SetValue(to, value);
				}
		}
		#endregion
	}
}
