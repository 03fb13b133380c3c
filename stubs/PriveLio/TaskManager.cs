// Stand-in for the maker's task manager: actions run later on the engine loop by a kept hidden object (after frames, after seconds, on the main thread)
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TaskManager
{
	class Task
	{
		public Action action;
		public int frame;
		public float time;

		public bool Due(int f, float t)
		{
			return frame <= f && time <= t;
		}
	}

	static readonly List<Task> tasks = new List<Task>();
	static TaskManagerRunner runner;

	static TaskManager()
	{
		Player.OnReset += () =>
		{
			lock (tasks) tasks.Clear();
			runner = null;
		};
	}

	public static void DoNextFrame(Action action, int frames = 1)
	{
		Add(action, frames, 0f);
	}

	public static void DoSecondsAfter(Action action, float seconds)
	{
		Add(action, 0, seconds);
	}

	public static void ExecuteOnMainThread(Action action)
	{
		Add(action, 0, 0f);
	}

	static void Add(Action action, int frames, float seconds)
	{
		if (action == null) return;
		lock (tasks) tasks.Add(new Task { action = action, frame = Time.frameCount + frames, time = Time.realtimeSinceStartup + seconds });
		if (runner == null)
		{
			GameObject go = new GameObject("TaskManager");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<TaskManagerRunner>();
		}
	}

	// runs what is due; what these actions add waits for a later frame
	internal static void Run()
	{
		int frame = Time.frameCount;
		float now = Time.realtimeSinceStartup;
		List<Task> due;
		lock (tasks)
		{
			due = tasks.Where(t => t.Due(frame, now)).OrderBy(t => t.time).ToList();
			tasks.RemoveAll(t => t.Due(frame, now));
		}
		foreach (Task t in due)
		{
			try
			{
				t.action();
			}
			catch (Exception e)
			{
				Debug.LogError("TaskManager: " + e);
			}
		}
	}
}

public sealed class TaskManagerRunner : MonoBehaviour
{
	void Update()
	{
		TaskManager.Run();
	}
}
