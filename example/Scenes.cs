using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	// The menu scenes as their scene files hold them: the root named after the scene with its Scene script, the cameras
	// (the UI one with the touch device), the HUD with HUDScale, the controls the script reads or its buttons send, its texts.
	public static class Scenes
	{
		static Transform s_root, s_hud;
		static int s_count;

		public static void Build(string name)
		{
			if (name.StartsWith("GamePlay"))
			{
				PlayScene.Build(name);
				return;
			}
			Cameras(new Vector3(0f, 0f, -10f));
			s_root = Node(name, null, Vector3.zero).transform;
			s_count = 0;
			// the scene's script comes last: its Start finds the controls started (as GameOption needs)
			switch (name)
			{
				case "GameLogo":
					Area("Screen", "TouchScreen");
					Add<GameLogo>("m_logo", Fade<FadeInOut>("Logo", "FadeCommingSoon", StartType.Auto), "m_commingSoon", Fade<FadeInOut>("CommingSoon", "GoToTitleScene", StartType.Passive));
					break;
				case "GameTitle":
					Area("Screen", "ClickScreen");
					GameObject sky = Node("Sky", s_root, Vector3.zero);
					sky.AddComponent<MeshRenderer>().sharedMaterial = new Material();
					Set(sky.AddComponent<TextureAnimation>(), "m_offsetValue", 0.1f);
					Fade<FadeOut>("Black", null, StartType.Auto);
					Add<GameTitle>("m_fadeIn", Fade<FadeIn>("FadeIn", "NextScene", StartType.Passive), "m_rightLength", 2f);
					break;
				case "GameStoryScene":
					Button story = Area("Story", "None");
					story.Option = TouchableOption.DragOut;
					story.m_dragType = DragType.SameObject;
					story.DragOutTarget = s_root;
					story.DragOutAction = "DragPrologue";
					GameObject next = Btn("Next", "NextScene").gameObject;
					next.active = false;
					// the cuts slide 50 a frame and stop within 10 of a cut: their width is a multiple of 50
					Transform cuts = Node("Cuts", s_root, Vector3.zero).transform;
					List<GameObject> cutList = new List<GameObject>();
					for (int i = 0; i < 3; i++)
						cutList.Add(PlayScene.Img("Cut" + (i + 1), cuts, new Vector3(i * 1000f, 0f, 10f), 1000f, 720f).gameObject);
					Add<GameStoryScene>("m_width", 1000f, "m_storyCutList", cutList, "m_storyCurParent", cuts, "m_menuButton", next);
					break;
				case "GameMenu":
					Buttons("Play", "ClickPlayButton", "Option", "GoToGameOption", "Inventory", "GoToInventory", "Story", "GoToStoryScene", "Back", "ClickBackButton", "HomePage", "OpenHomePage");
					// nothing in the menu's script opens the category select: this button asks Main for it
					Btn("Category", "SetChangeScene", "GameSelectLevel").Target = GameObject.Find("GameApplication").transform;
					Add<GameMenu>("m_player", Model("girl"), "m_bestTime", Text("BestTime"), "m_milliSecond", Text("MilliSecond"));
					break;
				case "GameOption":
					Buttons("Back", "GotoMenu", "ResetData", "ClickResetData", "Credits", "GoToCredits");
					Add<GameOption>("m_bgm", Check("BGM", "ToggleBGM"), "m_sound", Check("Sound", "ToggleSound"), "m_vibration", Check("Vibration", "ToggleVibration"));
					break;
				case "GameCredits":
					Buttons("Back", "GoToOption");
					Add<GameCredits>();
					break;
				case "GameInventory":
					Buttons("Back", "GoToMenu", "Zoom", "GoToZoomScene", "Play", "SendPlayMessageBox", "Shop", "GoToCashShop");
					foreach (string tab in new[] { "Accessory", "Hair", "Body", "Leg" })
						Btn(tab, "ChangeTab", tab);
					List<SlotInfo> slots = new List<SlotInfo>();
					for (int i = 1; i <= 6; i++)
					{
						Button slot = Btn("Slot" + i, "None");
						slots.Add(new SlotInfo { button = slot, itemImageObject = slot.ImageObject, closeImageObject = PlayScene.Img("Lock", slot.transform, new Vector3(0f, 0f, -1f), 120f, 60f).gameObject });
					}
					Add<GameInventory>("m_player", Model("girl"), "m_pet", Model("pet"), "m_coin", Text("Coin"), "m_slotList", slots);
					break;
				case "GameZoom":
					Buttons("Back", "GoToInventory");
					Add<GameZoom>("m_player", Model("girl"));
					break;
				case "GameCashShop":
					foreach (string coin in new[] { "30", "70", "110", "150" })
						Btn("Coin" + coin, "ClickCoin_" + coin);
					Buttons("Back", "ClickBackButton");
					Add<GameCashShop>();
					break;
				case "GameModeSelect":
					Buttons("FreePlay", "ClickFreeplayButton", "Survival", "ClickSurvivalButton", "Back", "GoToMenu", "Shop", "GoToCashShop");
					Add<GameModeSelect>("m_player", Model("girl"), "m_pet", Model("pet"), "m_timeText", Text("BestTime"), "m_millisecond", Text("MilliSecond"), "m_coin", Text("Coin"));
					break;
				case "GameSelectLevel":
					Buttons("Accessory", "ClickAccessory", "Hair", "ClickHair", "Leg", "ClickLeg", "Body", "ClickBody", "Back", "GoToGameMenu");
					Add<GameSelectLevel>();
					break;
				case "GameRewardScene":
					GameObject box = Node("Box", s_root, Vector3.zero);
					UnityHost.AddClip(box.AddComponent<Animation>(), "Take 001", 1f, false);
					Add<GameRewardScene>("m_box", box, "m_effect", ObjectAssets.Effect("Effect", s_root), "m_coinText", Text("Coin"));
					break;
			}
		}

		// the cameras (the UI one with the touch device) and the HUD with HUDScale, as every scene has them
		internal static GameObject Cameras(Vector3 mainCamera)
		{
			GameObject camera = Node("UI Camera", null, new Vector3(-640f, -360f, -10f));
			camera.AddComponent<TouchDevice>().m_camera = camera.AddComponent<Camera>();
			camera = Node("Main Camera", null, mainCamera);
			camera.AddComponent<Camera>();
			s_hud = Node("HUD", null, Vector3.zero).transform;
			s_hud.gameObject.AddComponent<HUDScale>();
			return camera;
		}

		internal static Transform Hud { get { return s_hud; } }

		// fields given as name, value, name, value ... set as the scene file sets them
		internal static T Set<T>(T target, params object[] fields)
		{
			for (int i = 0; i < fields.Length; i += 2)
				ObjectAssets.Set(target, (string)fields[i], fields[i + 1]);
			return target;
		}

		// the scene's script, added once its fields' objects exist
		static void Add<T>(params object[] fields) where T : Scene
		{
			Set(s_root.gameObject.AddComponent<T>(), fields);
		}

		static GameObject Node(string name, Transform parent, Vector3 position)
		{
			return ObjectAssets.Node(name, parent, position);
		}

		// the next free place on the HUD, five controls a row
		static Vector3 Place()
		{
			int n = s_count++;
			return new Vector3(-500f + n % 5 * 200f, 250f - n / 5 * 100f, 0f);
		}

		static Button Btn(string name, string action, string parameter = "")
		{
			return PlayScene.Btn(name, s_hud, Place(), s_root, action, parameter);
		}

		// pairs of button name, action
		static void Buttons(params string[] pairs)
		{
			for (int i = 0; i < pairs.Length; i += 2)
				Btn(pairs[i], pairs[i + 1]);
		}

		// a touch area over the whole screen, behind the other controls
		static Button Area(string name, string action)
		{
			Button area = PlayScene.Btn(name, s_hud, new Vector3(-540f, -360f, 50f), s_root, action, "");
			Set(area.ImageObject.GetComponent<Image>(), "rect", new Rect(0f, 0f, 1080f, 720f));
			return area;
		}

		static CheckBox Check(string name, string action)
		{
			CheckBox box = Node(name, s_hud, Place()).AddComponent<CheckBox>();
			box.ImageObject = PlayScene.Img("Image", box.transform, Vector3.zero, 120f, 60f).gameObject;
			box.ReactionType = ReactionType.ButtonUp;
			box.Target = s_root;
			box.Action = action;
			box.m_checkedImage = (GameObject)Resources.Load("ui/check");
			return box;
		}

		static TextMesh Text(string name)
		{
			return PlayScene.Text(name, s_hud, new Vector3(300f, -300f, 0f), "");
		}

		static T Fade<T>(string name, string action, StartType start) where T : Fade
		{
			T fade = PlayScene.Img(name, s_hud, new Vector3(-540f, -360f, -20f), 1080f, 720f).gameObject.AddComponent<T>();
			return Set(fade, "m_fadeTime", 2f, "m_eventComponent", s_root, "m_action", action, "m_fadeType", null == action ? FadeType.None : FadeType.Action, "m_startType", start);
		}

		// a prefab instance placed in the scene, as the scene file holds the player and the pet models
		static GameObject Model(string name)
		{
			GameObject model = (GameObject)Object.Instantiate(Resources.Load("object/" + name));
			model.transform.parent = s_root;
			return model;
		}
	}
}
