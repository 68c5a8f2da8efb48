// Stand-in for the Unity engine (UnityEngine): Mesh (vertex data, index lists by topology, bounds and normals recalculation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

	public class Mesh : Object
	{
		Vector3[] v = new Vector3[0], n = new Vector3[0];
		Vector2[] t = new Vector2[0];
		List<int[]> idx = new List<int[]>();
		List<MeshTopology> topo = new List<MeshTopology>();
		public Bounds bounds;

		public Mesh() { name = ""; }
		static T[] Dup<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();

		// Arrays go in and come out as copies, as in Unity.
		public Vector3[] vertices { get { return Dup(v); } set { v = Dup(value); } }
		public Vector3[] normals { get { return Dup(n); } set { n = Dup(value); } }
		public Vector2[] uv { get { return Dup(t); } set { t = Dup(value); } }
		public int subMeshCount
		{
			get { return idx.Count; }
			set { while (idx.Count > value) { idx.RemoveAt(idx.Count - 1); topo.RemoveAt(topo.Count - 1); } while (idx.Count < value) { idx.Add(new int[0]); topo.Add(MeshTopology.Triangles); } }
		}

		// The triangles of every triangle submesh, one after the other.
		public int[] triangles
		{
			get { var all = new List<int>(); for (int i = 0; i < idx.Count; i++) if (topo[i] == MeshTopology.Triangles) all.AddRange(idx[i]); return all.ToArray(); }
			set { idx.Clear(); topo.Clear(); SetIndices(value, MeshTopology.Triangles, 0); }
		}
		public MeshTopology GetTopology(int submesh) => topo[submesh];
		public void SetIndices(int[] indices, MeshTopology topology, int submesh)
		{
			foreach (int i in indices) if (i < 0 || i >= v.Length) throw new ArgumentException("Mesh.SetIndices: index " + i + " is out of bounds of the " + v.Length + " vertices.");
			if (subMeshCount <= submesh) subMeshCount = submesh + 1;
			idx[submesh] = Dup(indices); topo[submesh] = topology;
			RecalculateBounds();
		}

		public void RecalculateBounds()
		{
			if (v.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(v[0], Vector3.zero);
			foreach (Vector3 p in v) b.Encapsulate(p);
			bounds = b;
		}

		// Area-weighted face normals summed at each vertex; quads count as two triangles, lines and points add nothing.
		public void RecalculateNormals()
		{
			Vector3[] acc = new Vector3[v.Length];
			for (int s = 0; s < idx.Count; s++)
			{
				int[] a = idx[s];
				if (topo[s] == MeshTopology.Triangles) for (int i = 0; i + 2 < a.Length; i += 3) Face(acc, a[i], a[i + 1], a[i + 2]);
				else if (topo[s] == MeshTopology.Quads) for (int i = 0; i + 3 < a.Length; i += 4) { Face(acc, a[i], a[i + 1], a[i + 2]); Face(acc, a[i], a[i + 2], a[i + 3]); }
			}
			for (int i = 0; i < acc.Length; i++) acc[i] = acc[i].normalized;
			n = acc;
		}
		void Face(Vector3[] acc, int i0, int i1, int i2)
		{
			Vector3 f = Vector3.Cross(v[i1] - v[i0], v[i2] - v[i0]);
			acc[i0] += f; acc[i1] += f; acc[i2] += f;
		}

		/// <summary>
		/// keepVertexLayout is ignored in this stub, which empties every array, submesh and the
		/// bounds either way; in Unity, true keeps the existing vertex attribute layout.
		/// </summary>
		public void Clear(bool keepVertexLayout = true)
		{
			v = new Vector3[0]; n = new Vector3[0]; t = new Vector2[0];
			idx.Clear(); topo.Clear(); bounds = new Bounds();
		}

		internal Mesh Copy()
		{
			Mesh m = new Mesh { v = Dup(v), n = Dup(n), t = Dup(t), bounds = bounds, name = name + " Instance" };
			for (int i = 0; i < idx.Count; i++) { m.idx.Add(Dup(idx[i])); m.topo.Add(topo[i]); }
			return m;
		}
	}
}
