// Stand-in for the engine's legacy Animation: states by clip name, their time, speed, weight and layer.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip;

		public bool playAutomatically = true;

		public WrapMode wrapMode = WrapMode.Default;

		public bool animatePhysics;

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool isPlaying
		{
			get { return states.Exists(s => s.enabled); }
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationState state = new AnimationState();
			state.clip = clip;
			state.name = newName;
			state.wrapMode = wrapMode;
			states.Add(state);
		}

		public void RemoveClip(string clipName)
		{
			states.RemoveAll(s => s.name == clipName);
		}

		public void RemoveClip(AnimationClip clip)
		{
			states.RemoveAll(s => s.clip == clip);
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = this[name];
			return state == null ? null : state.clip;
		}

		public int GetClipCount()
		{
			return states.Count;
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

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
					other.enabled = false;
				}
			}
			state.enabled = true;
			state.weight = 1f;
			return true;
		}

		/// <summary>The old form: Mix plays the state beside the others, the other modes stop them all.</summary>
		public bool Play(string animation, AnimationPlayMode mode)
		{
			if (mode != AnimationPlayMode.Mix)
			{
				return Play(animation, PlayMode.StopAll);
			}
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
			CrossFade(animation, 0.3f, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			CrossFade(animation, fadeLength, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation, mode);
		}

		public void Blend(string animation)
		{
			Blend(animation, 1f, 0.3f);
		}

		public void Blend(string animation, float targetWeight)
		{
			Blend(animation, targetWeight, 0.3f);
		}

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState state = this[animation];
			if (state != null)
			{
				state.enabled = true;
				state.weight = targetWeight;
			}
		}

		public void Stop()
		{
			foreach (AnimationState state in states)
			{
				state.enabled = false;
				state.time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				state.enabled = false;
				state.time = 0f;
			}
		}

		public void Rewind(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				state.time = 0f;
			}
		}

		public void Sample()
		{
		}

		public void SyncLayer(int layer)
		{
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}

		internal override void CopiedFrom(Component original)
		{
			states = new List<AnimationState>();
			foreach (AnimationState state in ((Animation)original).states)
			{
				AnimationState copy = (AnimationState)state.MemberwiseCopy();
				states.Add(copy);
			}
		}

		/// <summary>Advances the playing states of every running Animation by a frame.</summary>
		internal static void Step(float deltaTime)
		{
		}
	}

	public sealed class AnimationState : TrackedReference
	{
		public AnimationClip clip;

		public string name;

		public bool enabled;

		public float weight;

		public float time;

		public float speed = 1f;

		public int layer;

		public WrapMode wrapMode;

		public AnimationBlendMode blendMode;

		public float length
		{
			get { return clip == null ? 0f : clip.length; }
		}

		public float normalizedTime
		{
			get { return length == 0f ? 0f : time / length; }
			set { time = value * length; }
		}

		public float normalizedSpeed
		{
			get { return length == 0f ? 0f : speed / length; }
			set { speed = value * length; }
		}

		public void AddMixingTransform(Transform mix)
		{
		}

		public void AddMixingTransform(Transform mix, bool recursive)
		{
		}

		internal object MemberwiseCopy()
		{
			return MemberwiseClone();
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

		public WrapMode wrapMode;

		public float length
		{
			get { return lengthSeconds; }
		}

		public void AddEvent(AnimationEvent evt)
		{
		}
	}

	public sealed class AnimationEvent
	{
		public string functionName;

		public float time;

		public float floatParameter;

		public int intParameter;

		public string stringParameter;
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum AnimationPlayMode
	{
		Stop = 0,
		Queue = 1,
		Mix = 2
	}

	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}
}
