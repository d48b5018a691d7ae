// Stand-in for the engine's Component, Behaviour and MonoBehaviour: shortcuts and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		internal bool awoken;

		internal bool started;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		/// <summary>
		/// This stub's tag can only be read, while Unity's Component.tag can also be set, which
		/// sets the game object's tag.
		/// </summary>
		public string tag
		{
			get { return owner.tag; }
		}

		public Rigidbody rigidbody { get { return owner.rigidbody; } }

		public Animation animation { get { return owner.animation; } }

		public AudioSource audio { get { return owner.audio; } }

		public Renderer renderer { get { return owner.renderer; } }

		public Collider collider { get { return owner.collider; } }

		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return owner.GetComponentInChildren<T>();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return owner.GetComponentsInChildren(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return owner.GetComponentsInChildren<T>();
		}

		/// <summary>Called on the copy after Instantiate has copied the fields; components with inner state copy it here.</summary>
		internal virtual void CopiedFrom(Component original)
		{
		}

		/// <summary>Where the engine's own components, which get no script messages, follow Awake, OnEnable and OnDisable.</summary>
		internal virtual void Message(string name)
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
				{
					return;
				}
				enabledFlag = value;
				Runtime.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Runtime.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Runtime.CallRaw(this, methodName, value) as IEnumerator;
			return routine == null ? null : Runtime.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Runtime.StopCoroutines(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
