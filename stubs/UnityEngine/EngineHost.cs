// Stand-in for the engine's host side: what the host program uses to register levels, feed input,
// make blank placeholder assets and step frames. It is not part of the engine's scripting surface.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();

		/// <summary>Exceptions that scripts threw and the engine logged.</summary>
		public static List<Exception> Exceptions
		{
			get { return Debug.exceptions; }
		}

		/// <summary>Registers the builder of a level; its index is the order of registration.</summary>
		public static void RegisterLevel(string name, Action builder)
		{
			if (!Runtime.levels.Contains(name))
			{
				Runtime.levels.Add(name);
			}
			Runtime.builders[name] = builder;
		}

		/// <summary>Empties the scene, time, input and resources, keeping the registered levels.</summary>
		public static void Reset()
		{
			Runtime.Reset();
			Physics.Reset();
			Time.Reset();
			Input.Reset();
			resources.Clear();
			Debug.exceptions.Clear();
		}

		/// <summary>Loads a level at once, as the player does at start.</summary>
		public static void LoadLevel(string name)
		{
			Runtime.LoadLevel(name);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Runtime.Frame();
			}
		}

		public static void Press(KeyCode key)
		{
			Input.Press(key);
		}

		public static void Release(KeyCode key)
		{
			Input.Release(key);
		}

		/// <summary>Moves the mouse; the origin is the bottom left of the screen.</summary>
		public static void MoveMouse(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
		}

		public static void SetAxis(string name, float value)
		{
			Input.SetAxis(name, value);
		}

		public static void Type(string text)
		{
			Input.inputString += text;
		}

		public static void SetLayer(string name, int number)
		{
			LayerMask.names[number] = name;
		}

		/// <summary>Makes an object a prefab: an asset that lives outside the scene until it is instantiated.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isAsset = true;
			return go;
		}

		/// <summary>Puts an asset where Resources.Load finds it.</summary>
		public static void AddResource(string path, Object asset)
		{
			resources[path] = asset;
		}

		public static Material BlankMaterial(string name, int width, int height)
		{
			Material material = new Material(Shader.Find("Diffuse"));
			material.name = name;
			material.mainTexture = new Texture2D(width, height);
			return material;
		}

		public static AudioClip SilentClip(string name, float length)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.lengthSeconds = length;
			return clip;
		}

		public static AnimationClip Clip(string name, float length)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			clip.lengthSeconds = length;
			return clip;
		}
	}
}
