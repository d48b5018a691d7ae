// Stand-in for the engine's MovieTexture: a movie that shows nothing. No video is decoded: a movie
// plays for the length in seconds that its placeholder file holds as text (an empty file: none), or
// on while it loops.
using System.Globalization;

namespace UnityEngine
{
	public sealed class MovieTexture : Texture
	{
		internal WWW source;

		bool playing;

		float started;

		float length;

		public bool loop;

		public bool isPlaying
		{
			get { return playing && (loop || Time.frameCount / 60f - started < length); }
		}

		/// <summary>A movie from a WWW is ready once its data is read.</summary>
		public bool isReadyToPlay
		{
			get { return source == null || source.isDone; }
		}

		public void Play()
		{
			playing = true;
			started = Time.frameCount / 60f;
			float.TryParse(source == null ? "" : System.Text.Encoding.UTF8.GetString(source.data), NumberStyles.Float, CultureInfo.InvariantCulture, out length);
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
