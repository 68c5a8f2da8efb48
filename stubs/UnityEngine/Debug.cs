// Stand-in for the Unity engine (UnityEngine): Debug.Log and friends print on Engine.Out and raise Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public enum LogType { Error, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) => Write(LogType.Log, Str(message), null);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, Str(message), null);
		public static void LogError(object message) => Write(LogType.Error, Str(message), null);
		public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);

		static string Str(object m) => m == null ? "Null" : m.ToString();

		// Log lines print as they are; the others carry their kind in front. An exception also shows where it was raised.
		static void Write(LogType type, string message, string stack)
		{
			string at = stack?.Split('\n')[0].Trim();
			Engine.Out.WriteLine(type == LogType.Log ? message : type + ": " + message + (string.IsNullOrEmpty(at) ? "" : " (" + at + ")"));
			Application.Raise(message, stack, type);
		}
	}
}
