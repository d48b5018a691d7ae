// Stand-in for the engine's Debug: messages a player would see go to standard output, errors to standard error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		internal static List<Exception> exceptions = new List<Exception>();

		internal static void Output(string line)
		{
			Console.WriteLine(line);
		}

		public static void Log(object message)
		{
			Output(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogException(Exception exception)
		{
			exceptions.Add(exception);
			Console.Error.WriteLine(exception);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
