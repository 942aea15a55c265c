/*
 * Builds a GamePlay scene in code. Scenes.Cameras supplies the cameras and the HUD, a
 * ParticleManager gets pooled effects, and a root named after the scene carries GamePlay,
 * InputManager and StageEvent. The HUD's texts, life icons, buttons and joysticks are built next,
 * and their references are written into GamePlay's private fields in one Scenes.Set call. Each
 * button sends its Action string and parameter to its target when released. Img, Text and Btn are
 * shared with Scenes and UiAssets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	// The play scenes GamePlay1-3 as their scene files hold them: the stage root with GamePlay and its parts, the cameras,
	// the HUD with the joysticks, buttons, texts and life images GamePlay reads, the effects and the ParticleManager.
	public static class PlayScene
	{
		public static void Build(string sceneName)
		{
			// the camera looks down at the player from above and behind, where InputManager keeps it
			GameObject mainCamera = Scenes.Cameras(new Vector3(0f, 12f, -8f));
			// LookRotation(-position) aims the camera at the origin: from (0, 12, -8) it looks
			// along (0, -12, 8).
			mainCamera.transform.rotation = Quaternion.LookRotation(-mainCamera.transform.position);
			Transform hud = Scenes.Hud;
			Transform particles = Node("ParticleManager", null, Vector3.zero).transform;
			particles.gameObject.AddComponent<ParticleManager>();
			// Steps through ParticleType in enum order from BulletMark to DeadBlood. Each type
			// gets four inactive effects named after it, each with a one-second life.
			for (ParticleType type = ParticleType.BulletMark; type <= ParticleType.DeadBlood; type++)
				for (int i = 0; i < 4; i++)
					Scenes.Set(ObjectAssets.Effect(type.ToString(), particles), "m_lifeTime", 1f);

			GameObject root = Node(sceneName, null, Vector3.zero);
			GamePlay play = root.AddComponent<GamePlay>();
			// the stage's bounds, a box under the ground where nothing meets it, keep the camera's view inside
			BoxCollider stage = Node("Stage", root.transform, new Vector3(0f, -10f, 0f)).AddComponent<BoxCollider>();
			stage.size = new Vector3(60f, 1f, 60f);
			// Scenes.Set returns its target, so the scroll can go straight into InputManager's
			// fields.
			CameraScroll scroll = Scenes.Set(mainCamera.AddComponent<CameraScroll>(), "cameraBounds", stage);
			InputManager input = Scenes.Set(root.AddComponent<InputManager>(), "m_cameraScroll", scroll, "m_cameraIntervals", 8f);
			Scenes.Set(root.GetComponent<UnitEditor>(), "m_bossMonsterName", "zombiequeen");
			ParticleElement fail = ObjectAssets.Effect("MissionFailEffect", root.transform);
			fail.transform.localPosition = new Vector3(0f, 1f, 0f);
			Transform best = Node("BestTime", hud, new Vector3(0f, 280f, 0f)).transform;
			Text("BestTimeLabel", best, new Vector3(-80f, 0f, 0f), "BEST");
			List<Image> lifes = new List<Image>();
			for (int i = 0; i < 5; i++)
			{
				// Life1 to Life5 sit 40 apart at x = -500, -460, -420, -380 and -340.
				GameObject life = Text("Life" + (i + 1), hud, new Vector3(-500f + i * 40f, 300f, 0f), "♥").gameObject;
				lifes.Add(Scenes.Set(life.AddComponent<Image>(), "rect", new Rect(0f, 0f, 32f, 32f)));
			}
			Btn("Pause", hud, new Vector3(460f, 290f, 0f), play, "GamePause", "");
			GameObject levels = Node("SelectLevel", hud, Vector3.zero);
			string[] levelNames = { "Easy", "Normal", "Hard" };
			// Easy, Normal and Hard send SelectGameMode with "1", "2" and "3". Wanted sends "4"
			// and the tutorial sends "5".
			for (int i = 0; i < 3; i++)
				Btn(levelNames[i], levels.transform, new Vector3(-250f + i * 190f, 0f, -2f), play, "SelectGameMode", (i + 1).ToString());
			GameObject tutorial = Btn("TutorialStart", hud, new Vector3(-60f, 0f, -2f), play, "SelectGameMode", "5").gameObject;
			GameObject wanted = Btn("Wanted", hud, new Vector3(-60f, -60f, -2f), play, "SelectGameMode", "4").gameObject;
			// These panels are hidden only after they are built, while GamePlay's fields still
			// reference them.
			foreach (GameObject hidden in new[] { levels, tutorial, wanted })
				hidden.SetActiveRecursively(false);
			// The arguments are name/value pairs. Any misspelled name makes ObjectAssets.Set
			// throw.
			Scenes.Set(play, "m_playerName", "girl", "m_stageEvent", root.AddComponent<StageEvent>(), "m_inputManager", input,
				"m_shoesAura", ObjectAssets.Effect("ShoesAura", root.transform), "m_gunAura", ObjectAssets.Effect("GunAura", root.transform), "m_missionFailEffect", fail,
				"m_timeText", Text("Time", hud, new Vector3(-40f, 320f, 0f), "00:00"), "m_milliSecond", Text("MilliSecond", hud, new Vector3(40f, 320f, 0f), ".0"),
				"m_bestTime", Text("BestTimeText", best, Vector3.zero, "00:00.0"), "m_lifeImage", lifes,
				"m_skillButton", Btn("Skill", hud, new Vector3(460f, -150f, 0f), play, "ClickSkill", "").gameObject,
				"m_selectLevelUI", levels, "m_tutorialUI", tutorial, "m_wantedImage", wanted);

			Joystick move = Stick("MoveJoystick", hud, new Vector3(-520f, -330f, 0f), JoystickType.Move, input);
			Scenes.Set(play, "m_MoveJoystick", move, "m_RotationJoystick", Stick("RotationJoystick", hud, new Vector3(392f, -330f, 0f), JoystickType.Rotation, input));
			List<KeyElement> keys = new List<KeyElement>();
			KeyCode[] codes = { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow };
			for (int i = 0; i < codes.Length; i++)
				keys.Add(new KeyElement { key = codes[i], direction = (MoveDirection)(i % 4 + 1) });
			// KeyInput drives the move stick and reads its controller's transform as the centre.
			Scenes.Set(move.gameObject.AddComponent<KeyInput>(), "m_controllerCenter", move.m_controller.transform, "m_joystick", move, "m_keyElement", keys);
		}

		// touching the base's centre leaves the stick at rest; the controller sits there
		static Joystick Stick(string name, Transform parent, Vector3 position, JoystickType type, InputManager input)
		{
			GameObject go = Node(name, parent, position);
			Joystick stick = go.AddComponent<Joystick>();
			// The base's rect runs from (0, 0) to (128, 128), so its centre is (64, 64), where the
			// controller is placed, one unit nearer in z.
			stick.ImageObject = Img("Base", go.transform, Vector3.zero, 128f, 128f).gameObject;
			stick.m_controller = Img("Controller", go.transform, new Vector3(64f, 64f, -1f), 64f, 64f).gameObject;
			stick.m_virtualInput = go.AddComponent<VirtualInput>();
			foreach (InputStateType state in new[] { InputStateType.Horizontal, InputStateType.Vertical })
				stick.m_virtualInput.m_inputStateList.Add(new VirtualInputState { type = state });
			return Scenes.Set(stick, "m_inputManager", input, "m_type", type);
		}

		internal static Image Img(string name, Transform parent, Vector3 position, float width, float height)
		{
			// The rect starts at the node's position and extends by width and height.
			return Scenes.Set(Node(name, parent, position).AddComponent<Image>(), "rect", new Rect(0f, 0f, width, height));
		}

		internal static TextMesh Text(string name, Transform parent, Vector3 position, string text)
		{
			GameObject go = Node(name, parent, position);
			// The MeshRenderer is added before the TextMesh, whose text is then set by reflection.
			go.AddComponent<MeshRenderer>();
			return Scenes.Set(go.AddComponent<TextMesh>(), "text", text);
		}

		internal static Button Btn(string name, Transform parent, Vector3 position, Component target, string action, string parameter)
		{
			// A plain Button, for callers that need no subclass.
			return Btn<Button>(name, parent, position, target, action, parameter);
		}

		internal static T Btn<T>(string name, Transform parent, Vector3 position, Component target, string action, string parameter) where T : Button
		{
			T button = Node(name, parent, position).AddComponent<T>();
			// The image is 120 by 60. An empty parameter means the action takes none.
			button.ImageObject = Img("Image", button.transform, Vector3.zero, 120f, 60f).gameObject;
			button.ReactionType = ReactionType.ButtonUp;
			button.Target = target;
			button.Action = action;
			button.ActionParameter = parameter;
			return button;
		}

		static GameObject Node(string name, Transform parent, Vector3 position)
		{
			return ObjectAssets.Node(name, parent, position);
		}
	}
}
