// Stand-in for the Unity engine (UnityEngine): Resources.Load of materials shipped as text files in <app folder>/Resources/<name>.mat.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		// A .mat file holds lines "shader: <Shader name>", and optionally "color: r,g,b,a" (the main colour, _Color)
		// or "<_Property>: r,g,b,a" for another named colour. A missing file gives null.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(Material))) return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".mat");
			if (!File.Exists(file)) return null;
			Material m = new Material((Shader)null) { name = Path.GetFileName(path) };
			foreach (string line in File.ReadAllLines(file))
			{
				int i = line.IndexOf(':');
				if (i < 0) continue;
				string key = line.Substring(0, i).Trim(), val = line.Substring(i + 1).Trim();
				if (key == "shader") m.shader = Shader.Find(val);
				else if (key == "color" || key.StartsWith("_"))
				{
					string[] p = val.Split(',');
					float[] f = new float[4] { 0, 0, 0, 1 };
					for (int k = 0; k < p.Length && k < 4; k++) f[k] = float.Parse(p[k].Trim(), CultureInfo.InvariantCulture);
					m.SetColor(key == "color" ? "_Color" : key, new Color(f[0], f[1], f[2], f[3]));
				}
			}
			return m;
		}
	}
}
