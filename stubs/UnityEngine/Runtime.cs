// Stand-in for the engine's player loop: the scene's objects, messages, coroutines, Destroy and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		static List<GameObject> registry = new List<GameObject>();

		static List<Coroutine> coroutines = new List<Coroutine>();

		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static List<string> levels = new List<string>();

		internal static Dictionary<string, Action> builders = new Dictionary<string, Action>();

		internal static string pendingLevel;

		internal static bool loading;

		static List<Component> deferred = new List<Component>();

		internal static void Reset()
		{
			foreach (GameObject go in registry.ToArray())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			registry.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			deferred.Clear();
			AudioSource.started.Clear();
			pendingLevel = null;
			loading = false;
			Object.nextId = 1;
		}

		internal static void Register(GameObject go)
		{
			registry.Add(go);
		}

		/// <summary>The live objects of the scene, prefabs and destroyed objects left out.</summary>
		internal static List<GameObject> Objects()
		{
			return registry.FindAll(go => go.InScene);
		}

		internal static Type FindType(string name)
		{
			Type type;
			if (!types.TryGetValue(name, out type))
			{
				// Loads the game's scripts, which no code may have touched yet.
				Type.GetType(name + ", Assembly-CSharp");
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name);
					if (type != null && typeof(Component).IsAssignableFrom(type))
					{
						break;
					}
					type = null;
				}
				types[name] = type;
			}
			return type;
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found = null;
			if (!typeof(MonoBehaviour).IsAssignableFrom(type) || methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls the method and gives back what it returns.</summary>
		internal static object CallRaw(Component component, string name, object value)
		{
			MethodInfo method = FindMethod(component.GetType(), name);
			if (method == null)
			{
				return null;
			}
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				return method.Invoke(component, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>Sends a message: a method that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call(Component component, string name, object value)
		{
			component.Message(name);
			IEnumerator routine = CallRaw(component, name, value) as IEnumerator;
			if (routine != null && component is MonoBehaviour)
			{
				StartCoroutine((MonoBehaviour)component, routine, null);
			}
		}

		static bool Live(Component c)
		{
			return !c.destroyed && c.gameObject.activeFlag && c.gameObject.InScene;
		}

		static bool Running(Component c)
		{
			Behaviour b = c as Behaviour;
			return Live(c) && c.awoken && (b == null || b.enabledFlag);
		}

		internal static void Added(Component component)
		{
			if (loading)
			{
				deferred.Add(component);
			}
			else if (Live(component))
			{
				Wake(component);
			}
		}

		static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null);
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledFlag && Live(c))
			{
				Call(c, "OnEnable", null);
			}
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (!go.InScene || loading)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				if (go.activeFlag)
				{
					Wake(c);
				}
				else if (c.awoken && (!(c is Behaviour) || ((Behaviour)c).enabledFlag))
				{
					Call(c, "OnDisable", null);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!Live(b) || !b.awoken || loading)
			{
				return;
			}
			Call(b, b.enabledFlag ? "OnEnable" : "OnDisable", null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.name = name;
			// With an inactive or destroyed owner the coroutine is only marked done. Unity logs an
			// error that the coroutine could not be started.
			if (!Live(owner))
			{
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.LogException(e);
				return;
			}
			object wait = co.routine.Current;
			if (wait is IEnumerator)
			{
				wait = StartCoroutine(co.owner, (IEnumerator)wait, null);
			}
			co.wait = wait;
			co.frame = Time.frameCount;
			if (wait is WaitForSeconds)
			{
				co.resumeAt = Time.time + ((WaitForSeconds)wait).seconds;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object wait = co.wait;
			if (wait is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame)
			{
				return false;
			}
			if (wait is WaitForSeconds)
			{
				return Time.time >= co.resumeAt;
			}
			if (wait is Coroutine)
			{
				return ((Coroutine)wait).done;
			}
			if (wait is WWW)
			{
				return ((WWW)wait).isDone;
			}
			return co.frame < Time.frameCount;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && !Live(co.owner))
				{
					co.done = true;
				}
				if (!co.done && Ready(co, endOfFrame))
				{
					Advance(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == owner && co.name == name)
				{
					co.done = true;
				}
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components.ToArray())
				{
					Retire(c);
				}
				if (go.transform.parentTransform != null)
				{
					go.transform.parentTransform.children.Remove(go.transform);
					go.transform.parentTransform = null;
				}
				go.destroyed = true;
				registry.Remove(go);
			}
			else if (obj is Component && !(obj is Transform))
			{
				Retire((Component)obj);
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			else
			{
				// A Transform also ends up here, where it is only flagged and its object stays
				// whole. Unity refuses to destroy a Transform and logs an error.
				obj.destroyed = true;
			}
		}

		static void Retire(Component c)
		{
			if (c.awoken && Live(c) && (!(c is Behaviour) || ((Behaviour)c).enabledFlag))
			{
				Call(c, "OnDisable", null);
			}
			if (c.awoken)
			{
				Call(c, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		static void RunDestroyQueue()
		{
			List<KeyValuePair<Object, float>> due = destroyQueue.FindAll(d => d.Value <= Time.time);
			destroyQueue.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in due)
			{
				DestroyNow(d.Key);
			}
		}

		/// <summary>Sends a message to every running behaviour of the scene, in creation order.</summary>
		internal static void Broadcast(string name, object value, bool start)
		{
			foreach (GameObject go in Objects())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour) || !Running(c))
					{
						continue;
					}
					if (start && !c.started)
					{
						c.started = true;
						Call(c, "Start", null);
						if (!Running(c))
						{
							continue;
						}
					}
					Call(c, name, value);
				}
			}
		}

		/// <summary>Advances each live component of the type (an enabled one, if it is a Behaviour) on an active object of the scene.</summary>
		static void Step<T>(Action<T> advance) where T : Component
		{
			foreach (GameObject go in Objects())
			{
				if (!go.activeFlag)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (c is T && !c.destroyed && (b == null || b.enabledFlag))
					{
						advance((T)c);
					}
				}
			}
		}

		internal static void Build(Action builder)
		{
			bool was = loading;
			loading = true;
			try
			{
				builder();
			}
			finally
			{
				loading = was;
			}
			if (!loading)
			{
				List<Component> wake = new List<Component>(deferred);
				deferred.Clear();
				foreach (Component c in wake)
				{
					if (Live(c))
					{
						Wake(c);
					}
				}
			}
		}

		internal static void LoadLevel(string name)
		{
			foreach (GameObject go in registry.ToArray())
			{
				if (go.transform.parent == null && !go.keepOnLoad && go.InScene)
				{
					DestroyNow(go);
				}
			}
			Application.loadedLevelName = name;
			Debug.Output("[level] " + name);
			Build(builders[name]);
			foreach (GameObject go in Objects())
			{
				go.SendMessage("OnLevelWasLoaded", levels.IndexOf(name));
			}
		}

		internal static void Frame()
		{
			Time.frameCount++;
			// Each frame lasts one sixtieth of a second times timeScale. Unity measures the real
			// time that passed between frames.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate", null, true);
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;
			Broadcast("Update", null, true);
			RunCoroutines(false);
			Step<Animation>(animation => animation.Advance(frameDelta));
			Step<AudioSource>(source => source.Advance(1f / 60f));
			Step<ParticleEmitter>(emitter => emitter.Advance(frameDelta));
			Broadcast("LateUpdate", null, true);
			Camera.Render();
			// OnGUI is sent once a frame here. Unity calls it at least twice a frame, for layout
			// and repaint, and again for each input event.
			Broadcast("OnGUI", null, false);
			RunCoroutines(true);
			RunDestroyQueue();
			AudioSource.Announce();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
			Input.EndFrame();
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CopyHierarchy(source, map, made);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
					((Component)pair.Value).CopiedFrom((Component)pair.Key);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in made)
			{
				Added(c);
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeFlag = source.activeFlag;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component made1 = (Component)Activator.CreateInstance(c.GetType(), true);
				made1.gameObject = copy;
				copy.components.Add(made1);
				map[c] = made1;
				made.Add(made1);
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyHierarchy(child.gameObject, map, made);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Runtime).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (engine || Serialized(f))
					{
						f.SetValue(copy, CopyValue(f.GetValue(source), map, 0));
					}
				}
			}
		}

		/// <summary>Of generic collections the engine saves only List; a copy keeps its own dictionaries.</summary>
		static bool Serialized(FieldInfo f)
		{
			Type type = f.FieldType;
			// Only public fields count here. Unity also copies private fields marked
			// SerializeField.
			return !f.IsDefined(typeof(NonSerializedAttribute), false) && f.IsPublic && (!type.IsGenericType || type.GetGenericTypeDefinition() == typeof(List<>));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			Object obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				}
				return array;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(CopyValue(item, map, depth + 1));
				}
				return list;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && depth < 8 && type.Assembly != typeof(object).Assembly && type.Assembly != typeof(Runtime).Assembly)
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						f.SetValue(copy, Serialized(f) ? CopyValue(f.GetValue(value), map, depth + 1) : f.GetValue(value));
					}
				}
				return copy;
			}
			// Any other object is shared between the source and the copy. Unity does not serialize
			// such a field, so its copy would keep the value its own constructor gave.
			return value;
		}
	}
}
