// Stand-in for the Unity engine (UnityEngine): the phone's vibration (printed) and the device's fixed identity.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate() => Engine.Out.WriteLine("Vibrate");
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => "a3f1c2d4e5b60718293a4b5c6d7e8f90";
	}
}
