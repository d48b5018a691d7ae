// Stand-in for the engine's Screen: the window's size (800x400 unless the host sets it) and the cursor lock.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 800;

		public static int height = 400;

		public static bool lockCursor;

		/// <summary>The player runs in a window, so the desktop's resolution is the window's size.</summary>
		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = width;
				r.height = height;
				return r;
			}
		}
	}

	public struct Resolution
	{
		public int width;

		public int height;
	}
}
