// Stand-in for the engine's legacy Animation: states by clip name that advance in the frame by their
// speed, wrap, fade their weights and stop; no pose is sampled.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();

		internal List<int> syncedLayers = new List<int>();

		public AnimationClip clip;

		/// <summary>The wrap mode of the states whose own mode is Default.</summary>
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationState state = new AnimationState();
			state.clip = clip;
			state.name = newName;
			states.Add(state);
		}

		public void RemoveClip(string clipName)
		{
			states.RemoveAll(s => s.name == clipName);
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = this[name];
			return state == null ? null : state.clip;
		}

		/// <summary>Plays the default clip, which is one of the states as the inspector lists it.</summary>
		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			if (this[clip.name] == null)
			{
				AddClip(clip, clip.name);
			}
			return Play(clip.name);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		/// <summary>Stops the others at once; a state that is already playing goes on from where it is.</summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return false;
			}
			foreach (AnimationState other in states)
			{
				if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer))
				{
					other.Stop();
				}
			}
			state.enabled = true;
			state.weight = 1f;
			return true;
		}

		/// <summary>The old form: Mix plays the state beside the others.</summary>
		public bool Play(string animation, AnimationPlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return false;
			}
			state.enabled = true;
			state.weight = 1f;
			return true;
		}

		public void CrossFade(string animation)
		{
			CrossFade(animation, 0.3f);
		}

		/// <summary>Fades the state in and the others of its layer out over fadeLength; those stop when faded out.</summary>
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return;
			}
			foreach (AnimationState other in states)
			{
				if (other != state && other.enabled && other.layer == state.layer)
				{
					other.FadeTo(0f, fadeLength, true);
				}
			}
			state.FadeTo(1f, fadeLength, false);
		}

		/// <summary>Fades the state's weight towards targetWeight over 0.3 s; the other states are left as they are.</summary>
		public void Blend(string animation, float targetWeight)
		{
			AnimationState state = this[animation];
			if (state != null)
			{
				state.FadeTo(targetWeight, 0.3f, false);
			}
		}

		public void Stop()
		{
			foreach (AnimationState state in states)
			{
				state.Stop();
			}
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				state.Stop();
			}
		}

		/// <summary>From now on the playing states of the layer keep one normalized time, weighted by their weights.</summary>
		public void SyncLayer(int layer)
		{
			if (!syncedLayers.Contains(layer))
			{
				syncedLayers.Add(layer);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}

		internal override void Message(string name)
		{
			if (name == "Awake" && enabledFlag)
			{
				Play();
			}
		}

		internal override void CopiedFrom(Component original)
		{
			states = new List<AnimationState>();
			foreach (AnimationState state in ((Animation)original).states)
			{
				states.Add(state.Copy());
			}
		}

		internal void Advance(float deltaTime)
		{
			List<AnimationState> playing = states.FindAll(s => s.enabled);
			foreach (AnimationState state in playing)
			{
				state.time += deltaTime * state.speed;
			}
			foreach (int layer in syncedLayers)
			{
				Sync(playing, layer);
			}
			foreach (AnimationState state in playing)
			{
				state.Fade(deltaTime);
				WrapMode mode = state.wrapMode == WrapMode.Default ? wrapMode : state.wrapMode;
				bool once = mode == WrapMode.Once || mode == WrapMode.Default;
				if (state.enabled && once && (state.speed < 0f ? state.time <= 0f : state.time >= state.length))
				{
					state.Stop();
				}
			}
		}

		static void Sync(List<AnimationState> playing, int layer)
		{
			float total = 0f;
			float sum = 0f;
			foreach (AnimationState state in playing)
			{
				if (state.layer == layer && state.length > 0f)
				{
					total += state.weight;
					sum += state.weight * state.normalizedTime;
				}
			}
			if (total <= 0f)
			{
				return;
			}
			foreach (AnimationState state in playing)
			{
				if (state.layer == layer && state.length > 0f)
				{
					state.normalizedTime = sum / total;
				}
			}
		}
	}

	/// <summary>A clip on an Animation: its time runs on past the length while it loops (as the engine documents it).</summary>
	public sealed class AnimationState : TrackedReference
	{
		float weightValue;

		float targetWeight;

		float fadeSpeed;

		bool stopWhenFaded;

		public AnimationClip clip;

		public string name;

		public bool enabled;

		public float time;

		public float speed = 1f;

		public int layer;

		public WrapMode wrapMode;

		/// <summary>Setting the weight ends a fade that was under way.</summary>
		public float weight
		{
			get { return weightValue; }
			set
			{
				weightValue = value;
				fadeSpeed = 0f;
				stopWhenFaded = false;
			}
		}

		public float length
		{
			get { return clip == null ? 0f : clip.length; }
		}

		public float normalizedTime
		{
			get { return length == 0f ? 0f : time / length; }
			set { time = value * length; }
		}

		public void AddMixingTransform(Transform mix)
		{
		}

		internal void FadeTo(float target, float fadeLength, bool stop)
		{
			if (!enabled)
			{
				enabled = true;
				weightValue = 0f;
			}
			targetWeight = target;
			stopWhenFaded = stop;
			fadeSpeed = fadeLength > 0f ? Mathf.Max(Mathf.Abs(target - weightValue), 0.0001f) / fadeLength : float.PositiveInfinity;
			Fade(0f);
		}

		internal void Fade(float deltaTime)
		{
			if (fadeSpeed == 0f)
			{
				return;
			}
			weightValue = float.IsPositiveInfinity(fadeSpeed) ? targetWeight : Mathf.MoveTowards(weightValue, targetWeight, fadeSpeed * deltaTime);
			if (weightValue == targetWeight)
			{
				fadeSpeed = 0f;
				if (stopWhenFaded)
				{
					Stop();
				}
			}
		}

		internal void Stop()
		{
			enabled = false;
			time = 0f;
			fadeSpeed = 0f;
			stopWhenFaded = false;
		}

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference exists)
		{
			return exists != null;
		}
	}

	public sealed class AnimationClip : Object
	{
		internal float lengthSeconds;

		public float length
		{
			get { return lengthSeconds; }
		}
	}

	/// <summary>The argument of the game's animation event receivers.</summary>
	public sealed class AnimationEvent
	{
		public string stringParameter;
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum AnimationPlayMode
	{
		Mix = 2
	}
}
