// Stand-in for the maker's debugger: log lines, and an Assert that logs a failure and goes on
using UnityEngine;

namespace PriveLio.Diagnostics
{
	public static class Debugger
	{
		public static void Log(object message)
		{
			Debug.Log(Text(message));
		}

		public static void LogWarning(object message)
		{
			Debug.LogWarning(Text(message));
		}

		public static void LogError(object message)
		{
			Debug.LogError(Text(message));
		}

		public static void Assert(bool condition)
		{
			if (!condition) Debug.LogError("Assert failed");
		}

		public static void Assert(bool condition, string message)
		{
			if (!condition) Debug.LogError("Assert failed: " + message);
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
