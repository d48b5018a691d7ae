// Stand-in for the engine's Screen: the window's size (800x400 unless the host sets it) and the cursor lock.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 800;

		public static int height = 400;

		public static bool lockCursor;

		public static bool showCursor = true;

		public static bool fullScreen;

		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = width;
				r.height = height;
				r.refreshRate = 60;
				return r;
			}
		}
	}

	public struct Resolution
	{
		public int width;

		public int height;

		public int refreshRate;
	}
}
