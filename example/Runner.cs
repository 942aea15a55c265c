using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
	// The Unity player's part: boots the first scene, feeds touches and keys as frames pass, tells what the screen shows.
	public static class Runner
	{
		const float Frame = 1f / 60f;
		static int s_logShown, s_playedShown;

		public static void Boot(string dataFolder)
		{
			UnityHost.Reset();
			UnityHost.PersistentDataPath = Path.GetFullPath(dataFolder);
			UiAssets.Register();
			ObjectAssets.Register();
			// the game reads the asset lists once; a second boot (the tests) hands it the new placeholders
			ResourceManager.Instance.AllReload();
			UnityHost.SceneLoader = Scenes.Build;
			s_logShown = s_playedShown = 0;
			UnityHost.LoadScene("GameLogo");
			UnityHost.Run(0.1f);
		}

		// tap NAME | drag NAME DX DY | hold NAME DX DY SECONDS | key KEY [SECONDS] | wait SECONDS
		public static string Do(string command)
		{
			string[] a = command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (a[0])
				{
					case "tap":
						return Touch(a[1], 0f, 0f, 0f);
					case "drag":
						return Touch(a[1], Number(a[2]), Number(a[3]), 0f);
					case "hold":
						return Touch(a[1], Number(a[2]), Number(a[3]), Number(a[4]));
					case "key":
						KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
						UnityHost.SetKey(key, true);
						UnityHost.Run(a.Length > 2 ? Number(a[2]) : Frame);
						UnityHost.SetKey(key, false);
						return Settle();
					case "wait":
						UnityHost.Run(Number(a[1]));
						return Screen();
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
			}
			return "unknown command: " + command;
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		// a finger down on the control's centre, moved by dx, dy, kept there for some seconds, then up
		static string Touch(string name, float dx, float dy, float seconds)
		{
			TouchableUI control = Touchable.Touchables.Find(t => t.name == name && t.gameObject.active) as TouchableUI;
			if (null == control)
				return "no control named " + name;
			Rect rect = control.TouchableImage.GetRectInWorld();
			Vector3 camera = GameObject.Find("UI Camera").transform.position;
			float x = rect.xMin + rect.width / 2f - camera.x, y = rect.yMin + rect.height / 2f - camera.y;
			Vector2 to = new Vector2(x + dx, y + dy);
			Feed(new Vector2(x, y), TouchPhase.Began);
			if (0f != dx || 0f != dy)
				Feed(to, TouchPhase.Moved);
			for (float t = 0f; t < seconds; t += Frame)
				Feed(to, TouchPhase.Stationary);
			Feed(to, TouchPhase.Ended);
			return Settle();
		}

		static void Feed(Vector2 position, TouchPhase phase)
		{
			UnityHost.SetTouches(new Touch(0, position, phase));
			UnityHost.Step(Frame);
		}

		// half a second for what the input set off (a scene loaded starts, a box opens, a story cut slides)
		static string Settle()
		{
			UnityHost.Run(0.5f);
			return Screen();
		}

		public static string Screen()
		{
			List<GameObject> live = UnityHost.Objects.FindAll(o => o.active);
			StringBuilder screen = new StringBuilder("scene:");
			Line(screen, "", live, o => o.GetComponent<Scene>() ? Name(o) : null);
			Line(screen, "texts", live, o => o.GetComponent<TextMesh>() is TextMesh t ? Name(o) + "=" + t.text : null);
			Line(screen, "controls", live, o => o.GetComponent<Touchable>() is Touchable t && t.enabled ? Name(o) + Control(t) : null);
			Line(screen, "box", live, o => o.GetComponent<MessageBoxUI>() ? Box(o) : null);
			Line(screen, "ui", live, o => o.transform.parent && o.transform.parent.name == "HUD" && o.name.EndsWith("(Clone)") ? Name(o) : null);
			Line(screen, "wears", live, o => o.GetComponent<BoneName>() && o.transform.parent.GetComponent<PartsSystem>() ? Name(o) : null);
			Line(screen, "pet", live, o => o.GetComponent<Pet>() ? Name(o) : null);
			Line(screen, "player", live, o => o.GetComponent<Player>() ? Name(o) + " at " + o.transform.position : null);
			Line(screen, "zombies", live, o => o.GetComponent<Zombie>() ? Name(o) + " at " + o.transform.position : null);
			Line(screen, "items", live, o => o.GetComponent<Item>() ? Name(o) + " at " + o.transform.position : null);
			Line(screen, "music", live, o => o.GetComponent<AudioSource>() is AudioSource s && s.isPlaying && o.name.StartsWith("bgm") ? o.name : null);
			Line(screen, "camera", live, o => o.GetComponent<CameraScroll>() ? Name(o) + " at " + o.transform.position : null);
			// the effects started since the last screen
			string[] sounds = UnityHost.Played.Skip(s_playedShown).Where(n => !n.StartsWith("bgm")).Distinct().ToArray();
			if (0 < sounds.Length)
				screen.Append("\nsounds: ").Append(string.Join(", ", sounds));
			s_playedShown = UnityHost.Played.Count;
			Line(screen, "fades", live, o => o.GetComponent<Fade>() is Fade f && f.enabled && f.GetComponent<Image>() is Image i && 0f < i.Color.a && i.Color.a < 1f ? Name(o) : null);
			foreach (string log in UnityHost.Log.Skip(s_logShown))
				screen.Append("\nlog: ").Append(string.Join(" ", log.Split('\n').Take(2).Select(l => l.Trim())));
			s_logShown = UnityHost.Log.Count;
			if (UnityHost.QuitRequested)
				screen.Append("\nquit");
			return screen.ToString();
		}

		static void Line(StringBuilder screen, string title, List<GameObject> live, Func<GameObject, string> show)
		{
			string[] items = live.Select(show).Where(s => null != s).ToArray();
			if (0 < items.Length)
				screen.Append(0 < title.Length ? "\n" + title + ": " : " ").Append(string.Join(", ", items));
		}

		static string Name(GameObject o)
		{
			return o.name.Replace("(Clone)", "");
		}

		// a check box's state, a button's parameter when it has one
		static string Control(Touchable t)
		{
			if (t is CheckBox box)
				return box.Checked ? " [x]" : " [ ]";
			return t is Button b && 0 < b.ActionParameter.Length ? " (" + b.Action + " " + b.ActionParameter + ")" : "";
		}

		// the box, the text image in its frame and where its buttons send
		static string Box(GameObject o)
		{
			Transform frame = o.transform.GetChild(0);
			return Name(o) + string.Concat(Enumerable.Range(0, frame.childCount).Select(i => " " + Name(frame.GetChild(i).gameObject)))
				+ string.Concat(o.GetComponentsInChildren<Button>().Select(b => " " + b.name + "->" + b.Action + (0 < b.ActionParameter.Length ? "(" + b.ActionParameter + ")" : "")));
		}
	}
}
