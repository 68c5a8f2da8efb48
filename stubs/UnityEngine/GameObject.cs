// Stand-in for the Unity engine (UnityEngine): GameObject (activation, components, messages, searches by name and tag).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, keep, dying;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.par == null || transform.par.gameObject.activeInHierarchy);
		public void SetActive(bool value) { if (self == value) return; self = value; Engine.Refresh(this); }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// Only the first type a RequireComponent names is added here, while Unity also adds
			// the second and third types the attribute can name.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = Engine.Attach(this, type);
			if (c is MonoBehaviour mb) Engine.Sync(mb);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() { foreach (Component c in components) if (c is T t && !c.destroyed) return t; return default(T); }
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

		// This object and its children depth first, skipping inactive ones unless asked.
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform ch in transform.kids.ToArray())
				foreach (GameObject g in ch.gameObject.Tree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject g in Tree(includeInactive)) { T c = g.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

		public void SendMessage(string methodName) => Send(methodName, false, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Send(methodName, true, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, true, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, false, null, options);
		public void BroadcastMessage(string methodName) => Broadcast(methodName, false, null, SendMessageOptions.RequireReceiver);

		// Calls the method by name (private ones too) on every script of an active object; returns how many got it.
		int Deliver(string name, bool hasArg, object arg)
		{
			int n = 0;
			if (!activeInHierarchy) return 0;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Engine.Method(mb.GetType(), name, hasArg) is var m && m != null) { n++; Engine.Invoke(mb, m, hasArg, arg); }
			return n;
		}
		void Send(string name, bool hasArg, object arg, SendMessageOptions o)
		{
			if (Deliver(name, hasArg, arg) == 0 && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		void Broadcast(string name, bool hasArg, object arg, SendMessageOptions o)
		{
			int n = 0;
			foreach (GameObject g in Tree(false).ToArray()) n += g.Deliver(name, hasArg, arg);
			if (n == 0 && o == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		// Only active objects are found; "A/B" walks a path from an object named A ("/A/B" from a root A).
		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				bool rooted = name.StartsWith("/");
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject g in Live())
					if (g.name == parts[0] && (!rooted || g.transform.par == null))
					{
						Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return Live().FirstOrDefault(g => g.name == name);
		}
		/// <summary>
		/// A tag that was never defined just finds nothing here, while Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Live().FirstOrDefault(g => g.tag == tag);
		static IEnumerable<GameObject> Live() => Engine.objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy);
	}
}
