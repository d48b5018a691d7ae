// Plays an input script, one command a line: frames N, seconds S, press KEY, release KEY, tap KEY,
// mouse X Y, click X Y, axis NAME VALUE, type TEXT, # comment. KEY is a KeyCode name; the mouse's
// origin is the bottom left of the screen.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class InputScript
{
	public static void Run(string text)
	{
		Run(new StringReader(text));
	}

	public static void Run(TextReader script)
	{
		string line;
		while ((line = script.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			string rest = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "frames":
					EngineHost.Frames(int.Parse(rest));
					break;
				case "seconds":
					EngineHost.Frames((int)Math.Round(Number(rest) * 60f));
					break;
				case "press":
					EngineHost.Press(Key(rest));
					break;
				case "release":
					EngineHost.Release(Key(rest));
					break;
				case "tap":
					Tap(Key(rest));
					break;
				case "mouse":
					Mouse(rest);
					break;
				case "click":
					Mouse(rest);
					Tap(KeyCode.Mouse0);
					break;
				case "axis":
					string[] axis = rest.Split(' ');
					EngineHost.SetAxis(string.Join(" ", axis, 0, axis.Length - 1), Number(axis[axis.Length - 1]));
					break;
				case "type":
					EngineHost.Type(rest);
					break;
				default:
					throw new FormatException("unknown command: " + line);
			}
		}
	}

	/// <summary>Holds the key for a frame, then lets it go for a frame.</summary>
	static void Tap(KeyCode key)
	{
		EngineHost.Press(key);
		EngineHost.Frames(1);
		EngineHost.Release(key);
		EngineHost.Frames(1);
	}

	static void Mouse(string rest)
	{
		string[] xy = rest.Split(' ');
		EngineHost.MoveMouse(Number(xy[0]), Number(xy[1]));
	}

	static KeyCode Key(string name)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), name.Trim(), true);
	}

	static float Number(string text)
	{
		return float.Parse(text.Trim(), CultureInfo.InvariantCulture);
	}
}
