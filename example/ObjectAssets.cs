/*
 * Builds each prefab under "object/" as an in-memory placeholder: the player, the pet, six
 * monsters, two bullets and two items. Register calls one builder per prefab, and each builder
 * takes the same path: Asset creates and registers the object, components are added, and private
 * fields are filled by reflection through Set. Clip adds a clip to the object's Animation and
 * returns a UnitAni naming it, so each m_aniList describes clips that really exist. Node, Effect
 * and Set are also used by the scene builders.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	// The prefabs under Resources/object (the player, the pet, the monsters, bullets, effects, items), as blank
	// placeholders holding just the components and references the game's code reaches.
	public static class ObjectAssets
	{
		// The player's bones (BoneBase); item models name these in their BoneName lists.
		internal static readonly string[] Bones = { "Bip01", "Bip01 Pelvis", "Bip01 Spine", "Bip01 Head", "Bip01 L Hand", "Bip01 R Hand" };
		static readonly int[] s_boneParents = { -1, 0, 1, 2, 2, 2 };
		/// <summary>
		/// Used both as the dead clip's length and as m_deadAnimationTime, so the two always agree.
		/// </summary>
		const float DeadTime = 1.5f;
		static readonly string[] s_monsters = { "zombie", "funkyhairzombie", "capzombie", "luxuryzombie", "kingzombie", "zombiequeen" };

		public static void Register()
		{
			Girl();
			Pet();
			for (int i = 0; i < s_monsters.Length; i++)
				Monster(s_monsters[i], (UnitKind)(i + 1));
			Bullet("bullet");
			Bullet("powerbullet");
			PlayItem(ItemKind.Shoes);
			PlayItem(ItemKind.Gun);
		}

		// registered before its scripts are added, so that they wake only in the copies the game makes
		static GameObject Asset(string name)
		{
			GameObject go = new GameObject(name);
			UnityHost.RegisterAsset("object/" + name, go);
			return go;
		}

		// The player: attack clips fire Attack(Right/Left), which is how shooting happens.
		static void Girl()
		{
			GameObject go = Asset("girl");
			go.layer = (int)GameLayer.Player;
			Player player = go.AddComponent<Player>();
			go.AddComponent<PartsSystem>();
			go.AddComponent<CapsuleCollider>();
			Set(player, "m_speed", 5f);
			Set(player, "m_class", UnitClass.Human);
			Set(player, "m_stateManager", go.GetComponent<StateManager>());

			List<Transform> bones = new List<Transform>();
			for (int i = 0; i < Bones.Length; i++)
				bones.Add(Node(Bones[i], 0 == i ? go.transform : bones[s_boneParents[i]], Vector3.zero).transform);
			BoneBase boneBase = go.AddComponent<BoneBase>();
			// The root is set before SetBoneBase runs, and by then every bone in Bones exists.
			Set(boneBase, "m_root", bones[0]);
			boneBase.SetBoneBase();
			// Pass 0 builds "left" on bones[4] ("Bip01 L Hand"), and pass 1 builds "right" on
			// bones[5]. The field names are composed from the side, e.g. m_leftGun, m_leftGunPoint
			// and m_leftEffect. The gun sits 0.3 ahead of the hand, and its point sits 0.5 further
			// ahead.
			for (int i = 0; i < 2; i++)
			{
				string side = 0 == i ? "left" : "right";
				Transform gun = Node(side + "Gun", bones[4 + i], new Vector3(0f, 0f, 0.3f)).transform;
				Set(player, "m_" + side + "Gun", gun);
				Set(player, "m_" + side + "GunPoint", Node(side + "GunPoint", gun, new Vector3(0f, 0f, 0.5f)).transform);
				Set(player, "m_" + side + "Effect", Effect(side + "Effect", gun));
			}

			List<UnitAni> anis = new List<UnitAni>();
			Animation anim = go.GetComponent<Animation>();
			foreach (AniState state in new[] { AniState.Idle, AniState.Walk, AniState.Dead })
				anis.Add(Clip(anim, state, "iu_player_" + state.ToString().ToLower(), 1f, state != AniState.Dead));
			foreach (AniState state in new[] { AniState.Attack, AniState.StandAttack, AniState.RightWalkAttack, AniState.LeftWalkAttack, AniState.BackWalkAttack })
				anis.Add(Clip(anim, state, "iu_player_" + state.ToString().ToLower(), 0.3f, true, 0.1f, HandType.Right, 0.25f, HandType.Left));
			// The clips iu_player_emotion_001 to _021 exist only on the Animation. They are not
			// added to anis, so UnitAnimation has no state for them.
			for (int i = 1; i <= 21; i++)
				Clip(anim, AniState.None, string.Format("iu_player_emotion_{0:000}", i), 2f, false);
			Set(go.GetComponent<UnitAnimation>(), "m_aniList", anis);
		}

		static void Pet()
		{
			GameObject go = Asset("pet");
			go.AddComponent<Pet>();
			go.AddComponent<UnitAnimation>();
			Set(go.GetComponent<Pet>(), "m_speed", 4f);
			Animation anim = go.GetComponent<Animation>();
			List<UnitAni> anis = new List<UnitAni> { Clip(anim, AniState.Idle, "don_iupet_idle_001", 1f, true), Clip(anim, AniState.Walk, "don_iupet_walk_001", 1f, true) };
			// Like the player's emotions, these clips stay off the state list.
			foreach (string name in new[] { "bark", "jump", "roundturn", "waterdusting" })
				Clip(anim, AniState.None, "don_iupet_" + name + "_001", 1.5f, false);
			Set(go.GetComponent<UnitAnimation>(), "m_aniList", anis);
		}

		// A monster of the monster table (the queen is the boss); its dead clip's length is the time its body stays.
		static void Monster(string name, UnitKind kind)
		{
			GameObject go = Asset(name);
			go.layer = (int)GameLayer.Enemy;
			Zombie zombie = go.AddComponent<Zombie>();
			go.AddComponent<CapsuleCollider>();
			Set(zombie, "m_unitKind", kind);
			// Any kind at or above KingZombie counts as a boss.
			Set(zombie, "m_class", kind >= UnitKind.KingZombie ? UnitClass.Boss : UnitClass.Monster);
			Set(zombie, "m_stateManager", go.GetComponent<StateManager>());
			Set(zombie, "m_naviAI", go.GetComponent<NaviAI>());
			// The strike effect's anchor is a child named "Bip01 Head", 1.6 above the monster's
			// origin.
			Set(zombie, "m_strikeEffectTransform", Node("Bip01 Head", go.transform, new Vector3(0f, 1.6f, 0f)).transform);
			if (UnitKind.ZombieQueen == kind)
				Set(zombie, "m_passiveEffect", Effect("PassiveEffect", go.transform));

			Animation anim = go.GetComponent<Animation>();
			List<UnitAni> anis = new List<UnitAni>();
			foreach (AniState state in new[] { AniState.Idle, AniState.Walk, AniState.Run, AniState.Attack })
				anis.Add(Clip(anim, state, name + "_" + state.ToString().ToLower(), 1f, true));
			anis.Add(Clip(anim, AniState.Spawn, name + "_spawn", 2.3f, false));
			anis.Add(Clip(anim, AniState.Strike, name + "_strike", 0.2f, false));
			anis.Add(Clip(anim, AniState.Dead, name + "_dead", DeadTime, false));
			Set(zombie, "m_deadAnimationTime", DeadTime);
			Set(go.GetComponent<UnitAnimation>(), "m_aniList", anis);
		}

		static void Bullet(string name)
		{
			GameObject go = Asset(name);
			go.layer = 16;
			Set(go.AddComponent<Bullet>(), "m_speed", 20f);
			// The collider is long along z, the axis the bullet points along.
			go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 2f);
		}

		// The shoes and gun items: picked up by touch, with the marker the HUD shows while the item is off screen.
		static void PlayItem(ItemKind kind)
		{
			// The lowercased enum names give "item_shoes" and "item_gun".
			GameObject go = Asset("item_" + kind.ToString().ToLower());
			Item item = go.AddComponent<Item>();
			go.AddComponent<BoxCollider>();
			Set(item, "m_lifeTime", 10f);
			Set(item, "m_itemKind", kind);
			// The marker is a text node showing the enum name, and the item keeps its GameObject.
			Set(item, "m_itemImage", PlayScene.Text("ItemMarker", go.transform, Vector3.zero, kind.ToString()).gameObject);
			Set(item, "m_effect", Effect("Effect", go.transform));
		}

		// a clip of that length; events come in pairs (time, hand) and call Attack(hand)
		static UnitAni Clip(Animation anim, AniState state, string name, float length, bool loop, params object[] events)
		{
			// Events are read in pairs, so an odd trailing element is ignored. For the attack
			// clips, four events become (0.1, "Attack", Right) and (0.25, "Attack", Left). Each
			// time must be a boxed float, or the cast throws.
			var calls = new (float, string, object)[events.Length / 2];
			for (int i = 0; i < calls.Length; i++)
				calls[i] = ((float)events[2 * i], "Attack", events[2 * i + 1]);
			UnityHost.AddClip(anim, name, length, loop, calls);
			UnitAni ani = new UnitAni();
			Set(ani, "state", state);
			Set(ani, "name", name);
			return ani;
		}

		internal static ParticleElement Effect(string name, Transform parent)
		{
			GameObject go = Node(name, parent, Vector3.zero);
			// Every effect starts inactive, as a child of its parent.
			go.active = false;
			return go.AddComponent<ParticleElement>();
		}

		internal static GameObject Node(string name, Transform parent, Vector3 localPosition)
		{
			GameObject go = new GameObject(name);
			// The parent is set first, so the position is relative to it. With a null parent, the
			// node is at the root and the local position is its world position.
			go.transform.parent = parent;
			go.transform.localPosition = localPosition;
			return go;
		}

		internal static void Set(object target, string field, object value)
		{
			// The loop climbs the base types because GetField on a derived type does not return
			// private fields declared in its bases. The most derived match wins. A missing name
			// throws MissingFieldException, and a value of the wrong type makes SetValue throw.
			for (System.Type type = target.GetType(); null != type; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (null != info)
				{
					info.SetValue(target, value);
					return;
				}
			}
			throw new System.MissingFieldException(target.GetType().Name, field);
		}
	}
}
