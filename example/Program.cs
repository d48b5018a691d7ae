// The host's part: registers the levels, loads the first one and plays the input script.
using System;
using System.IO;
using UnityEngine;

public static class Host
{
	public static int Main(string[] args)
	{
		string level = args.Length > 0 ? args[0] : "MainMenu";
		TextReader script = args.Length > 1 && args[1] != "-" ? File.OpenText(args[1]) : Console.In;
		for (int i = 2; i < args.Length; i++)
		{
			Levels.GameSettings.Add(args[i]);
		}
		Levels.Register();
		EngineHost.LoadLevel(level);
		InputScript.Run(script);
		return 0;
	}
}
