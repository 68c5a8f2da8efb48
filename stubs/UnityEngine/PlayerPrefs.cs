// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a text file (FilePath) so saved values survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the prefs in a tab-separated text file, read on first use into one dictionary, and
	/// writes every change back at once.
	/// </summary>
	public static class PlayerPrefs
	{
		static string path = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")) ? "playerprefs.prefs" : Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		static Dictionary<string, object> data;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		// Changing the file drops what is in memory; the values are read from the file on first use.
		public static string FilePath { get { return path; } set { path = value; data = null; } }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				// One line a key: type (i, f, s), key and value, tab-separated, with \\ \t \n \r escaped.
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string v = Unescape(p[2]);
						if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, Inv, out int i)) data[Unescape(p[1])] = i;
						else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, Inv, out float f)) data[Unescape(p[1])] = f;
						else if (p[0] == "s") data[Unescape(p[1])] = v;
					}
				return data;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(path, Data.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" + Escape(Convert.ToString(kv.Value, Inv))));
		}
		/// <summary>
		/// Each change rewrites the file at once, unlike Unity, which writes on Save or when the
		/// application quits.
		/// </summary>
		static void Set(string key, object value) { Data[key] = value; Save(); }

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void DeleteAll() { Data.Clear(); Save(); }

		internal static void Unload() => data = null;

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}
	}
}
