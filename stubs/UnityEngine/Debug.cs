// Stand-in for Unity's Debug (UnityEngine): log lines to standard output, flushed at once.
using System;

namespace UnityEngine {
	public sealed class Debug {
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }

		static void Write(string prefix, object message) {
			Console.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
			Console.Out.Flush();
		}
	}
}
