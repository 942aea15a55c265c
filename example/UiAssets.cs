using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	// The prefabs under Resources/scene, ui, sound, materials and item as blank placeholders holding just the components
	// and references the game's code reaches. Names come from the code and the tables (messagebox, item).
	public static class UiAssets
	{
		static readonly string[] s_sounds = { "bgm_ci", "bgm_title", "bgm_prologue", "bgm_map", "bgm_boss", "bgm_stageclear", "bgm_stagefail", "bgm_reward",
			"screen", "buttonclick", "item_equip", "item_get", "gamestart", "pickup_gold", "openbox", "attack", "pc_walk", "pc_dead", "mc_damage",
			"zombie_appear", "zombie_eat", "zombie_dead", "funkyhairzombie_dead", "capzombie_dead", "womanzombie_dead", "kingzombie_dead", "queenzombie_dead" };
		static readonly string[] s_images = { "check", "success", "button_retry", "button_back", "button_menu", "button_resume", "button_shop",
			"text_gameplay", "text_missionfail", "text_missionsuccess", "text_newrecord", "text_pause", "text_gamequit", "text_resetdata",
			"text_notenoughcoin", "text_purchasecompleted", "text_purchasefailed" };

		public static void Register()
		{
			Asset("scene/GameApplication").AddComponent<Main>();
			// the music loops; an effect is a second long
			foreach (string name in s_sounds)
				UnityHost.AddClip(Asset("sound/" + name).AddComponent<AudioSource>(), 1f, name.StartsWith("bgm"));
			foreach (string name in s_images)
				Scenes.Set(Asset("ui/" + name).AddComponent<Image>(), "rect", new Rect(0f, 0f, 120f, 60f));
			Box("MessageBox_SingleButton", false);
			foreach (string name in new[] { "MessageBox_DoubleButton", "PurchaseItemBox_3coin", "PurchaseItemBox_5coin", "PurchaseItemBox_7coin", "PurchaseItemBox_9coin", "PackageItemBox", "MessageBoxCash_01", "MessageBoxCash_02", "MessageBoxCash_03", "MessageBoxCash_04" })
				Box(name, true);
			foreach (string name in new[] { "item_icon", "font_red" })
				UnityHost.RegisterAsset("materials/" + name, new Material());
			// the item models bind to the player's bones by name (BoneName on the model, BoneBase on the player)
			foreach (string type in new[] { "accessory", "hair", "leg", "body" })
				for (int i = 1; i <= 6; i++)
				{
					GameObject item = Asset("item/model_" + type + "_0" + i);
					item.AddComponent<SkinnedMeshRenderer>();
					Scenes.Set(item.AddComponent<BoneName>(), "m_boneNames", new List<string>(ObjectAssets.Bones));
				}
		}

		// registered before its scripts are added, so that they wake only in the copies the game makes
		static GameObject Asset(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			UnityHost.RegisterAsset(path, go);
			return go;
		}

		// a message box in front of the scene's controls: its buttons close it unless the game wires them
		static void Box(string name, bool hasNo)
		{
			GameObject go = Asset("ui/" + name);
			go.transform.localPosition = new Vector3(-300f, -100f, -50f);
			MessageBoxUI box = go.AddComponent<MessageBoxUI>();
			Scenes.Set(box, "m_buttonType", hasNo ? MessageBoxType.DoubleButton : MessageBoxType.SingleButton,
				"m_baseFrame", ObjectAssets.Node("Frame", go.transform, new Vector3(100f, 100f, 0f)),
				"m_imageReceiver", PlayScene.Img("Receiver", go.transform, new Vector3(300f, 100f, 0f), 100f, 100f),
				"m_messageOkButton", PlayScene.Btn("Yes", go.transform, Vector3.zero, box, "Destroy", ""),
				"m_messageNoButton", hasNo ? PlayScene.Btn("No", go.transform, new Vector3(300f, 0f, 0f), box, "Destroy", "") : null);
		}
	}
}
