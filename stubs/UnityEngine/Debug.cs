// Stand-in for the Unity engine's console log (UnityEngine.Debug): writes to standard error only when UNITY_STUB_LOG=1.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string level, object message)
		{
			if (Environment.GetEnvironmentVariable("UNITY_STUB_LOG") == "1") Console.Error.WriteLine(level + message);
		}

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}
}
