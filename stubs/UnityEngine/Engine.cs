// Stand-in for the Unity engine: the engine's inner workings (scene lists, lifecycle, messages, cloning, frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Component> s_components = new List<Component>();
		internal static List<Object> s_destroyQueue = new List<Object>();
		internal static int s_loading;
		internal static string s_pendingLevel;
		static double s_fixedTime;
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly object Skip = new object();
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Add(GameObject g) { s_objects.Add(g); }
		internal static void Add(Component c) { s_components.Add(c); }

		internal static List<GameObject> Tree(GameObject g)
		{
			List<GameObject> list = new List<GameObject> { g };
			for (int i = 0; i < list.Count; i++) foreach (Transform t in list[i].m_transform.m_children) list.Add(t.m_go);
			return list;
		}

		// active in hierarchy (and, when scene is true, part of the loaded scene rather than an asset)
		internal static bool Live(GameObject g, bool scene)
		{
			if (g.m_destroyed) return false;
			for (Transform t = g.m_transform; ; t = t.m_parent)
			{
				if (!t.m_go.m_self) return false;
				if (t.m_parent == null) return !scene || !t.m_go.m_asset;
			}
		}

		internal static bool InScene(GameObject g)
		{
			Transform t = g.m_transform;
			while (t.m_parent != null) t = t.m_parent;
			return !t.m_go.m_asset;
		}

		internal static bool On(Component c) { return !c.m_destroyed && Live(c.m_go, true) && (!(c is Behaviour b) || b.enabled); }

		static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objects)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects) foreach (Component c in g.m_components) if (c is MonoBehaviour m) list.Add(m);
			return list;
		}

		internal static void Refresh(GameObject g) { Refresh(Scripts(Tree(g))); }

		// brings OnDisable / Awake / OnEnable up to date with the active and enabled states
		internal static void Refresh(List<MonoBehaviour> list)
		{
			if (s_loading > 0) return;
			foreach (MonoBehaviour m in list) if (m.m_on && !On(m)) { m.m_on = false; Call(m, "OnDisable"); }
			foreach (MonoBehaviour m in list)
			{
				if (m.m_destroyed || !Live(m.m_go, true)) continue;
				if (!m.m_awoken) { m.m_awoken = true; Call(m, "Awake"); }
				if (!m.m_on && On(m)) { m.m_on = true; Call(m, "OnEnable"); }
			}
		}

		internal static void RefreshAll()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in s_components.ToArray()) if (c is MonoBehaviour m) list.Add(m);
			Refresh(list);
		}

		#region Messages
		static MethodInfo[] Methods(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Declared))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length < 2) list.Add(m);
			return s_methods[(type, name)] = list.ToArray();
		}

		static bool Fits(Type t, ref object arg)
		{
			if (arg == null) return !t.IsValueType;
			if (t.IsInstanceOfType(arg)) return true;
			if (!(arg is IConvertible) || arg is string) return false;
			try { arg = t.IsEnum ? Enum.ToObject(t, arg) : Convert.ChangeType(arg, t); return true; }
			catch (Exception) { return false; }
		}

		// calls the most derived method of that name (one parameter taking the value first, else none)
		internal static bool Invoke(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo[] methods = Methods(c.GetType(), name);
			MethodInfo chosen = null;
			object[] args = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				object a = arg;
				if (hasArg && ps.Length == 1 && Fits(ps[0].ParameterType, ref a)) { chosen = m; args = new[] { a }; break; }
			}
			if (chosen == null) chosen = Array.Find(methods, m => m.GetParameters().Length == 0);
			if (chosen == null) return false;
			try { chosen.Invoke(c, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		internal static void Safe(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.Report("Exception: " + e); }
		}

		internal static void Call(Component c, string name) { Safe(() => Invoke(c, name, null, false)); }
		internal static void Send(GameObject g, string name, object arg, SendMessageOptions options) { Safe(() => g.Send(name, arg, true, options)); }
		#endregion

		#region Instantiate
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.m_go;
			if (src == null)
			{
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> tree = Tree(src);
			foreach (GameObject g in tree)
			{
				GameObject n = (GameObject)g.Copy();
				n.m_components = new List<Component>();
				n.m_keep = n.m_asset = false;
				map[g] = n;
				s_objects.Add(n);
				foreach (Component c in g.m_components)
				{
					Component k = (Component)Activator.CreateInstance(c.GetType(), true);
					map[c] = k;
					n.m_components.Add(k);
					s_components.Add(k);
				}
				n.m_transform = (Transform)map[g.m_transform];
			}
			foreach (GameObject g in tree) foreach (Component c in g.m_components) CopyFields(c, map[c], map);
			GameObject root = (GameObject)map[src];
			root.name = src.name + "(Clone)";
			root.m_transform.m_parent = null;
			root.m_transform.localPosition = src.m_transform.position;
			root.m_transform.localRotation = src.m_transform.rotation;
			List<MonoBehaviour> scripts = Scripts(Tree(root));
			foreach (MonoBehaviour m in scripts) m.m_awoken = m.m_on = m.m_started = false;
			Refresh(scripts);
			return (Object)map[original];
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					// Every instance field is copied here, including private fields without
					// [SerializeField] and fields marked [NonSerialized]. Unity's Instantiate
					// copies only serialized fields and leaves the rest at their initial values.
					object v = CopyValue(f.GetValue(from), map);
					if (v != Skip) f.SetValue(to, v);
				}
		}

		// references inside the clone go to the clone; lists, arrays and [Serializable] objects are copied;
		// other plain objects are not serialized by Unity, so the clone keeps its own initial value
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object u) return map.TryGetValue(u, out object m) ? m : u;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Element(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Element(e, map));
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
			{
				object n = t.GetConstructor(Declared, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map);
				return n;
			}
			return Skip;
		}

		static object Element(object e, Dictionary<object, object> map)
		{
			object v = CopyValue(e, map);
			return v == Skip ? e : v;
		}
		#endregion

		#region Destroy
		internal static void Destroy(Object o, bool now)
		{
			if (o == null) return;
			if (now) DestroyNow(o);
			else if (!s_destroyQueue.Contains(o)) s_destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.m_destroyed) return;
			if (o is GameObject g)
			{
				List<GameObject> tree = Tree(g);
				List<MonoBehaviour> scripts = Scripts(tree);
				foreach (MonoBehaviour m in scripts) if (m.m_on) { m.m_on = false; Call(m, "OnDisable"); }
				foreach (MonoBehaviour m in scripts) if (m.m_awoken) Call(m, "OnDestroy");
				g.m_transform.m_parent?.m_children.Remove(g.m_transform);
				g.m_transform.m_parent = null;
				foreach (GameObject d in tree)
				{
					d.m_destroyed = true;
					foreach (Component c in d.m_components) c.m_destroyed = true;
				}
			}
			else if (o is Component c)
			{
				// Destroying a Transform is silently ignored here; Unity also refuses but logs an
				// error.
				if (c is Transform) return;
				if (c is MonoBehaviour m)
				{
					if (m.m_on) { m.m_on = false; Call(m, "OnDisable"); }
					if (m.m_awoken) Call(m, "OnDestroy");
				}
				c.m_go.m_components.Remove(c);
				c.m_destroyed = true;
			}
			else o.m_destroyed = true;
		}
		#endregion

		#region Frames and scenes
		internal static void LoadNow(string name)
		{
			foreach (GameObject g in s_objects.ToArray())
				if (!g.m_destroyed && g.m_transform.m_parent == null && !g.m_asset && !g.m_keep) DestroyNow(g);
			Compact();
			s_loading++;
			try { UnityHost.SceneLoader?.Invoke(name); }
			finally { s_loading--; }
			RefreshAll();
		}

		static void Pass(string name)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in s_components.ToArray()) if (c is MonoBehaviour m && On(m)) list.Add(m);
			if (name != "LateUpdate")
				foreach (MonoBehaviour m in list) if (!m.m_started && On(m)) { m.m_started = true; Call(m, "Start"); }
			foreach (MonoBehaviour m in list) if (m.m_started && On(m)) Call(m, name);
		}

		internal static void Step(float seconds)
		{
			Input.BeginFrame();
			float scaled = seconds * Time.timeScale;
			if (Time.timeScale > 0f)
			{
				s_fixedTime += scaled;
				// The number of fixed steps per frame has no limit here, so a long frame runs as
				// many FixedUpdate passes as fit, whereas Unity caps the catch-up with
				// Time.maximumDeltaTime.
				while (s_fixedTime >= Time.fixedDeltaTime - 1e-5)
				{
					s_fixedTime -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Pass("FixedUpdate");
					Physics.Check();
				}
			}
			Time.deltaTime = scaled;
			Pass("Update");
			foreach (Component c in s_components.ToArray())
				if (On(c))
				{
					if (c is NavMeshAgent agent) Safe(() => agent.Move(scaled));
					else if (c is Animation animation) Safe(() => animation.Advance(scaled));
					else if (c is AudioSource audio) audio.Advance(seconds);
				}
			Pass("LateUpdate");
			Physics.Track();
			while (s_destroyQueue.Count > 0)
			{
				Object[] list = s_destroyQueue.ToArray();
				s_destroyQueue.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Compact();
			if (s_pendingLevel != null)
			{
				string level = s_pendingLevel;
				s_pendingLevel = null;
				LoadNow(level);
			}
			Input.EndFrame();
		}

		static void Compact()
		{
			s_objects.RemoveAll(g => g.m_destroyed);
			s_components.RemoveAll(c => c.m_destroyed);
		}

		internal static void Reset()
		{
			foreach (GameObject g in s_objects.ToArray()) if (g.m_transform.m_parent == null) DestroyNow(g);
			s_objects.Clear();
			s_components.Clear();
			s_destroyQueue.Clear();
			s_pendingLevel = null;
			s_fixedTime = 0;
		}
		#endregion
	}
}
