// Stand-in for the Unity engine (UnityEngine): Component, the base of everything attached to a GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		/// <summary>
		/// Read-only in this stub, unlike Unity, where setting a component's tag sets its
		/// GameObject's tag.
		/// </summary>
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public void GetComponents<T>(List<T> results) => gameObject.GetComponents(results);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
	}
}
