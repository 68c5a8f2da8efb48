// Stand-in for the Unity engine (UnityEngine): Renderer and its kinds, MeshFilter, world bounds and the main camera's visibility messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		[NonSerialized] bool own;
		public bool enabled = true;
		public bool isVisible { get; internal set; }

		// Reading material gives this renderer its own copy of a material it shares, as Unity does.
		public Material material
		{
			get { if (mat != null && !own) { mat = new Material(mat) { name = mat.name + " (Instance)" }; own = true; } return mat; }
			set { mat = value; own = false; }
		}
		public Material sharedMaterial { get { return mat; } set { mat = value; own = false; } }

		internal virtual Bounds? LocalBounds { get { MeshFilter f = GetComponent<MeshFilter>(); return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : (Bounds?)null; } }

		public Bounds bounds
		{
			get
			{
				Transform t = transform; Vector3 pos = t.position;
				Bounds? lb = LocalBounds;
				if (!lb.HasValue) return new Bounds(pos, Vector3.zero);
				Quaternion rot = t.rotation; Vector3 sc = t.lossyScale, c = lb.Value.center, e = lb.Value.extents;
				Bounds w = new Bounds(pos + rot * Vector3.Scale(sc, c - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
					w.Encapsulate(pos + rot * Vector3.Scale(sc, c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				return w;
			}
		}

		static HashSet<Renderer> seen = new HashSet<Renderer>();

		// Each frame: a renderer is visible while it is enabled, on an active object and its world bounds meet Camera.main's frustum.
		internal static void UpdateVisibility()
		{
			Camera cam = Camera.main;
			Plane[] planes = cam != null ? GeometryUtility.CalculateFrustumPlanes(cam) : null;
			var now = new HashSet<Renderer>();
			if (planes != null)
				foreach (Renderer rd in FindObjectsOfType<Renderer>())
					if (rd.enabled && rd.gameObject.activeInHierarchy && GeometryUtility.TestPlanesAABB(planes, rd.bounds)) now.Add(rd);
			foreach (Renderer rd in seen)
				if (!now.Contains(rd) && rd != null) { rd.isVisible = false; rd.Send("OnBecameInvisible"); }
			foreach (Renderer rd in now)
				if (!seen.Contains(rd)) { rd.isVisible = true; rd.Send("OnBecameVisible"); }
			seen = now;
		}

		void Send(string message)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Call(b, message);
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		internal override Bounds? LocalBounds => sharedMesh != null ? sharedMesh.bounds : (Bounds?)null;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		internal override Bounds? LocalBounds => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
	}

	public class MeshFilter : Component
	{
		Mesh m;
		[NonSerialized] bool own;
		public Mesh sharedMesh { get { return m; } set { m = value; own = false; } }
		// Reading mesh gives this filter its own copy of a shared mesh (a new empty one when there is none).
		public Mesh mesh
		{
			get { if (m == null) { m = new Mesh(); own = true; } else if (!own) { m = m.Copy(); own = true; } return m; }
			set { m = value; own = true; }
		}
	}
}
