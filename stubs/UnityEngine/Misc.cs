// Stand-in for Unity's Debug, attributes, Handheld, QualitySettings, AudioListener and WWW: log lines and plain values, no network.
using System;
using System.Net;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }

		// the exception and where it was thrown, on one line
		public static void LogException(Exception exception)
		{
			string where = "";
			if (exception.StackTrace != null)
			{
				string first = exception.StackTrace.Split('\n')[0].Trim();
				where = " (" + first + ")";
			}
			Console.Out.WriteLine(exception.GetType().Name + ": " + exception.Message + where);
		}

		public static void Assert(bool condition) { Assert(condition, "Assertion failed"); }

		public static void Assert(bool condition, object message)
		{
			if (!condition)
			{
				LogError("Assertion failed: " + Text(message));
			}
		}

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public static class Handheld
	{
		public static void StartActivityIndicator()
		{
		}

		public static void StopActivityIndicator()
		{
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
	}

	// no network here: a request ends at once with an error
	public class WWW : CustomYieldInstruction
	{
		public WWW(string url)
		{
			this.url = url;
		}

		public string url { get; private set; }
		public string error { get { return "no network"; } }
		public string text { get { return ""; } }
		public override bool keepWaiting { get { return false; } }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
