// Stand-in for the engine's MovieTexture: a movie that shows nothing. No video is decoded, so every
// movie has the length of a blank placeholder, none: it stops as soon as it starts unless it loops.
namespace UnityEngine
{
	public sealed class MovieTexture : Texture
	{
		internal WWW source;

		bool playing;

		public bool loop;

		public bool isPlaying
		{
			get { return playing && loop; }
		}

		/// <summary>A movie from a WWW is ready once its data is read.</summary>
		public bool isReadyToPlay
		{
			get { return source == null || source.isDone; }
		}

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
