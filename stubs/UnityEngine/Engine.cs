// Stand-in for the Unity engine (UnityEngine): the player loop, scene loading, object lifecycle and the calls the start drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Out = Console.Out;
		public static bool QuitRequested;
		public static Action<int> SceneBuilder;
		// Other stand-ins hook here to drop their own static state on Reset.
		internal static event Action Resetting;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		// What the stand-ins of outside services answer on the next frame.
		internal static readonly List<Action> answers = new List<Action>();
		static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static bool building;
		internal static int pendingLevel = -1;
		internal const double Eps = 1e-6;

		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

		// Forgets every object (they all become destroyed), time back to 0, input, GUI records and PlayerPrefs memory cleared.
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); answers.Clear(); doomed.Clear();
			building = false; pendingLevel = -1; QuitRequested = false;
			Application.loadedLevel = 0;
			Application.ClearLog();
			Time.Reset(); Input.Clear(); GUI.Drawn.Clear(); PlayerPrefs.Unload();
			Resetting?.Invoke();
		}

		public static void Boot(int index) => Load(index, false);

		// One frame of 1/60 s of real time (scaled by Time.timeScale for game time).
		public static void Frame()
		{
			Input.BeginFrame();
			// Each call advances time by exactly 1/60 s, whatever real time has passed; in Unity
			// the step follows the real time the frame took.
			Time.Advance(1f / 60f);
			RunStarts();
			Time.fixedAcc += Time.delta;
			while (Time.fixedAcc >= Time.fixedDeltaTime - Eps)
			{
				Time.fixedAcc -= Time.fixedDeltaTime;
				Time.inFixed = true;
				CallAll("FixedUpdate");
				Time.inFixed = false;
			}
			CallAll("Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (co.done) continue;
				else if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (co.Ready()) co.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (Action answer in answers.ToArray())
			{
				answers.Remove(answer);
				try { answer(); } catch (Exception e) { Debug.LogException(e); }
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (!i.owner) invokes.Remove(i);
				else if (Time.now >= i.due - Eps)
				{
					if (i.rate > 0f) i.due += i.rate; else invokes.Remove(i);
					// A method name the script does not have is skipped here without a word, while
					// Unity logs an error that the method couldn't be called.
					Call(i.owner, i.method);
				}
			}
			CallAll("LateUpdate");
			Renderer.UpdateVisibility();
			GUI.Drawn.Clear();
			// OnGUI runs once a frame here, while Unity calls it at least twice a frame, once for
			// each GUI event such as layout and repaint.
			CallAll("OnGUI");
			for (int pass = 0; pass < 8; pass++)
			{
				var due = doomed.Where(d => d.due <= Time.now + Eps).ToList();
				if (due.Count == 0) break;
				doomed.RemoveAll(d => d.due <= Time.now + Eps);
				foreach (var d in due) if (d.obj) DestroyNow(d.obj);
			}
			if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; Load(level, true); }
			behaviours.RemoveAll(b => b.destroyed);
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds * 60f - 1e-3); n > 0 && !QuitRequested; n--) Frame();
		}

		// A contact between two objects: trigger messages if either collider is a trigger, else collision messages.
		public static void Touch(GameObject a, GameObject b)
		{
			Collider2D ca = a ? a.GetComponent<Collider2D>() : null, cb = b ? b.GetComponent<Collider2D>() : null;
			// Neither object needs a Rigidbody2D here, while Unity sends these contact messages
			// only when at least one of the two has a Rigidbody2D.
			if (!ca || !cb || !ca.isActiveAndEnabled || !cb.isActiveAndEnabled) { Debug.LogWarning("Touch: no enabled Collider2D on both sides"); return; }
			if (ca.isTrigger || cb.isTrigger)
			{
				a.SendMessage("OnTriggerEnter2D", cb, SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnTriggerEnter2D", ca, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				a.SendMessage("OnCollisionEnter2D", new Collision2D(cb), SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnCollisionEnter2D", new Collision2D(ca), SendMessageOptions.DontRequireReceiver);
			}
		}

		// Destroys the roots not kept, builds the scene (Awake/OnEnable deferred until the builder returns), then OnLevelWasLoaded.
		static void Load(int index, bool notify)
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.par == null && !go.keep) Kill(go);
			Application.loadedLevel = index;
			building = true;
			try { SceneBuilder?.Invoke(index); } finally { building = false; }
			foreach (MonoBehaviour mb in behaviours.ToArray()) Sync(mb);
			if (notify)
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb && mb.gameObject.activeInHierarchy) Call(mb, "OnLevelWasLoaded", true, index);
		}

		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.live && !mb.started && !mb.destroyed)
					{
						any = mb.started = true;
						if (Call(mb, "Start") is IEnumerator e) StartCo(mb, e);
					}
			}
		}

		static void CallAll(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && mb.started && !mb.destroyed && Method(mb.GetType(), name, false) is MethodInfo m) Invoke(mb, m, false, null);
		}

		// The method of that name on the script's class or a base class below MonoBehaviour, public or not.
		internal static MethodInfo Method(Type type, string name, bool hasArg)
		{
			if (methods.TryGetValue((type, name, hasArg), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1).ToList();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms.FirstOrDefault();
			}
			return methods[(type, name, hasArg)] = found;
		}

		// Script exceptions are logged and the frame goes on, as in Unity.
		internal static object Invoke(object target, MethodInfo m, bool hasArg, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { hasArg ? arg : ps[0].HasDefaultValue ? ps[0].DefaultValue : pt.IsValueType ? Activator.CreateInstance(pt) : null };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static object Call(MonoBehaviour mb, string name, bool hasArg = false, object arg = null)
		{
			MethodInfo m = Method(mb.GetType(), name, hasArg);
			return m == null ? null : Invoke(mb, m, hasArg, arg);
		}

		internal static Component Attach(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			return c;
		}

		// Brings a script in line with its object's state: Awake once active, OnEnable/OnDisable as it turns live or not.
		internal static void Sync(MonoBehaviour mb)
		{
			if (building || mb.destroyed || mb.gameObject.dying) return;
			bool act = mb.gameObject.activeInHierarchy;
			if (act && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); if (mb.destroyed) return; }
			bool want = mb.gameObject.activeInHierarchy && mb.on;
			if (want && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
			else if (!want && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
			if (!act) foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
		}

		internal static void Refresh(GameObject go)
		{
			if (building) return;
			foreach (GameObject g in go.Tree(true).ToArray())
				foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb) Sync(mb);
		}

		internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); return null; }
			var co = new Coroutine(mb, routine);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		internal static void Doom(Object obj, float t) => doomed.Add((obj, Time.now + t));

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go) Kill(go);
			else if (obj is Component c) Kill(c);
			else obj.destroyed = true;
		}

		// OnDisable then OnDestroy for the whole hierarchy, then every object in it counts as destroyed.
		static void Kill(GameObject go)
		{
			if (go.destroyed || go.dying) return;
			GameObject[] all = go.Tree(true).ToArray();
			foreach (GameObject g in all) g.dying = true;
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
			go.transform.par?.kids.Remove(go.transform);
			foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.RemoveAll(g => g.destroyed);
		}

		static void Kill(Component c)
		{
			// Destroying a Transform is ignored without a word here, while Unity refuses it and
			// logs an error.
			if (c is Transform || c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		// Instantiate: a GameObject (or a component's object) is copied with its children and components; the
		// copied fields that point into the original hierarchy are pointed at the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { Object copy = original.Copy(); copy.name = original.name + "(Clone)"; return copy; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool was = building;
			building = true;
			GameObject root;
			try
			{
				root = CloneTree(src, null, map);
				foreach (var pair in map.ToArray()) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			}
			finally { building = was; }
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			Refresh(root);
			return original is Component oc ? (Object)map[oc] : root;
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, self = s.self };
			Transform t = g.transform, st = s.transform;
			map[s] = g; map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (parent != null) { t.par = parent; parent.kids.Add(t); }
			foreach (Component c in s.components) if (!(c is Transform) && !c.destroyed) map[c] = Attach(g, c.GetType());
			foreach (Transform k in st.kids) CloneTree(k.gameObject, t, map);
			return g;
		}

		// Scripts of the game copy what Unity serializes (public or [SerializeField]); the stand-ins copy all their state.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			bool all = from.GetType().Assembly == typeof(Engine).Assembly;
			if (from is Behaviour b) ((Behaviour)to).on = b.on;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType) && (all || f.IsPublic || f.IsDefined(typeof(SerializeField))))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Object) return v;
			Type type = v.GetType();
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				map[v] = copy;
				if (!type.GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				map[v] = list;
				foreach (object x in (IList)v) list.Add(Remap(x, map));
				return list;
			}
			// Plain [Serializable] classes of the game and the stand-ins are copied deep, as Unity does.
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !(v is Delegate))
			{
				object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				map[v] = copy;
				for (Type t = type; t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly) f.SetValue(copy, Remap(f.GetValue(v), map));
				return copy;
			}
			// Any other reference, such as a Dictionary or a class without [Serializable], is
			// handed over as it is, so the original and the clone share one object. Unity does not
			// serialize such fields, so its clone keeps what its own field initializer gave.
			return v;
		}
	}
}
