// Stand-in for the engine's MovieTexture: a movie that plays for its length and shows nothing.
namespace UnityEngine
{
	public sealed class MovieTexture : Texture
	{
		public bool loop;

		public bool isPlaying
		{
			get { return false; }
		}

		public bool isReadyToPlay
		{
			get { return true; }
		}

		public float duration
		{
			get { return 0f; }
		}

		public AudioClip audioClip
		{
			get { return null; }
		}

		public void Play()
		{
		}

		public void Stop()
		{
		}

		public void Pause()
		{
		}
	}
}
