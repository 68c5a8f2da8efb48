// Stand-in for the Unity engine (UnityEngine): Transform (local and world pose, hierarchy, children, rotation helpers).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position { get { return par == null ? lp : par.TransformPoint(lp); } set { lp = par == null ? value : par.InverseTransformPoint(value); } }
		public Quaternion rotation { get { return par == null ? lr : par.rotation * lr; } set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Each axis is multiplied straight through and the parent's rotation is ignored; Unity's
		/// lossyScale is taken from the world matrix, so a rotated, unevenly scaled parent gives a
		/// different value.
		/// </summary>
		public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
		public Vector3 forward => rotation * Vector3.forward;

		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		// With worldPositionStays the world position, rotation and scale are kept.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, par)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			if (worldPositionStays) { position = wp; rotation = wr; ls = p == null ? ws : Div(ws, p.lossyScale); }
			Engine.Refresh(gameObject);
		}

		// A child by name, or a path of names "a/b".
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform k in t.kids) if (k.name == part) { next = k; break; }
				if ((t = next) == null) return null;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p) { Vector3 v = lp + lr * Vector3.Scale(ls, p); return par == null ? v : par.TransformPoint(v); }
		public Vector3 InverseTransformPoint(Vector3 p) { if (par != null) p = par.InverseTransformPoint(p); return Div(Quaternion.Inverse(lr) * (p - lp), ls); }

		// Turns about the object's own axes.
		public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp); }

		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}
}
