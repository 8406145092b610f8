// Stand-ins for UnityEngine's Collider, BoxCollider, MeshCollider and Physics.Raycast: each collider is a local box
// (placeholder meshes are boxes), hit-tested through its world bounds.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// The world axis-aligned box around the 8 corners of the local box.
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 h = size * 0.5f;
				Bounds b = new Bounds(t.TransformPoint(center - h), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
				return b;
			}
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
	}

	public static class Physics
	{
		// The nearest enabled collider on an active object whose layer is in the mask and whose world bounds the ray
		// enters within maxDistance (a ray starting inside a box does not hit it).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (Component c in EngineHost.components)
			{
				Collider col = c as Collider;
				if ((object)col == null || !col.enabled || !col.gameObject.activeInHierarchy || (layerMask & (1 << col.gameObject.layer)) == 0) continue;
				float d;
				if (!Enter(col.bounds, ray, out d) || d > maxDistance || hit && d >= hitInfo.distance) continue;
				hit = true;
				hitInfo.collider = col;
				hitInfo.distance = d;
				hitInfo.point = ray.GetPoint(d);
			}
			return hit;
		}

		// Slab test.
		static bool Enter(Bounds b, Ray r, out float t)
		{
			double near = double.NegativeInfinity, far = double.PositiveInfinity;
			Vector3 o = r.origin, d = r.direction, lo = b.min, hi = b.max;
			for (int i = 0; i < 3; i++)
			{
				double oi = At(o, i), di = At(d, i), l = At(lo, i), h = At(hi, i);
				if (Math.Abs(di) < 1e-12)
				{
					if (oi < l || oi > h) { t = 0f; return false; }
					continue;
				}
				double t1 = (l - oi) / di, t2 = (h - oi) / di;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = (float)near;
			return near <= far && near >= 0;
		}

		static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}
}
