// Stand-in for the Unity engine: HOST-ONLY. Not Unity API; the example and the tests use it to do the Unity player's part.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class UnityHost
	{
		public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PersistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;
		public static float ScreenWidth { get; set; } = 1280f;
		public static float ScreenHeight { get; set; } = 720f;
		public static Action<string> SceneLoader { get; set; }
		public static List<string> Log { get; } = new List<string>();
		// the names of the sources played, in order
		public static List<string> Played { get; } = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static bool EchoLog { get; set; }

		public static List<GameObject> Objects { get { return Engine.s_objects.FindAll(g => !g.m_destroyed && Engine.InScene(g)); } }

		// A GameObject registered leaves the scene and becomes a prefab-like asset: no lifecycle calls, not found,
		// not destroyed by a level load. Register it before adding its scripts to keep them from waking.
		public static void RegisterAsset(string path, Object asset)
		{
			if (string.IsNullOrEmpty(asset.name)) asset.name = path.Substring(path.LastIndexOf('/') + 1);
			if (asset is GameObject g) { g.m_asset = true; Engine.Refresh(g); }
			Resources.s_assets[path] = asset;
		}

		public static void AddClip(Animation animation, string name, float length, bool loop, params (float time, string function, object parameter)[] events)
		{
			animation.m_clips.Add(new AnimationClip { name = name, m_length = length, m_loop = loop, m_events = events });
		}

		public static void AddClip(AudioSource source, float length, bool loop)
		{
			source.m_length = length;
			source.m_loop = loop;
		}

		public static void LoadScene(string name) { Engine.LoadNow(name); }
		public static void Step(float seconds) { Engine.Step(seconds); }

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds * 60f - 1e-3f); n > 0; n--) Step(1f / 60f);
		}

		public static void SetKey(KeyCode key, bool held) { if (held) Input.s_held.Add(key); else Input.s_held.Remove(key); }
		public static void SetMouse(Vector3 position, bool leftHeld) { Input.s_mouse = position; Input.s_mouseHeld = leftHeld; }
		public static void SetTouches(params Touch[] touches) { Input.s_nextTouches = touches; }
		public static void SetAxis(string name, float value) { Input.s_axes[name] = value; }

		public static void Reset()
		{
			Engine.Reset();
			Physics.Reset();
			Resources.s_assets.Clear();
			PlayerPrefs.s_prefs = null;
			Input.Reset();
			Time.deltaTime = 0f;
			Time.fixedDeltaTime = 0.02f;
			Time.timeScale = 1f;
			Random.s_random = new System.Random(0);
			Log.Clear();
			Played.Clear();
			QuitRequested = false;
		}
	}
}
