// Stand-in for the engine's Time: a fixed 1/60 s a frame, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float time;

		public static float deltaTime;

		internal const float fixedDeltaTime = 0.02f;

		public static float fixedTime;

		public static float timeScale = 1f;

		public static int frameCount;

		internal static void Reset()
		{
			time = deltaTime = fixedTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
