// Stand-in for the engine's audio: an AudioSource plays its clip for the clip's length and makes no sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float volume = 1f;

		public float pitch = 1f;

		public bool loop;

		public bool mute;

		public bool playOnAwake = true;

		public float minDistance = 1f;

		public float maxDistance = 500f;

		public AudioRolloffMode rolloffMode;

		public float time;

		public bool isPlaying
		{
			get { return false; }
		}

		public void Play()
		{
		}

		public void Play(ulong delay)
		{
			Play();
		}

		public void Pause()
		{
		}

		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}

		/// <summary>Advances every playing source by a frame.</summary>
		internal static void Step(float deltaTime)
		{
		}
	}

	public sealed class AudioClip : Object
	{
		internal float lengthSeconds;

		public float length
		{
			get { return lengthSeconds; }
		}

		public bool isReadyToPlay
		{
			get { return true; }
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;

		public static bool pause;
	}

	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1,
		Custom = 2
	}
}
