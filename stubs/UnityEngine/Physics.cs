// Stand-in for the Unity engine: colliders and the trigger check run after each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;

		internal abstract Vector3 HalfSize { get; }

		// world box around the collider: its transform's position, rotation and scale applied
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 s = t.lossyScale, h = HalfSize;
				h = new Vector3(h.x * Math.Abs(s.x), h.y * Math.Abs(s.y), h.z * Math.Abs(s.z));
				Quaternion r = t.rotation;
				Vector3 e = Abs(r * new Vector3(h.x, 0f, 0f)) + Abs(r * new Vector3(0f, h.y, 0f)) + Abs(r * new Vector3(0f, 0f, h.z));
				return new Bounds(t.TransformPoint(center), e * 2f);
			}
		}

		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 HalfSize { get { return size * 0.5f; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		public int direction = 1;

		internal override Vector3 HalfSize
		{
			get
			{
				float l = Math.Max(height * 0.5f, radius);
				return new Vector3(direction == 0 ? l : radius, direction == 1 ? l : radius, direction == 2 ? l : radius);
			}
		}
	}

	internal static class Physics
	{
		static HashSet<(int, int)> s_pairs = new HashSet<(int, int)>();
		static Dictionary<Collider, Vector3> s_last = new Dictionary<Collider, Vector3>(ReferenceEqualityComparer.Instance);
		static HashSet<Collider> s_wasLive = new HashSet<Collider>(ReferenceEqualityComparer.Instance);

		static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.m_parent) { Rigidbody r = t.m_go.GetComponent<Rigidbody>(); if (r != null) return r; }
			return null;
		}

		// whether box a, moving by da during the step, met box b, moving by db (so fast bullets do not pass through)
		static bool Meet(Bounds a, Vector3 da, Bounds b, Vector3 db)
		{
			Vector3 v = da - db, p = a.center - v, min = b.min - a.extents, max = b.max + a.extents;
			float[] P = { p.x, p.y, p.z }, V = { v.x, v.y, v.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float t0 = 0f, t1 = 1f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(V[i]) < 1e-6f) { if (P[i] < lo[i] || P[i] > hi[i]) return false; continue; }
				float ta = (lo[i] - P[i]) / V[i], tb = (hi[i] - P[i]) / V[i];
				t0 = Math.Max(t0, Math.Min(ta, tb));
				t1 = Math.Min(t1, Math.Max(ta, tb));
				if (t0 > t1) return false;
			}
			return true;
		}

		// Enabled colliders of active objects that begin to meet in a fixed step get OnTriggerEnter on both objects.
		// Order: the one that moved less since the previous fixed step (the one hit) hears first, the one that
		// moved into it (e.g. a bullet) second; a collider not in the scene at the previous step counts as having
		// moved the most; ties go by creation order. So a zombie takes the bullet's hit before the bullet
		// switches itself off.
		internal static void Check()
		{
			List<Collider> all = new List<Collider>(), live = new List<Collider>();
			foreach (Component c in Engine.s_components)
				if (c is Collider k && !k.m_destroyed && Engine.InScene(k.m_go))
				{
					all.Add(k);
					if (k.enabled && Engine.On(k)) live.Add(k);
				}
			Dictionary<Collider, Vector3> delta = new Dictionary<Collider, Vector3>(ReferenceEqualityComparer.Instance);
			Dictionary<Collider, float> moved = new Dictionary<Collider, float>(ReferenceEqualityComparer.Instance);
			foreach (Collider k in live)
			{
				bool seen = s_last.TryGetValue(k, out Vector3 last);
				delta[k] = seen && s_wasLive.Contains(k) ? k.transform.position - last : Vector3.zero;
				moved[k] = seen ? Vector3.Distance(last, k.transform.position) : float.MaxValue;
			}
			s_last.Clear();
			foreach (Collider k in all) s_last[k] = k.transform.position;
			s_wasLive = new HashSet<Collider>(live, ReferenceEqualityComparer.Instance);
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			List<(Collider, Collider)> enter = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (a.m_go == b.m_go || Body(a) != null && Body(a) == Body(b) || !Meet(a.bounds, delta[a], b.bounds, delta[b])) continue;
					(int, int) key = (a.m_id, b.m_id);
					now.Add(key);
					if (!s_pairs.Contains(key)) enter.Add(moved[b] < moved[a] ? (b, a) : (a, b));
				}
			s_pairs = now;
			foreach ((Collider first, Collider second) in enter)
			{
				Engine.Send(first.m_go, "OnTriggerEnter", second, SendMessageOptions.DontRequireReceiver);
				Engine.Send(second.m_go, "OnTriggerEnter", first, SendMessageOptions.DontRequireReceiver);
			}
		}

		// a collider that came alive this frame sweeps from where it is at the frame's end
		internal static void Track()
		{
			foreach (Component c in Engine.s_components)
				if (c is Collider k && k.enabled && Engine.On(k) && s_wasLive.Add(k)) s_last[k] = k.transform.position;
		}

		// a collider switched off leaves its contacts, as in Unity: switched on again, it meets them anew
		internal static void Leave(GameObject g)
		{
			foreach (GameObject o in Engine.Tree(g))
				foreach (Component c in o.m_components)
					if (c is Collider k && !Engine.On(k))
					{
						s_wasLive.Remove(k);
						s_pairs.RemoveWhere(p => p.Item1 == k.m_id || p.Item2 == k.m_id);
					}
		}

		internal static void Reset() { s_pairs.Clear(); s_last.Clear(); s_wasLive.Clear(); }
	}
}
