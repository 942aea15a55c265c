// Stand-in for the Unity engine: Camera, renderers, meshes, materials, text, audio, animation, NavMeshAgent, Rigidbody.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// the first enabled camera, one named "Main Camera" preferred
		public static Camera mainCamera
		{
			get
			{
				Camera first = null;
				foreach (Component c in Engine.s_components)
					if (c is Camera cam && Engine.On(cam))
					{
						if (cam.name == "Main Camera") return cam;
						if (first == null) first = cam;
					}
				return first;
			}
		}

		public float aspect { get { return UnityHost.ScreenWidth / UnityHost.ScreenHeight; } }

		// one pixel is one world unit
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + position.x, p.y + position.y, position.z);
		}

		public float orthographicSize = 5f;

		// as an orthographic camera: the view is 2 * orthographicSize high and aspect times that wide, z is the distance ahead
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = orthographicSize;
			return transform.position + transform.rotation * new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, position.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public void RecalculateNormals() { }
		public void Optimize() { }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class TextAsset : Object
	{
		internal TextAsset(string name, byte[] bytes) { this.name = name; this.bytes = bytes; }
		public byte[] bytes { get; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	// plays nothing; keeps its playing state until its clip, unless it loops, has run its length
	public class AudioSource : Behaviour
	{
		internal float m_length;
		internal bool m_loop;
		float m_time;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; m_time = 0f; UnityHost.Played.Add(name); }
		public void Stop() { isPlaying = false; }

		// real time, as sound goes on while the game is paused
		internal void Advance(float seconds)
		{
			m_time += seconds;
			if (!m_loop && m_time >= m_length) isPlaying = false;
		}
	}

	public class Rigidbody : Component { }

	public class AnimationClip : Object
	{
		internal float m_length;
		internal bool m_loop;
		internal (float time, string function, object parameter)[] m_events;
	}

	public class Animation : Behaviour
	{
		internal List<AnimationClip> m_clips = new List<AnimationClip>();
		AnimationClip m_current;
		float m_time;

		public bool isPlaying { get { return m_current != null && (m_current.m_loop || m_time < m_current.m_length); } }

		// playing the clip that already plays goes on without restarting it
		public bool Play(string animation)
		{
			AnimationClip clip = m_clips.Find(c => c.name == animation);
			if (clip == null) { Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			if (clip != m_current || !isPlaying) { m_current = clip; m_time = 0f; }
			return true;
		}

		// events between the old and the new time call their function on the object
		internal void Advance(float deltaTime)
		{
			AnimationClip clip = m_current;
			if (!isPlaying) return;
			float from = m_time;
			m_time += deltaTime;
			if (clip.m_loop && clip.m_length > 0f)
			{
				while (m_time >= clip.m_length)
				{
					m_time -= clip.m_length;
					Fire(clip, from, clip.m_length, false);
					if (m_current != clip) return;
					from = 0f;
				}
				Fire(clip, from, m_time, false);
			}
			else Fire(clip, from, Math.Min(m_time, clip.m_length), m_time >= clip.m_length);
		}

		void Fire(AnimationClip clip, float from, float to, bool end)
		{
			foreach (var e in clip.m_events)
				if (e.time >= from && (e.time < to || end && e.time <= to)) Engine.Send(m_go, e.function, e.parameter, SendMessageOptions.RequireReceiver);
		}
	}

	// walks straight to its destination at its speed
	public class NavMeshAgent : Behaviour
	{
		Vector3 m_destination;
		bool m_hasPath;
		public float speed = 3.5f;
		public bool updateRotation = true;

		public Vector3 destination
		{
			get { return m_destination; }
			set { m_destination = value; m_hasPath = true; }
		}

		internal void Move(float deltaTime)
		{
			Vector3 p = transform.position;
			if (!m_hasPath || p == m_destination) return;
			Vector3 d = m_destination - p;
			d.y = 0f;
			if (updateRotation && d != Vector3.zero) transform.rotation = Quaternion.LookRotation(d);
			transform.position = Vector3.MoveTowards(p, m_destination, speed * deltaTime);
		}
	}
}
