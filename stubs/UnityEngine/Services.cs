// Stand-in for the Unity engine's services: Time (simulated clock), Screen, Input (keys and
// touches the host sets), Debug (to standard error), PlayerPrefs (a file the host names),
// Application (levels, URLs, quit), WWW (a real HTTP GET, answered within its frame) and Random
// (seedable by the host).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance(float dt) { deltaTime = dt; time += dt; frameCount++; }
		internal static void Reset() { time = 0; deltaTime = 0; frameCount = 0; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public enum KeyCode { None, Escape, Return, Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Touch[] currentTouches = new Touch[0];

		/// <summary>Host side: the key reads as pressed down during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		/// <summary>Host side: the touches held from now on, until set again.</summary>
		public static void SetTouches(params Touch[] touches) { currentTouches = touches ?? new Touch[0]; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch GetTouch(int index) { return currentTouches[index]; }
		internal static void EndFrame() { keysDown.Clear(); }
		internal static void Reset() { keysDown.Clear(); currentTouches = new Touch[0]; }
	}

	public static class Debug
	{
		public static void Log(object message, Object context = null) { Host.Report("log", "" + message); }
		public static void LogWarning(object message, Object context = null) { Host.Report("warning", "" + message); }
		public static void LogError(object message, Object context = null) { Host.Report("error", "" + message); }
	}

	/// <summary>Values kept in a tab-separated file (key, type, value) that the host names.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, KeyValuePair<char, string>> values = new Dictionary<string, KeyValuePair<char, string>>();
		static string filePath;

		/// <summary>Host side: reads the file (when it exists) and saves every change to it; null keeps values in memory only.</summary>
		public static void UseFile(string path)
		{
			values.Clear();
			filePath = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3 && parts[1].Length == 1) values[parts[0]] = new KeyValuePair<char, string>(parts[1][0], parts[2]);
			}
		}

		static void Set(string key, char type, string value)
		{
			values[key] = new KeyValuePair<char, string>(type, value);
			Save();
		}
		static string Get(string key, char type)
		{
			KeyValuePair<char, string> v;
			return values.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value.Replace("\t", " ").Replace("\n", " ")); }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }

		public static void Save()
		{
			if (filePath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> v in values) lines.Add(v.Key + "\t" + v.Value.Key + "\t" + v.Value.Value);
			string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
			if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
			File.WriteAllLines(filePath, lines);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English, French, German, Spanish, Italian, Unknown }

	public static class Application
	{
		/// <summary>NotReachable unless the host says otherwise.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName { get { return Host.loadedLevelName; } }

		/// <summary>The level registered under that name is built at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		public static void OpenURL(string url) { Host.Report("url", url); }
		public static void Quit() { Host.RequestQuit(); }
	}

	/// <summary>A real HTTP GET, answered before the frame that asks goes on: the simulated clock does not wait on the network.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url)
		{
			request = Fetch(url);
			((IAsyncResult)request).AsyncWaitHandle.WaitOne();
		}

		static async Task<string> Fetch(string url)
		{
			using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
			{
				string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				return body;
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; } }
		public string error
		{
			get
			{
				if (!request.IsCompleted || request.IsCompletedSuccessfully) return null;
				Exception e = request.Exception != null ? request.Exception.GetBaseException() : new TaskCanceledException();
				return e.Message;
			}
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) { generator = new System.Random(seed); }
		/// <summary>min inclusive, max inclusive.</summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		/// <summary>min inclusive, max exclusive.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}
}
