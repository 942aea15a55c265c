// Stand-in for the Unity engine: Application, Time, PlayerPrefs, Resources, WWW, AssetBundle, Debug, SystemInfo, Handheld.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static RuntimePlatform platform { get { return UnityHost.Platform; } }
		public static string persistentDataPath { get { return UnityHost.PersistentDataPath; } }
		/// <summary>
		/// Returns the same folder as persistentDataPath here, unlike Unity, where dataPath is the
		/// game's own data folder.
		/// </summary>
		public static string dataPath { get { return UnityHost.PersistentDataPath; } }
		public static void LoadLevel(string name) { Engine.s_pendingLevel = name; }
		public static void Quit() { UnityHost.QuitRequested = true; Debug.Report("Quit"); }
		/// <summary>
		/// Only logs the URL here; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Report("OpenURL " + url); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	// kept in a plain file in the persistent data folder, a line "key<tab>int|string<tab>value" each, read at the first use after a start
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> s_prefs;
		static string FilePath { get { return Path.Combine(UnityHost.PersistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (s_prefs != null) return s_prefs;
				s_prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t', 3);
						if (p.Length == 3) s_prefs[p[0]] = p[1] == "int" ? int.Parse(p[2]) : p[2];
					}
				return s_prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		/// <summary>
		/// Every set rewrites the whole file at once here, while Unity writes PlayerPrefs to disk
		/// only on Save or quit.
		/// </summary>
		static void Set(string key, object value)
		{
			Prefs[key] = value;
			Directory.CreateDirectory(UnityHost.PersistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in s_prefs) lines.Add(p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		// a file under the Resources folder (any extension) as a TextAsset, else an asset the host registered
		public static Object Load(string path)
		{
			string full = Path.Combine(UnityHost.ResourcesFolder, path), dir = Path.GetDirectoryName(full);
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*")) return Text(file);
			return s_assets.TryGetValue(path, out Object asset) ? asset : null;
		}

		public static Object[] LoadAll(string path)
		{
			List<Object> list = new List<Object>();
			foreach (KeyValuePair<string, Object> p in s_assets) if (p.Key.StartsWith(path + "/")) list.Add(p.Value);
			string dir = Path.Combine(UnityHost.ResourcesFolder, path);
			if (Directory.Exists(dir)) foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories)) list.Add(Text(file));
			return list.ToArray();
		}

		static TextAsset Text(string file) { return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)); }
	}

	public class WWW
	{
		AssetBundle m_bundle;

		// reads a file:// URL or a plain path at once
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}

		public bool isDone { get { return true; } }
		public byte[] bytes { get; }
		public int size { get { return bytes.Length; } }
		public AssetBundle assetBundle { get { return m_bundle ?? (m_bundle = new AssetBundle { m_bytes = bytes }); } }
	}

	public class AssetBundle : Object
	{
		internal byte[] m_bytes;
		public void Unload(bool unloadAllLoadedObjects) { m_bytes = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Report(message + ""); }
		public static void LogError(object message) { Report("Error: " + message); }
		public static void Break() { Report("Debug.Break"); }

		internal static void Report(string line)
		{
			UnityHost.Log.Add(line);
			if (UnityHost.EchoLog) Console.Error.WriteLine(line);
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed identifier, the same on every run, unlike Unity's value for each device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Report("Vibrate"); }
	}
}
