// Stand-in for the engine's Time: a fixed 1/60 s a frame, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float time;

		public static float deltaTime;

		public static float fixedDeltaTime = 0.02f;

		public static float fixedTime;

		public static float timeScale = 1f;

		public static float realtimeSinceStartup;

		public static int frameCount;

		internal static void Reset()
		{
			time = deltaTime = fixedTime = realtimeSinceStartup = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
