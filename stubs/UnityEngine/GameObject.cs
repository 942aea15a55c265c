// Stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_self = true, m_keep, m_asset;

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_go = this;
			m_components.Add(m_transform);
			Engine.Add(this);
			Engine.Add(m_transform);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		/// <summary>
		/// The layer is a plain stored int in this stub, with no range check, whereas Unity accepts
		/// only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Unity 4: reading 'active' answers activeInHierarchy, setting it sets the object's own flag.
		public bool active
		{
			get { return Engine.Live(this, false); }
			set { m_self = value; Engine.Refresh(this); Physics.Leave(this); }
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in Engine.Tree(this)) g.m_self = state;
			Engine.Refresh(this);
			Physics.Leave(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in m_components) if (c is T t) return t;
			return null;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = this;
			m_components.Add(c);
			Engine.Add(c);
			if (c is MonoBehaviour) Engine.Refresh(this);
			return c;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject g in Engine.Tree(this))
				if (g.active) foreach (Component c in g.m_components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.s_objects) if (g.name == name && Engine.Live(g, true)) return g;
			return null;
		}

		public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }

		internal void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (active)
				foreach (Component c in m_components.ToArray())
					if (c is MonoBehaviour && !c.m_destroyed) received |= Engine.Invoke(c, methodName, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go.m_transform; } }
		public override string name { get { return m_go.name; } set { m_go.name = value; } }
		public Animation animation { get { return m_go.GetComponent<Animation>(); } }
		public Renderer renderer { get { return m_go.GetComponent<Renderer>(); } }
		public Camera camera { get { return m_go.GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }

		public void SendMessage(string methodName) { m_go.Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_go.Send(methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.Send(methodName, value, true, options); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; if (this is MonoBehaviour) Engine.Refresh(m_go); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_on, m_started;
	}
}
