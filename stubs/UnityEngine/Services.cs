// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, saved preferences,
// resources and the social platform. The host program sets the device's input, the preferences file and
// the resources folder; time is virtual (a fixed step per frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public const float step = 1f / 60f;
		public static float time { get; private set; }
		public static float deltaTime { get { return step; } }
		public static int frameCount { get; private set; }
		internal static void Advance()
		{
			frameCount++;
			time = frameCount * step;
		}
		internal static void Reset()
		{
			frameCount = 0;
			time = 0;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static readonly bool[] held = new bool[3];
		static readonly bool[] down = new bool[3];
		static readonly bool[] up = new bool[3];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }

		// The host's device: where the pointer is and what was pressed for the coming frame.
		public static void SetMouse(Vector3 position) { mousePosition = position; }
		public static void PressMouse(int button)
		{
			held[button] = true;
			down[button] = true;
		}
		public static void ReleaseMouse(int button)
		{
			held[button] = false;
			up[button] = true;
		}
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void EndFrame()
		{
			Array.Clear(down, 0, down.Length);
			Array.Clear(up, 0, up.Length);
			keysDown.Clear();
		}
		internal static void Reset()
		{
			EndFrame();
			Array.Clear(held, 0, held.Length);
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public enum SystemLanguage { English, French, German, Spanish, Italian, Unknown }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Only stored: the virtual step stays 1/60 whatever is set here, whereas in Unity this
		/// paces the real frame rate.
		/// </summary>
		public static int targetFrameRate { get; set; }
		/// <summary>
		/// Always LinuxPlayer in this stub, whereas Unity reports the platform the player actually
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// Defaults to English and the host can set it, whereas in Unity it is read-only and comes
		/// from the operating system.
		/// </summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool quitRequested { get; private set; }

		// The level is replaced at the end of the frame, as in Unity.
		public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLoad(name, op);
			return op;
		}
		/// <summary>
		/// Only raises quitRequested for the host to read, whereas Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		internal static void Reset()
		{
			loadedLevelName = "";
			quitRequested = false;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static string file;
		static bool dirty;

		// The host points the preferences at a file: a later run continues the saved game.
		public static void UseFile(string path)
		{
			file = path;
			dirty = false;
			values = new Dictionary<string, JsonElement>();
			if (path != null && File.Exists(path))
				values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path));
		}

		static void Set(string key, object value)
		{
			values[key] = JsonSerializer.SerializeToElement(value);
			dirty = true;
		}
		// Written at the end of every frame that changed something, and when asked.
		public static void Save()
		{
			if (file != null)
				File.WriteAllText(file, JsonSerializer.Serialize(values));
			dirty = false;
		}
		internal static void SaveIfDirty()
		{
			if (dirty)
				Save();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll()
		{
			values.Clear();
			dirty = true;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		// A missing key, or one of another kind, gives the default, as in Unity.
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
	}

	public static class Resources
	{
		// The folder that holds Resources/ beside the program; the host's prefab table builds prefabs.
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Func<string, GameObject> prefabBuilder;
		static Dictionary<string, string> index;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Reset() { loaded.Clear(); }

		static Dictionary<string, string> Index()
		{
			if (index == null)
			{
				index = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				if (Directory.Exists(root))
					foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
					{
						string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
						string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
						if (!index.ContainsKey(key))
							index[key] = f;
					}
			}
			return index;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path.ToLowerInvariant();
			if (loaded.TryGetValue(key, out Object cached))
				return cached;
			Object result = null;
			Index().TryGetValue(path, out string file);
			if (type == typeof(GameObject))
			{
				result = prefabBuilder == null ? null : Engine.BuildAssets(() => prefabBuilder(path));
				if (result == null && file != null)
					result = Engine.BuildAssets(() => new GameObject(Path.GetFileNameWithoutExtension(file)));
			}
			else if (file != null)
				result = Asset(file, type);
			if (result != null)
				loaded[key] = result;
			return result;
		}

		static Object Asset(string file, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			string ext = Path.GetExtension(file).ToLowerInvariant();
			// Only text assets carry the file's content; audio clips, materials and textures come
			// back empty but for the file's name, whereas Unity loads their data.
			if (type == typeof(TextAsset) || type == typeof(Object) && (ext == ".xml" || ext == ".txt"))
				return new TextAsset(File.ReadAllText(file)) { name = name };
			if (type == typeof(AudioClip) || type == typeof(Object) && ext == ".wav")
				return new AudioClip { name = name };
			if (type == typeof(Material))
				return new Material { name = name };
			if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Object))
				return new Texture2D { name = name };
			return null;
		}

		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> all = new List<Object>();
			string prefix = path.TrimEnd('/') + "/";
			List<string> keys = new List<string>(Index().Keys);
			keys.Sort(StringComparer.OrdinalIgnoreCase);
			foreach (string key in keys)
				if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				{
					Object o = Load(key, type);
					if (o != null)
						all.Add(o);
				}
			return all.ToArray();
		}

		/// <summary>
		/// Frees nothing and keeps the loaded cache, returning an operation that is already done,
		/// whereas Unity unloads unreferenced assets in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Social
	{
		// No platform account is ever signed in here; reports are refused.
		public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.LocalUser();
		public static readonly List<string> reports = new List<string>();
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reports.Add(achievementID + ":" + progress);
			callback?.Invoke(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
	}

	class LocalUser : ILocalUser
	{
		public string userName { get { return ""; } }
		public bool authenticated { get { return false; } }
	}
}
