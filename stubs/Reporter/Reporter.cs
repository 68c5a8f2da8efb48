// Stand-in for the in-game log viewer: keeps the log lines the engine reports and draws them.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	readonly List<string> lines = new List<string>();

	void OnEnable() { Application.logMessageReceived += Keep; }
	void OnDisable() { Application.logMessageReceived -= Keep; }

	void Keep(string condition, string stackTrace, LogType type)
	{
		lines.Add(type == LogType.Log ? condition : type + ": " + condition);
	}

	public void OnGUIDraw()
	{
		for (int i = 0; i < lines.Count; i++)
			GUI.Label(new Rect(0, i * 20, Screen.width, 20), lines[i]);
	}
}
