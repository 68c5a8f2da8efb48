// Stand-in for the Unity engine (UnityEngine): Application (scene loading, the loaded level, the platform, OpenURL, Quit, the log event).
namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; } = -1;
		// The bundle id of the player settings, which are not here: a placeholder the start may set.
		public static string identifier = "com.example.game";
		// The device the game runs on: an Android phone unless a test sets another.
		public static RuntimePlatform platform = RuntimePlatform.Android;

		// The load happens at the end of the frame.
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void OpenURL(string url) => Engine.Out.WriteLine("OpenURL " + url);
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (mb && mb.gameObject.activeInHierarchy) Engine.Call(mb, "OnApplicationQuit");
			Engine.QuitRequested = true;
		}

		internal static void Raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace ?? System.Environment.StackTrace, type);
		internal static void ClearLog() => logMessageReceived = null;
	}
}
