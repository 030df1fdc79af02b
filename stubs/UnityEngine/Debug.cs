// Stand-in for the Unity engine's UnityEngine.Debug: the log goes to Debug.Writer (standard error
// unless the host or a test sets another writer, e.g. TextWriter.Null).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static TextWriter Writer = Console.Error;

		public static bool isDebugBuild { get { return false; } }

		static void Write(string kind, object message)
		{
			Writer.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}
}
