// Stand-in for the Unity engine (UnityEngine): Time, on the stand-in's own clock of 1/60 s frames, so a run repeats exactly.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, real;
		internal static float delta, unscaled, fixedAcc;
		internal static bool inFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; private set; }
		public static float time => (float)now;
		public static float deltaTime => inFixed ? fixedDeltaTime : delta;
		public static float unscaledDeltaTime => unscaled;
		public static float realtimeSinceStartup => (float)real;

		internal static void Advance(float step)
		{
			frameCount++;
			unscaled = step; delta = step * timeScale;
			now += delta; real += step;
		}
		internal static void Reset() { now = real = 0; delta = unscaled = fixedAcc = 0; inFixed = false; timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0; }
	}
}
