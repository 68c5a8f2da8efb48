// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI; what was drawn in the last OnGUI pass is kept in GUI.Drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		// 8 by 20 pixels a character.
		public Vector2 CalcSize(GUIContent content) => new Vector2((content.text ?? "").Length * 8f, 20f);
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static readonly List<string> Drawn = new List<string>();
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, string text) => Drawn.Add(text);
	}
}
