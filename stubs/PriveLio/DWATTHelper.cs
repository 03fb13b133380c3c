// Stand-in for the maker's analytics helper: each event logs a line
using UnityEngine;

public static class DWATTHelper
{
	public static string AdRevision;

	public static void logEvent(string name, params object[] args)
	{
		Debug.Log("Event: " + name + (args != null && args.Length > 0 ? " " + string.Join(", ", args) : ""));
	}

	public static void startStageEvent(string stage)
	{
		Debug.Log("Event: stage start " + stage);
	}

	public static void endStageEvent(bool clear, int stars)
	{
		Debug.Log("Event: stage end " + (clear ? "clear " + stars : "quit"));
	}
}
