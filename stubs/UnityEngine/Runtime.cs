// Stand-in for the Unity engine (UnityEngine.dll): Debug (standard output), Time (a fixed step
// a frame), Application (scenes from the host's scene table; data folders set by the host),
// Screen, Input (only what the host sends), PlayerPrefs (a file in the host's data folder),
// SystemInfo and Random.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		/// <summary>Every line the engine prints also goes here (the host and tests may listen).</summary>
		public static event Action<LogType, string> Logged;
		public static bool isDebugBuild { get { return true; } }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : type + ": ";
			Console.Out.WriteLine(prefix + text);
			Logged?.Invoke(type, text);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		/// <summary>
		/// This stub ignores the context object, which Unity uses to highlight the object that
		/// logged.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
		/// <summary>
		/// This stub draws nothing and Break never pauses, where Unity draws lines in the editor's
		/// Scene view and pauses the editor on Break.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
		public static void Break() { }
	}

	public static class Time
	{
		static float now, realNow;
		public static float time { get { return now; } }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Unlike Unity, where this value ignores timeScale, this stub returns the scaled
		/// deltaTime, so the two differ from Unity whenever timeScale is not 1.
		/// </summary>
		public static float unscaledDeltaTime { get { return deltaTime; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Unlike Unity, which reads the wall clock, this stub advances realtimeSinceStartup only
		/// by the frame steps the host passes to Advance.
		/// </summary>
		public static float realtimeSinceStartup { get { return realNow; } }
		/// <summary>
		/// Unlike Unity, which resets this at each level load, this stub never resets it, so it
		/// always equals time.
		/// </summary>
		public static float timeSinceLevelLoad { get { return now; } }
		public static float unscaledTime { get { return realNow; } }
		public static int frameCount { get; private set; }
		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			now += deltaTime;
			realNow += step;
		}
		internal static void EndFrame() { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Japanese = 22, English = 10, Unknown = 42 }

	public static class Application
	{
		static string dataFolder = Path.Combine(Path.GetTempPath(), "unity-standin");

		/// <summary>The host's data folder: persistentDataPath, temporaryCachePath and PlayerPrefs live in it.</summary>
		public static string DataFolder
		{
			get { return dataFolder; }
			set { dataFolder = value; PlayerPrefs.Reload(); }
		}
		/// <summary>Where Resources.Load reads from (the host sets it).</summary>
		public static string ResourcesFolder { get; set; } = "Resources";
		/// <summary>Set when the code calls Quit; the host ends.</summary>
		public static bool QuitRequested { get; private set; }
		/// <summary>The URLs the code asked the device to open.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		static string Folder(string name)
		{
			string path = Path.Combine(dataFolder, name);
			Directory.CreateDirectory(path);
			return path;
		}
		public static string persistentDataPath { get { return Folder("persistent"); } }
		public static string temporaryCachePath { get { return Folder("cache"); } }
		public static string dataPath { get { return Folder("data"); } }
		public static string streamingAssetsPath { get { return Folder("streaming"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get { return Engine.LoadedScene; } }
		public static int loadedLevel { get { return Engine.LoadedSceneIndex; } }
		public static bool isLoadingLevel { get; internal set; }
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "4.6.0f3"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>The engine's licence check: this player has no Pro licence.</summary>
		public static bool HasProLicense() { return false; }
		public static void LoadLevel(string name) { Engine.LoadScene(name, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Engine.LoadScene(name, op);
			return op;
		}
		public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
		public static float dpi { get { return 320f; } }
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input: no touches, keys or mouse buttons unless the host sends them for a frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>(), buttonsHeld = new HashSet<int>();
		static Touch[] frameTouches = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get { return frameTouches; } }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }
		public static bool multiTouchEnabled { get; set; }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Count > 0; } }
		public static bool anyKey { get { return keysHeld.Count > 0 || buttonsHeld.Count > 0; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static string inputString { get; set; } = "";

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		/// <summary>
		/// Unlike Unity, which throws ArgumentException for an unknown key name, this stub returns
		/// false; names with spaces such as "left shift" also fail Enum.TryParse here.
		/// </summary>
		public static bool GetKeyDown(string name) { return KeyNamed(name, out KeyCode k) && GetKeyDown(k); }
		public static bool GetKeyUp(string name) { return KeyNamed(name, out KeyCode k) && GetKeyUp(k); }
		public static bool GetKey(string name) { return KeyNamed(name, out KeyCode k) && GetKey(k); }
		/// <summary>A key by its name ("a", "escape"); a digit names its key on the top row ("1" is Alpha1).</summary>
		static bool KeyNamed(string name, out KeyCode key)
		{
			key = KeyCode.None;
			if (name.Length == 1 && char.IsDigit(name[0])) { key = KeyCode.Alpha0 + (name[0] - '0'); return true; }
			return name.Length > 0 && !char.IsDigit(name[0]) && Enum.TryParse(name, true, out key);
		}
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
		/// <summary>
		/// Unlike Unity, which reads the configured input axes and buttons, this stub always
		/// returns 0 and false.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetButtonDown(string buttonName) { return false; }

		/// <summary>The host presses and releases a key within the next frame.</summary>
		public static void SendKey(KeyCode key) { pendingKeys.Add(key); }
		/// <summary>The host sends touches (and the matching mouse button) for the next frame.</summary>
		public static void SendTouches(params Touch[] touches) { pendingTouches.Add(touches); }
		static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
		static readonly List<Touch[]> pendingTouches = new List<Touch[]>();

		internal static void NextFrame()
		{
			keysDown.Clear(); keysUp.Clear(); buttonsDown.Clear(); buttonsUp.Clear();
			foreach (KeyCode k in pendingKeys) { keysDown.Add(k); keysUp.Add(k); }
			pendingKeys.Clear();
			frameTouches = new Touch[0];
			if (pendingTouches.Count > 0)
			{
				frameTouches = pendingTouches[0];
				pendingTouches.RemoveAt(0);
				foreach (Touch t in frameTouches)
				{
					mousePosition = t.position;
					if (t.phase == TouchPhase.Began) { buttonsDown.Add(0); buttonsHeld.Add(0); }
					if (t.phase == TouchPhase.Ended) { buttonsUp.Add(0); buttonsHeld.Remove(0); }
				}
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { Directory.CreateDirectory(Application.DataFolder); return Path.Combine(Application.DataFolder, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}
		internal static void Reload() { values = null; }
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
		/// <summary>
		/// Unlike Unity, which keeps changes in memory until Save or quit, this stub writes the
		/// whole file on every change.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
		}
		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out string v) && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)), Encoding.UTF8);
		}
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, ".device-id");
				if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(path);
			}
		}
		public static string deviceModel { get { return "Unity stand-in device"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
		public static int systemMemorySize { get { return 2048; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static bool supportsRenderTextures { get { return false; } }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int seed { set { generator = new System.Random(value); } }
		/// <summary>
		/// Unlike Unity, whose value can be 1.0, this stub never returns 1 because NextDouble
		/// excludes it.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }
		/// <summary>An int in [min, max); max itself only when min == max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static Vector2 insideUnitCircle
		{
			get { float a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
		}
	}
}
