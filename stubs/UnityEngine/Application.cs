// Stand-in for the engine's Application: level loading through the host's level builders, and URLs.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";

		public static string dataPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Assets");

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Runtime.pendingLevel = name;
		}

		/// <summary>Streamed levels are always there in full.</summary>
		public static float GetStreamProgressForLevel(string levelName)
		{
			return Runtime.builders.ContainsKey(levelName) ? 1f : 0f;
		}

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return Runtime.builders.ContainsKey(levelName);
		}

		public static void OpenURL(string url)
		{
			Debug.Output("[url] " + url);
		}
	}

	public enum RuntimePlatform
	{
		OSXWebPlayer = 3,
		LinuxPlayer = 13
	}
}
