// Stand-in for the Unity engine (the host): time, input, saved preferences, resources, application, logging and WWW over real HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Fixed steps default to one sixtieth of a second here, while Unity's default fixed
		/// timestep is 0.02 seconds.
		/// </summary>
		public const float frameTime = 1f / 60;
		internal static bool inFixed;
		internal static float levelStart, dt;
		public static float time, unscaledTime, timeScale = 1, fixedDeltaTime = frameTime;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } internal set { dt = value; } }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public enum KeyCode { None, Escape, Menu, LeftArrow, RightArrow, LeftShift, RightShift }

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static bool mouse, mouseUp;
		public static Vector3 mousePosition, acceleration;
		public static string Name(KeyCode k)
		{
			switch (k)
			{
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.LeftShift: return "left shift";
				case KeyCode.RightShift: return "right shift";
				default: return k.ToString().ToLower();
			}
		}
		// The host's player input.
		public static void SetKey(string name, bool pressed)
		{
			if (Enum.TryParse(name, true, out KeyCode k)) name = Name(k);
			name = name.ToLower();
			if (pressed && held.Add(name)) down.Add(name);
			if (!pressed && held.Remove(name)) up.Add(name);
		}
		public static void SetPointer(float x, float y, string state)
		{
			mousePosition = new Vector3(x, y, 0);
			if (state == "down") mouse = true;
			if (state == "up") { mouse = false; mouseUp = true; }
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); mouseUp = false; }
		/// <summary>
		/// The name is looked up as given, with no lower-casing, and an unknown name gives false
		/// here, unlike Unity, which throws an ArgumentException.
		/// </summary>
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode k) { return held.Contains(Name(k)); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(Name(k)); }
		/// <summary>
		/// Only button 0 is tracked in this stub, so every other button reads false.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && mouse; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && mouseUp; }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Android phone";
	}

	// Kept as one file in the data folder: a line per key, "type<TAB>key<TAB>value".
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static bool dirty;
		static string FilePath { get { return Path.Combine(Engine.DataFolder, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> All
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length == 2) values[Unescape(p[0])] = Unescape(p[1]);
					}
				return values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) { return s.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
		// Forgets what was read, so another data folder can be used.
		public static void Reset() { values = null; dirty = false; }
		public static void Flush()
		{
			if (!dirty) return;
			dirty = false;
			Directory.CreateDirectory(Engine.DataFolder);
			File.WriteAllLines(FilePath, All.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
		public static void Save() { Flush(); }
		static void Set(string key, string value) { All[key] = value; dirty = true; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return All.ContainsKey(key); }
		public static void DeleteKey(string key) { dirty |= All.Remove(key); }
		/// <summary>
		/// Values are kept as text, so GetInt also parses a value stored by SetString, where Unity
		/// gives the default for a key of another type.
		/// </summary>
		public static int GetInt(string key, int def = 0) { return All.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : def; }
		public static float GetFloat(string key, float def = 0)
		{
			return All.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : def;
		}
		public static string GetString(string key, string def = "") { return All.TryGetValue(key, out string v) ? v : def; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// Text files under Resources become TextAssets; art is a blank placeholder; prefabs come from the host's table.
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(Engine.AssetsFolder, "Resources", path);
			if (type == null || type == typeof(TextAsset) || type == typeof(Object))
				foreach (string ext in new[] { ".txt", ".xml", ".bytes", ".json" })
					if (File.Exists(file + ext)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ext) };
			if (type == typeof(TextAsset)) return null;
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = Path.GetFileName(path) };
			if (type == typeof(AudioClip)) return new AudioClip { name = Path.GetFileName(path) };
			return Engine.Asset(path);
		}
		public static Object Load(string path) { return Load(path, null); }
		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string persistentDataPath { get { return Engine.DataFolder; } }
		public static string dataPath { get { return Engine.AssetsFolder; } }
		public static string loadedLevelName { get { return Engine.SceneName; } }
		public static bool isLoadingLevel { get { return false; } }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadSceneAsync(name); }
		/// <summary>
		/// Prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		/// <summary>
		/// Prints a marker only, and the program keeps running, unlike Unity's Quit in a player
		/// build.
		/// </summary>
		public static void Quit() { Console.WriteLine("[Quit]"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string name, string value) { fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}

	// Every request goes to the server stand-in named by Engine.ServerAddress, with its path and query.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public static int pending;
		volatile bool finished;
		byte[] body;
		public string url, error;
		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form.data) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			Uri u = new Uri(url);
			string target = Engine.ServerAddress.TrimEnd('/') + u.PathAndQuery;
			System.Threading.Interlocked.Increment(ref pending);
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r;
					if (postData == null) r = await client.GetAsync(target);
					else
					{
						var content = new ByteArrayContent(postData);
						content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
						r = await client.PostAsync(target, content);
					}
					body = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.InnerException?.Message ?? e.Message; body = new byte[0]; }
				finished = true;
				System.Threading.Interlocked.Decrement(ref pending);
			});
		}
		public bool isDone { get { return finished; } }
		public string text { get { return body == null ? "" : Encoding.UTF8.GetString(body); } }
		public Texture2D texture { get { return new Texture2D(2, 2) { name = url }; } }
		public void Dispose() { }
	}

	public class AndroidJavaObject : IDisposable
	{
		/// <summary>
		/// Every call and field read gives the type's default, and nothing reaches Java as it would
		/// in Unity on Android.
		/// </summary>
		public T Call<T>(string method) { return default(T); }
		public T Get<T>(string field) { return default(T); }
		public T GetStatic<T>(string field) { return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string name) { } }
}
