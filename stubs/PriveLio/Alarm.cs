// Stand-in for the maker's local notifications: registering and clearing them logs a line
using System;
using UnityEngine;

namespace PriveLio
{
	public static class Alarm
	{
		public static void Register(string id, string title, string body, DateTime date, bool repeat)
		{
			Debug.Log("Alarm: " + id + " at " + date.ToString("yyyy/MM/dd HH:mm") + " \"" + title + "\"" + (repeat ? " (repeat)" : ""));
		}

		public static void AllUnregister()
		{
			Debug.Log("Alarm: all unregistered");
		}
	}
}
