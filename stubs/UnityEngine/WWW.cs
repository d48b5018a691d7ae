// Stand-in for the engine's WWW: downloads of file:// and http(s):// addresses, movies and asset bundles.
namespace UnityEngine
{
	public sealed class WWW
	{
		public string url;

		public string error;

		public byte[] bytes = new byte[0];

		public WWW(string url)
		{
			this.url = url;
		}

		public bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return 1f; }
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(bytes); }
		}

		public MovieTexture movie
		{
			get { return new MovieTexture(); }
		}

		public AssetBundle assetBundle
		{
			get { return new AssetBundle(); }
		}

		public static string EscapeURL(string s)
		{
			return System.Uri.EscapeDataString(s);
		}

		public void Dispose()
		{
		}
	}

	public sealed class AssetBundle : Object
	{
		public Object mainAsset;

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}
}
