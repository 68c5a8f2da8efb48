// Stand-in for the Unity engine (UnityEngine): Rect, Bounds, Plane and GeometryUtility (camera frustum planes and the box test).
using System;

namespace UnityEngine
{
	public struct Rect : IEquatable<Rect>
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMax => x + width;
		public float yMax => y + height;
		public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		public static bool operator !=(Rect a, Rect b) => !(a == b);
		public bool Equals(Rect o) => this == o;
		public override bool Equals(object o) => o is Rect r && this == r;
		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
	}

	public struct Bounds : IEquatable<Bounds>
	{
		Vector3 c, e;
		public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }
		public Vector3 center => c;
		public Vector3 extents => e;
		public Vector3 size => e * 2f;
		public Vector3 min { get { return c - e; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return c + e; } set { SetMinMax(min, value); } }
		public void SetMinMax(Vector3 mn, Vector3 mx) { e = (mx - mn) * 0.5f; c = mn + e; }
		public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }
		public bool Equals(Bounds o) => c.Equals(o.c) && e.Equals(o.e);
		public override bool Equals(object o) => o is Bounds b && Equals(b);
		public override int GetHashCode() => HashCode.Combine(c, e);
		public override string ToString() => "Center: " + c + ", Extents: " + e;
	}

	public struct Plane
	{
		Vector3 n; float d;
		public Plane(Vector3 inNormal, Vector3 inPoint) { n = inNormal.normalized; d = -Vector3.Dot(n, inPoint); }
		public Vector3 normal => n;
		public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(n, p) + d;
	}

	public static class GeometryUtility
	{
		// Order as Unity gives them: left, right, bottom, top, near, far; every normal points into the view.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			// The planes are rebuilt from the camera's fields and transform, so a projection
			// matrix set directly on the camera is ignored here, whereas Unity derives the planes
			// from that matrix.
			float near = camera.nearClipPlane, far = camera.farClipPlane, asp = camera.aspect;
			Vector3[] n = new Vector3[6], p = new Vector3[6];
			if (camera.orthographic)
			{
				float h = camera.orthographicSize, w = h * asp;
				n[0] = Vector3.right; p[0] = new Vector3(-w, 0, 0); n[1] = Vector3.left; p[1] = new Vector3(w, 0, 0);
				n[2] = Vector3.up; p[2] = new Vector3(0, -h, 0); n[3] = Vector3.down; p[3] = new Vector3(0, h, 0);
			}
			else
			{
				float ty = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), tx = ty * asp;
				n[0] = new Vector3(1, 0, tx); n[1] = new Vector3(-1, 0, tx); n[2] = new Vector3(0, 1, ty); n[3] = new Vector3(0, -1, ty);
			}
			n[4] = Vector3.forward; p[4] = new Vector3(0, 0, near); n[5] = Vector3.back; p[5] = new Vector3(0, 0, far);
			Vector3 pos = camera.transform.position; Quaternion rot = camera.transform.rotation;
			Plane[] planes = new Plane[6];
			for (int i = 0; i < 6; i++) planes[i] = new Plane(rot * n[i], pos + rot * p[i]);
			return planes;
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 c = bounds.center, e = bounds.extents;
			foreach (Plane pl in planes)
			{
				Vector3 n = pl.normal;
				if (pl.GetDistanceToPoint(c) + e.x * Math.Abs(n.x) + e.y * Math.Abs(n.y) + e.z * Math.Abs(n.z) < 0f) return false;
			}
			return true;
		}
	}
}
