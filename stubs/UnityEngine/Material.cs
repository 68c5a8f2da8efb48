// Stand-in for the Unity engine (UnityEngine): Material (shader and named colours) and Shader (one instance per name).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		// A colour never set reads as clear (0,0,0,0).
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.clear; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		Shader() { }
		// Any name gives a shader of that name; the same name always gives the same instance.
		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s) || s == null) found[name] = s = new Shader { name = name };
			return s;
		}
	}
}
