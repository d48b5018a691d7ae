// Stand-in for the engine's WWW: reads file:// addresses at once and http(s):// addresses in the
// background; gives a movie or an asset bundle once read.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static HttpClient client;

		string failure;

		internal byte[] data = new byte[0];

		volatile bool done;

		MovieTexture movieTexture;

		AssetBundle bundle;

		public string url;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				Read(Uri.UnescapeDataString(url.Substring("file://".Length)));
			}
			else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				Task.Run(Download);
			}
			else
			{
				failure = "Unsupported URL: " + url;
				done = true;
			}
		}

		public bool isDone
		{
			get { return done; }
		}

		/// <summary>The movie in the data; it is ready to play once the data is read, and plays for the length in seconds that the data holds.</summary>
		public MovieTexture movie
		{
			get
			{
				if (movieTexture == null)
				{
					movieTexture = new MovieTexture();
					movieTexture.source = this;
				}
				return movieTexture;
			}
		}

		/// <summary>Null until read or when the read failed; its main asset is a blank object named after the file.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && done && failure == null)
				{
					string name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
					GameObject main = new GameObject(Uri.UnescapeDataString(name));
					main.isAsset = true;
					bundle = new AssetBundle();
					bundle.name = main.name;
					bundle.mainAsset = main;
				}
				return bundle;
			}
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}

		void Read(string path)
		{
			try
			{
				data = File.ReadAllBytes(path);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				failure = "Couldn't open file " + path;
			}
			done = true;
		}

		async Task Download()
		{
			try
			{
				if (client == null)
				{
					client = new HttpClient();
				}
				using (HttpResponseMessage response = await client.GetAsync(url))
				{
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
					{
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
			{
				failure = e.Message;
			}
			done = true;
		}
	}

	public sealed class AssetBundle : Object
	{
		public Object mainAsset;
	}
}
