// Drives the game as a player does: booted and fed typed lines through the example host.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected StringWriter output = new StringWriter();

	// a fresh start has no PlayerPrefs file; a later start keeps it
	protected string Boot(bool fresh = true, params string[] args)
	{
		if (fresh)
			File.Delete(Path.Combine(Player.DataPath, "PlayerPrefs.prefs"));
		Console.SetOut(output);
		int from = output.GetStringBuilder().Length;
		Program.Boot(args);
		return output.ToString().Substring(from);
	}

	// typed lines; returns what the game printed meanwhile
	protected string Do(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			// a player waits for the ad that holds taps off to close (10 s at most)
			for (int frame = 0; Scene.IsLocked && frame < 600; frame++)
				Player.Frame();
			Program.Do(line);
		}
		return output.ToString().Substring(from);
	}

	protected static Data.Level Level(int packid, int id)
	{
		Data.Root root = DataContainer<Data.Root>.Data;
		return (packid == 0 ? root.TutorialTables[0] : root.PackageTables[packid - 1]).infos[id - 1];
	}

	// the level's stored solution as swipes
	protected string Solve(Data.Level level)
	{
		return Do(level.stagesolve.solve.Select(d => "swipe " + d.ToLower()).ToArray());
	}
}
