using System.Collections.Generic;
using UnityEngine;

	/// <summary>
	/// Mesh tools used by IPLinesPro.
	/// </summary>
static public class IPMeshHelper
{

	/// <summary>
	/// Splits every triangle of the mesh into four through new vertices at the middle of its edges.
	/// </summary>
	/// <param name="mesh">Mesh to be subdivided, changed in place.</param>
	static public void Subdivide(Mesh mesh){

		List<Vector3> verts = new List<Vector3>(mesh.vertices);
		List<Vector3> normals = new List<Vector3>(mesh.normals);
		List<Vector2> uv = new List<Vector2>(mesh.uv);
		int[] triangles = mesh.triangles;
		int[] newTriangles = new int[triangles.Length * 4];

		// uv and normals are carried only when the mesh has one per vertex.
		bool withNormals = normals.Count == verts.Count;
		bool withUv = uv.Count == verts.Count;

		// Two triangles sharing an edge share its middle vertex, so the surface stays joined.
		Dictionary<long, int> middles = new Dictionary<long, int>();

		int Middle(int a, int b){

			long key = ((long)Mathf.Min(a, b) << 32) | (long)Mathf.Max(a, b);
			int index;

			if(!middles.TryGetValue(key, out index)){

				index = verts.Count;
				verts.Add((verts[a] + verts[b]) * 0.5f);

				if(withNormals){

					normals.Add((normals[a] + normals[b]).normalized);
				}

				if(withUv){

					uv.Add((uv[a] + uv[b]) * 0.5f);
				}

				middles.Add(key, index);
			}
			return index;
		}

		for(int i = 0; i < triangles.Length; i += 3){

			int a = triangles[i];
			int b = triangles[i + 1];
			int c = triangles[i + 2];
			int ab = Middle(a, b);
			int bc = Middle(b, c);
			int ca = Middle(c, a);

			// Three corner triangles and the middle one, all keeping the original winding.
			int[] four = new int[]{a, ab, ca, ab, b, bc, ca, bc, c, ab, bc, ca};
			four.CopyTo(newTriangles, i * 4);
		}

		// Cleared first, as Unity asks before a mesh takes a new vertex count.
		mesh.Clear();
		mesh.vertices = verts.ToArray();

		if(withNormals){

			mesh.normals = normals.ToArray();
		}

		if(withUv){

			mesh.uv = uv.ToArray();
		}

		mesh.triangles = newTriangles;
	}
}
