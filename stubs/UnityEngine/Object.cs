// Stand-in for the Unity engine (UnityEngine): Object, with Unity's null rule, Destroy, Instantiate and the object searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's null rule, with destruction, cloning and searches handed to Engine.
	/// </summary>
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => id;
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);

		// Unity's rule: a destroyed object equals null and is false as a bool.
		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		internal Object Copy() { Object c = (Object)MemberwiseClone(); c.id = ++lastId; return c; }

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj) Engine.Doom(obj, t); }
		public static void DestroyObject(Object obj) => Destroy(obj, 0f);
		public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }

		/// <summary>
		/// Any object is kept here, unlike Unity, which keeps only root objects and warns about the
		/// others.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);

		// Only components on objects active in the hierarchy are found, as in Unity.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
	}
}
