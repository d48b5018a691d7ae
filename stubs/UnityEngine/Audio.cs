// Stand-in for the engine's audio: an AudioSource plays its clip for the clip's length at its pitch and
// makes no sound; each clip started is printed as `[sound] NAME` at the end of its frame, unless its
// source is muted by then.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		/// <summary>The clips started in this frame, with the sources that play them.</summary>
		internal static List<KeyValuePair<AudioSource, string>> started = new List<KeyValuePair<AudioSource, string>>();

		internal float position;

		internal bool playing;

		internal bool paused;

		internal List<float> oneShots = new List<float>();

		public AudioClip clip;

		public float volume = 1f;

		public float pitch = 1f;

		public bool loop;

		public bool mute;

		public bool playOnAwake = true;

		public float maxDistance = 500f;

		public AudioRolloffMode rolloffMode;

		/// <summary>The clip, not the one-shots played beside it.</summary>
		public bool isPlaying
		{
			get { return playing && !paused; }
		}

		/// <summary>Plays the clip from its start, or goes on where Pause left it.</summary>
		public void Play()
		{
			if (paused)
			{
				paused = false;
				if (playing)
				{
					return;
				}
			}
			if (clip == null)
			{
				return;
			}
			position = 0f;
			playing = true;
			started.Add(new KeyValuePair<AudioSource, string>(this, clip.name));
		}

		public void Pause()
		{
			paused = true;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			position = 0f;
			oneShots.Clear();
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
			{
				oneShots.Add(clip.length);
				started.Add(new KeyValuePair<AudioSource, string>(this, clip.name));
			}
		}

		internal override void Message(string name)
		{
			if (name == "OnEnable" && playOnAwake)
			{
				Play();
			}
			else if (name == "OnDisable")
			{
				Stop();
			}
		}

		internal void Advance(float deltaTime)
		{
			if (paused)
			{
				return;
			}
			float played = deltaTime * Mathf.Abs(pitch);
			if (playing)
			{
				float length = clip == null ? 0f : clip.length;
				position += played;
				if (position >= length)
				{
					if (loop && length > 0f)
					{
						position %= length;
					}
					else
					{
						playing = false;
						position = 0f;
					}
				}
			}
			for (int i = oneShots.Count - 1; i >= 0; i--)
			{
				oneShots[i] -= played;
				if (oneShots[i] <= 0f)
				{
					oneShots.RemoveAt(i);
				}
			}
		}

		/// <summary>Prints the clips started in this frame whose sources are not muted: what a player hears.</summary>
		internal static void Announce()
		{
			foreach (KeyValuePair<AudioSource, string> sound in started)
			{
				if (!sound.Key.mute)
				{
					Debug.Output("[sound] " + sound.Value);
				}
			}
			started.Clear();
		}
	}

	public sealed class AudioClip : Object
	{
		internal float lengthSeconds;

		public float length
		{
			get { return lengthSeconds; }
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1
	}
}
