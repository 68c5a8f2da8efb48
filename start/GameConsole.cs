/*
 * Reads commands line by line, splits each on whitespace and dispatches it by its verb and word
 * count; unknown lines and thrown errors are printed and the loop goes on. Inspector-style edits
 * go through reflection: set looks up a field or property on a component's type chain and converts
 * the typed words to its type. Objects are found by active name first, then by walking every root,
 * including the objects the add command touched. show prints the visible widgets, music and drawn
 * meshes, or one object's transform and components.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// The console that plays the game: boots the preload scene, then runs one typed command a line
// (frames run only in wait) and prints what the screen shows.
public static class GameConsole
{
	/// <summary>
	/// Where every reply goes; Run sets it before any command, and the Show methods write to it.
	/// </summary>
	static TextWriter output;
	/// <summary>
	/// Objects made or extended by add, kept so Seek can still reach them once inactive; destroyed
	/// ones are skipped there.
	/// </summary>
	static readonly List<GameObject> added = new List<GameObject>();
	/// <summary>
	/// Invariant culture, so numbers parse and print with a dot whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Members of either visibility; set adds DeclaredOnly and walks the base types itself, which
	/// is how private fields declared on a base class are reached.
	/// </summary>
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	public static void Run(TextReader input, TextWriter output)
	{
		GameConsole.output = output;
		// Engine state and the added list are reset so a second Run keeps nothing from an earlier
		// one.
		Engine.Reset();
		added.Clear();
		Engine.Out = output;
		// The scene builder is handed over before Boot, which is given scene 0, the preload scene
		// in Scenes.
		Engine.SceneBuilder = Scenes.Build;
		Engine.Boot(0);
		string line;
		// QuitRequested is checked before each line is read, so the loop also stops at end of
		// input.
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			// Null separators split on any whitespace and empty entries are dropped, so runs of
			// spaces count as one.
			string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with # are skipped as comments.
			if (a.Length == 0 || a[0].StartsWith("#")) continue;
			if (a[0] == "quit") break;
			try
			{
				if (!Command(a)) output.WriteLine("unknown command: " + line.Trim());
			}
			catch (Exception e)
			{
				// A property setter called through reflection wraps what it throws; the inner
				// exception carries the message worth printing.
				if (e is TargetInvocationException) e = e.InnerException;
				output.WriteLine("error: " + e.Message);
			}
		}
		output.Flush();
	}

	static bool Command(string[] a)
	{
		// The key joins the verb with the word count, so "wait 0.5" gives "wait 2"; a known verb
		// with the wrong number of words matches no case and, apart from show and set below, is
		// reported unknown.
		switch (a[0] + " " + a.Length)
		{
			case "wait 2":
				Engine.Run(F(a[1]));
				return true;
			// press, hold and release need an active object; slide and touch below also reach
			// inactive ones through Find.
			case "press 2": UICamera.Tap(Active(a[1])); return true;
			case "hold 2": UICamera.Hold(Active(a[1])); return true;
			case "release 2": UICamera.Release(Active(a[1])); return true;
			// Key names match KeyCode members ignoring case, so "space" gives KeyCode.Space.
			case "key 2": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); return true;
			case "axis 3": Input.SetAxis(a[1], F(a[2])); return true;
			// Only the word 1 passes true; any other word passes false.
			case "button 3": Input.SetButton(a[1], a[2] == "1"); return true;
			case "tilt 4": Input.SetAcceleration(new Vector3(F(a[1]), F(a[2]), F(a[3]))); return true;
			// The same vector goes to both the Joystick and the UIJoystick.
			case "stick 3":
				Joystick.Stick(new Vector2(F(a[1]), F(a[2])));
				UIJoystick.Stick(new Vector2(F(a[1]), F(a[2])));
				return true;
			case "slide 3": Find(a[1]).GetComponent<UISlider>().value = F(a[2]); return true;
			case "touch 3": Engine.Touch(Find(a[1]), Find(a[2])); return true;
			case "add 3":
				// An active object of that name is reused, then an inactive one, and a new one is
				// made only when neither exists; each is recorded in added.
				GameObject go = GameObject.Find(a[1]) ?? Seek(a[1]) ?? new GameObject(a[1]);
				go.AddComponent(ComponentType(a[2]));
				added.Add(go);
				return true;
			case "show 1": Show(); return true;
		}
		// The remaining words are joined back with spaces, since names such as Main Camera contain
		// them.
		if (a[0] == "show") { Show(Find(string.Join(" ", a.Skip(1)))); return true; }
		// set OBJECT COMPONENT MEMBER VALUE...: at least one value word is required.
		if (a[0] != "set" || a.Length < 5) return false;
		Component c = Find(a[1]).GetComponent(ComponentType(a[2]));
		if (c == null) throw new Exception("no " + a[2] + " on " + a[1]);
		// Walks from the component's own type up through its base types; the first type that
		// declares the member wins.
		for (Type t = c.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(a[3], Members | BindingFlags.DeclaredOnly);
			PropertyInfo p = t.GetProperty(a[3], Members | BindingFlags.DeclaredOnly);
			// In one type a field is preferred to a property of the same name; every word after
			// the member name becomes the value.
			if (f != null) f.SetValue(c, Value(f.FieldType, a.Skip(4).ToArray()));
			else if (p != null) p.SetValue(c, Value(p.PropertyType, a.Skip(4).ToArray()));
			else continue;
			return true;
		}
		throw new Exception("no " + a[3] + " in " + a[2]);
	}

	static float F(string s)
	{
		// Non-numeric text throws FormatException, which Run prints as an error.
		return float.Parse(s, Inv);
	}

	static GameObject Active(string name)
	{
		// GameObject.Find skips inactive objects, so pointer input cannot reach a hidden button.
		GameObject go = GameObject.Find(name);
		if (go == null) throw new Exception("no active " + name);
		return go;
	}

	// Active objects by name, then inactive ones under any root (active, or made by add).
	static GameObject Find(string name)
	{
		// Falls back to Seek only when no active object has the name.
		GameObject go = GameObject.Find(name) ?? Seek(name);
		if (go == null) throw new Exception("no " + name);
		return go;
	}

	static GameObject Seek(string name)
	{
		// FindObjectsOfType returns only active objects, so the added list brings in inactive
		// roots; only roots are walked, so each tree is searched from its top.
		foreach (Transform t in Object.FindObjectsOfType<Transform>().Concat(added.Where(g => g != null).Select(g => g.transform)))
		{
			if (t.parent != null) continue;
			GameObject go = Seek(t, name);
			if (go != null) return go;
		}
		return null;
	}

	static GameObject Seek(Transform t, string name)
	{
		// Depth-first, parent before children; with duplicate names the first one reached wins.
		if (t.name == name) return t.gameObject;
		foreach (Transform child in t)
		{
			GameObject go = Seek(child, name);
			if (go != null) return go;
		}
		return null;
	}

	// A component type of the game or of the stand-ins, by name.
	static Type ComponentType(string name)
	{
		// The game assembly is searched before the engine's, so a game type shadows an engine type
		// of the same name; Name or FullName must match and the type must be a Component.
		foreach (Assembly asm in new[] { typeof(GameManager).Assembly, typeof(GameObject).Assembly })
			foreach (Type t in asm.GetTypes())
				if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
		throw new Exception("no component type " + name);
	}

	// An inspector value: numbers, booleans, text, enums, vectors x,y,z, colours r,g,b,a, objects by
	// name, arrays of those as several values, and a button's onClick as object, component and method.
	static object Value(Type type, string[] v)
	{
		// One word per element, each converted as a single value: "0,0,0 1,2,0" for a Vector3[]
		// gives two vectors, so an element's own parts must not contain spaces.
		if (type.IsArray)
		{
			Array array = Array.CreateInstance(type.GetElementType(), v.Length);
			for (int i = 0; i < v.Length; i++) array.SetValue(Value(type.GetElementType(), new[] { v[i] }), i);
			return array;
		}
		// Non-array values join all words back with spaces, so text values may contain them.
		string s = string.Join(" ", v);
		if (type == typeof(string)) return s;
		if (type == typeof(bool)) return bool.Parse(s);
		if (type.IsEnum) return Enum.Parse(type, s, true);
		if (type == typeof(GameObject)) return Find(s);
		// One delegate bound to the named method of the named component on the named object; only
		// v[0] to v[2] are read, so extra words are ignored.
		if (type == typeof(List<EventDelegate>)) // onClick: OBJECT COMPONENT METHOD
			return new List<EventDelegate> { new EventDelegate((EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), Find(v[0]).GetComponent(ComponentType(v[1])), v[2])) };
		// The component of exactly this type on the named object; with none there the value is
		// null.
		if (typeof(Component).IsAssignableFrom(type)) return Find(s).GetComponent(type);
		if (type == typeof(Material)) return Resources.Load(s, typeof(Material)); // an asset, from Resources
		// The text is split on commas as floats: a Vector3 "1,2" gets z 0 and a Color "1,0,0" gets
		// alpha 1, opaque red.
		float[] n = s.Split(',').Select(F).ToArray();
		if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
		if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
		if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
		// Numbers and other convertible types, e.g. "3" to int; the float split above has already
		// rejected non-numeric text.
		return Convert.ChangeType(s, type, Inv);
	}

	static void Show()
	{
		// Application.loadedLevel is the index of the scene now loaded.
		output.WriteLine("scene " + Application.loadedLevel);
		// The music is the GameManager's AudioSource; with no GameManager or no clip, "music none"
		// is printed.
		AudioSource music = GameManager.instance == null ? null : GameManager.instance.GetComponent<AudioSource>();
		output.WriteLine(music == null || music.clip == null ? "music none"
			: "music " + music.clip.name + (music.isPlaying ? " playing" : " stopped"));
		// Visible keeps only widgets in active hierarchies whose component is enabled.
		foreach (UILabel l in Visible<UILabel>()) output.WriteLine("label " + l.name + ": " + l.text + Tint(l.color));
		foreach (UISprite s in Visible<UISprite>()) output.WriteLine("sprite " + s.name + ": " + s.spriteName + Tint(s.color));
		foreach (UISlider s in Visible<UISlider>()) output.WriteLine("slider " + s.name + ": " + N(s.value));
		foreach (MeshFilter m in Visible<MeshFilter>())
		{
			Renderer r = m.GetComponent<Renderer>();
			// A mesh is listed only with a mesh and an enabled renderer; its vertex count and
			// drawn colour are printed.
			if (m.sharedMesh != null && r != null && r.enabled)
				output.WriteLine("line " + m.name + ": " + m.sharedMesh.vertices.Length + " vertices" + Tint(Drawn(r.sharedMaterial)));
		}
		foreach (string text in GUI.Drawn) output.WriteLine("gui " + text);
	}

	static void Show(GameObject go)
	{
		Transform t = go.transform;
		// Scale is printed only when it differs from 1,1,1; the state separates active, active
		// itself under an inactive parent, and inactive.
		output.WriteLine(go.name + " at " + V(t.position) + " turn " + V(t.eulerAngles) + (t.localScale == Vector3.one ? "" : " scale " + V(t.localScale))
			+ (go.activeInHierarchy ? " active" : go.activeSelf ? " hidden by parent" : " inactive") + (go.tag == "Untagged" ? "" : " tag " + go.tag));
		foreach (Component c in go.GetComponents<Component>())
		{
			// Behaviours and renderers are the components with an enabled flag; others show no
			// state.
			string state = c is Behaviour b && !b.enabled ? " (disabled)"
				: c is Renderer r && !r.enabled ? " (disabled)" : "";
			// The first matching case prints a component, so a type matching two cases prints as
			// the earlier one; game scripts print their public simple fields, Transform prints
			// nothing.
			if (c is UILabel l) output.WriteLine("  label: " + l.text + Tint(l.color) + state);
			else if (c is UISprite s) output.WriteLine("  sprite: " + s.spriteName + Tint(s.color) + state);
			else if (c is UIProgressBar p) output.WriteLine("  slider: " + N(p.value));
			else if (c is Camera cam) output.WriteLine("  camera: rect " + N(cam.rect.x) + "," + N(cam.rect.y) + "," + N(cam.rect.width) + "," + N(cam.rect.height) + " size " + N(cam.orthographicSize) + state);
			else if (c is ParticleEmitter pe) output.WriteLine("  emitter: " + (pe.emit ? "emitting" : "idle"));
			else if (c is AudioSource au)
				output.WriteLine("  audio: " + (au.clip == null ? "none" : au.clip.name) + (au.isPlaying ? " playing" : " stopped") + " volume " + N(au.volume));
			else if (c is NGUI_SelectInput i)
				output.WriteLine("  input: " + i.UserInput + " horizontal " + N(i.GetHorizontal()) + " vertical " + N(i.GetVertical())
					+ " brake " + N(i.GetBrake()) + " fire " + N(i.GetFire()));
			else if (c is SelectInput si)
				output.WriteLine("  input: " + si.UserInput + " horizontal " + N(si.GetHorizontal()) + " vertical " + N(si.GetVertical()) + " brake " + N(si.GetBrake()));
			else if (c is MonoBehaviour && c.GetType().Assembly == typeof(GameManager).Assembly)
				output.WriteLine("  " + c.GetType().Name + state + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
					.Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string))
					.Select(f => " " + f.Name + "=" + Convert.ToString(f.GetValue(c), Inv))));
			else if (!(c is Transform)) output.WriteLine("  " + c.GetType().Name + state);
		}
	}

	static IEnumerable<T> Visible<T>() where T : Component
	{
		// FindObjectsOfType already omits inactive objects; components with an enabled flag must
		// also be enabled.
		return Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled));
	}

	// The colour a line is drawn in: an additive shader tints with _TintColor, the others use the main colour.
	static Color Drawn(Material m)
	{
		// No material counts as white, which Tint then omits.
		return m == null ? Color.white : m.shader.name == "Particles/Additive" ? m.GetColor("_TintColor") : m.color;
	}

	static string Tint(Color c)
	{
		// White prints nothing, green and gray by name, and any other colour as rounded r,g,b,a,
		// e.g. red as (1,0,0,1).
		if (c == Color.white) return "";
		if (c == Color.green) return " (green)";
		if (c == Color.gray) return " (gray)";
		return " (" + N(c.r) + "," + N(c.g) + "," + N(c.b) + "," + N(c.a) + ")";
	}

	static string V(Vector3 v)
	{
		return N(v.x) + "," + N(v.y) + "," + N(v.z);
	}

	static string N(float f)
	{
		// Two decimals in invariant text with midpoints rounded to even: 0.125 prints 0.12 and 1.0
		// prints 1.
		return Math.Round(f, 2).ToString(Inv);
	}
}
