// Stand-in for the Unity engine (UnityEngine): Behaviour (enabled) and MonoBehaviour (coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled { get { return on; } set { if (on == value) return; on = value; if (this is MonoBehaviour mb) Engine.Sync(mb); } }
		public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		// awoken: Awake ran; live: OnEnable ran and no OnDisable since; started: Start ran.
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine);
		public Coroutine StartCoroutine(string methodName, object value) => Named(methodName, true, value);
		Coroutine Named(string methodName, bool hasArg, object value)
		{
			var m = Engine.Method(GetType(), methodName, hasArg);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCo(this, Engine.Invoke(this, m, hasArg, value) as IEnumerator);
		}

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (Engine.Method(GetType(), methodName, false) == null) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.now + time, rate = repeatRate });
		}
	}
}
