// Stand-in for the Unity engine's runtime services: Time, Debug, Application, Resources, PlayerPrefs,
// Screen and Input. Time is the real clock; Debug prints to standard output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		static double s_Last;
		static float s_Time;
		static float s_Delta;

		public static float deltaTime => s_Delta;
		public static float time => s_Time;
		public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;
		/// <summary>
		/// This equals time here, because nothing resets it on a level load as Unity does.
		/// </summary>
		public static float timeSinceLevelLoad => s_Time;
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount => Engine.s_Frame;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;

		/// <summary>
		/// The step is the full real time since the last call. It has none of the cap that Unity
		/// puts on deltaTime through Time.maximumDeltaTime.
		/// </summary>
		internal static void Advance()
		{
			double now = s_Clock.Elapsed.TotalSeconds;
			unscaledDeltaTime = (float)(now - s_Last);
			s_Last = now;
			s_Delta = unscaledDeltaTime * timeScale;
			s_Time += s_Delta;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);

		public static void LogError(object message)
		{
			EngineHost.Errors.Add(Convert.ToString(message));
			Console.WriteLine("Error: " + message);
		}

		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception exception) => Engine.Report(exception);
		/// <summary>
		/// This does nothing here, where Unity pauses the editor.
		/// </summary>
		public static void Break() { }
		public static void DebugBreak() { }
		public static bool isDebugBuild => true;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string loadedLevelName => Engine.s_LoadedLevel;
		public static string persistentDataPath => EngineHost.DataPath;
		public static string temporaryCachePath => EngineHost.DataPath;
		public static string dataPath => AppContext.BaseDirectory;
		public static bool isLoadingLevel => Engine.s_PendingLevel != null;

		// A page the game opens: there is no browser here, so it is told on the console.
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		public static void LoadLevel(string name) => Engine.s_PendingLevel = name;

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Engine.s_PendingLevel = levelName;
			Engine.s_PendingOperation = new AsyncOperation();
			return Engine.s_PendingOperation;
		}

		public static void Quit() => EngineHost.QuitRequested = true;
	}

	public static partial class EngineHost
	{
		static string s_DataPath;
		static string s_ResourcesPath;

		// Where PlayerPrefs and the download cache are kept.
		public static string DataPath
		{
			get
			{
				if (s_DataPath == null)
				{
					s_DataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PlayerData");
				}
				Directory.CreateDirectory(s_DataPath);
				return s_DataPath;
			}
			set
			{
				s_DataPath = value;
				PlayerPrefs.Reload();
			}
		}

		// The folder Resources.Load reads; by default the Resources folder beside the game's assembly.
		public static string ResourcesPath
		{
			get { return s_ResourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
			set
			{
				s_ResourcesPath = value;
				Resources.s_Cache.Clear();
			}
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes;
		}

		public string text => System.Text.Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF');
		public byte[] bytes => m_Bytes;

		// As in the engine, a text asset's string is its text (AssetBundleManager.GetResourceDBFile).
		public override string ToString() => text;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] s_TextEndings = { ".txt", ".json", ".bytes", ".xml", ".csv" };

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(EngineHost.ResourcesPath, path);
			if (File.Exists(file + ".prefab"))
			{
				if (!s_Cache.TryGetValue(file, out Object prefab))
				{
					prefab = Serialization.BuildPrefab(Path.GetFileName(path), File.ReadAllText(file + ".prefab"));
					s_Cache[file] = prefab;
				}
				GameObject go = (GameObject)prefab;
				if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
				{
					return go;
				}
				if (typeof(Component).IsAssignableFrom(systemTypeInstance))
				{
					return go.GetComponent(systemTypeInstance);
				}
				if (!systemTypeInstance.IsAbstract && systemTypeInstance != typeof(TextAsset))
				{
					Object asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
					asset.name = go.name;
					return asset;
				}
				return null;
			}
			foreach (string ending in s_TextEndings)
			{
				if (File.Exists(file + ending) && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)))
				{
					return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file + ending));
				}
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_IsDone = true };

		/// <summary>
		/// This releases nothing here. UnloadUnusedAssets above likewise reports done at once
		/// without unloading anything, where Unity frees the memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}

	// Kept in a JSON file under EngineHost.DataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;

		static string FilePath => Path.Combine(EngineHost.DataPath, "PlayerPrefs.json");

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return s_Values;
			}
		}

		internal static void Reload() => s_Values = null;

		/// <summary>
		/// Each set writes the whole file at once, where Unity keeps changes in memory until Save
		/// or quitting.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}

		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		public static string GetString(string key) => GetString(key, string.Empty);
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 here, whatever window or device there is.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
		Return = 13,
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// The screen's touches are the fingers the host holds (EngineHost.Hold); its other commands reach
	// the game as the messages a touch would send.
	public static class Input
	{
		public static bool multiTouchEnabled { get; set; }
		public static int touchCount => EngineHost.Touches.Count;
		public static Touch[] touches => EngineHost.Touches.ToArray();
		public static Touch GetTouch(int index) => EngineHost.Touches[index];
		/// <summary>
		/// Taking the key out of the set makes this true for one call only. Unity answers true on
		/// every call during the frame in which the key was released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => EngineHost.KeysUp.Remove(key);
	}

	public static partial class EngineHost
	{
		// Keys the host releases in the coming frame (the device's back key is Escape).
		public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
		public static readonly List<Touch> Touches = new List<Touch>();

		// A finger held on the screen at the position for the given real time: it begins, stays, ends.
		public static void Hold(Vector2 position, float seconds)
		{
			int id = Touches.Count;
			Touches.Add(new Touch { fingerId = id, position = position, phase = TouchPhase.Began });
			Frame();
			Touches[id] = new Touch { fingerId = id, position = position, phase = TouchPhase.Stationary };
			Run(seconds);
			Touches[id] = new Touch { fingerId = id, position = position, phase = TouchPhase.Ended };
			Frame();
			Touches.RemoveAt(id);
		}
	}

	public struct LayerMask
	{
		static readonly List<string> s_Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		/// <summary>
		/// A name not in the list is added and given a new index here. Unity returns -1 for a layer
		/// that is not defined.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			int i = s_Layers.IndexOf(layerName);
			if (i < 0 && !string.IsNullOrEmpty(layerName))
			{
				s_Layers.Add(layerName);
				i = s_Layers.Count - 1;
			}
			return i;
		}
	}
}
