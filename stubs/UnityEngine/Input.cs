// Stand-in for the engine's Input: keys, mouse and axes as the host's input script feeds them; the
// movement axes also follow their keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();

		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		static HashSet<KeyCode> released = new HashSet<KeyCode>();

		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;

		public static string inputString = "";

		internal static void Press(KeyCode key)
		{
			if (held.Add(key))
			{
				pressed.Add(key);
			}
		}

		internal static void Release(KeyCode key)
		{
			if (held.Remove(key))
			{
				released.Add(key);
			}
		}

		internal static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		internal static void EndFrame()
		{
			pressed.Clear();
			released.Clear();
			inputString = "";
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			axes.Clear();
			mousePosition = Vector3.zero;
		}

		/// <summary>The key that the engine's name stands for, such as "escape", "left shift", "a" or "1".</summary>
		static KeyCode Named(string name)
		{
			switch (name)
			{
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
				case "return": return KeyCode.Return;
				case "tab": return KeyCode.Tab;
				case "backspace": return KeyCode.Backspace;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "left shift": return KeyCode.LeftShift;
				case "right shift": return KeyCode.RightShift;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
				case "left alt": return KeyCode.LeftAlt;
				case "right alt": return KeyCode.RightAlt;
				case "mouse 0": return KeyCode.Mouse0;
				case "mouse 1": return KeyCode.Mouse1;
				case "mouse 2": return KeyCode.Mouse2;
			}
			if (name.Length == 1 && char.IsDigit(name[0]))
			{
				return KeyCode.Alpha0 + (name[0] - '0');
			}
			if (name.Length == 1 && char.IsLetter(name[0]))
			{
				return (KeyCode)Enum.Parse(typeof(KeyCode), name.ToUpperInvariant());
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return released.Contains(key);
		}

		public static bool GetKey(string name)
		{
			return GetKey(Named(name));
		}

		public static bool GetKeyDown(string name)
		{
			return GetKeyDown(Named(name));
		}

		/// <summary>What the script set; else, as the engine's default input settings have them, "Horizontal" from A/D and the left and right arrows and "Vertical" from S/W and the down and up arrows.</summary>
		public static float GetAxis(string axisName)
		{
			float value;
			if (axes.TryGetValue(axisName, out value))
			{
				return value;
			}
			switch (axisName)
			{
				case "Horizontal": return Keys(KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow);
				case "Vertical": return Keys(KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow);
			}
			return 0f;
		}

		/// <summary>1 while a positive key is held, -1 while a negative one is, 0 for both or none.</summary>
		static float Keys(KeyCode negative, KeyCode altNegative, KeyCode positive, KeyCode altPositive)
		{
			return (GetKey(positive) || GetKey(altPositive) ? 1f : 0f) - (GetKey(negative) || GetKey(altNegative) ? 1f : 0f);
		}

		public static bool anyKey
		{
			get { return held.Count > 0; }
		}
	}
}
