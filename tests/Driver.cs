using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game and the engine stand-in keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as a person at the host would: starts it through GameSetup, runs frames, finds
/// what is on screen through the text renderer (EngineHost.Look) and taps it.
/// </summary>
public static class Driver
{
	public static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	/// <summary>
	/// Starts the game with a fresh save (or the given data folder) and runs it to the main menu.
	/// GE_GameSettings keeps the free-car clock it has read in statics for the rest of a run, so
	/// they are set back first, as a new process has them.
	/// </summary>
	public static GE_Main StartToMainMenu(string dataFolder = null)
	{
		typeof(GE_GameSettings).GetField("_isFreebieTimeCached", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(GE_GameSettings).GetField("_numFreebies", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
		GE_Main main = GameSetup.Start(dataFolder ?? NewDataFolder());
		// Each session passes the daily-rewards screen, whose "onward" leads to the menu.
		RunUntil<UI_Screen_DailyRewards>();
		Until(() => Find("COOL! ONWARD!").HasValue, 600);
		Tap("COOL! ONWARD!");
		RunUntil<UI_Screen_MainMenu>();
		Frames(60);
		return main;
	}

	public static MGUIScreenBase Screen
	{
		get { return MGMenuSystem.instance == null ? null : MGMenuSystem.instance.getCurrentScreen(); }
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			EngineHost.Frame();
		}
	}

	/// <summary>
	/// Runs frames until the condition holds (checked after each frame), at most maxFrames;
	/// returns whether it held.
	/// </summary>
	public static bool Until(Func<bool> condition, int maxFrames)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			EngineHost.Frame();
			if (condition())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs frames until the screen of type T is current, and returns it.
	/// </summary>
	public static T RunUntil<T>(int maxFrames = 2400) where T : MGUIScreenBase
	{
		for (int i = 0; i < maxFrames && !(Screen is T); i++)
		{
			EngineHost.Frame();
		}
		return Assert.IsType<T>(Screen);
	}

	public static string Look()
	{
		return string.Join("\n", EngineHost.Look());
	}

	/// <summary>
	/// The centre of the first sprite or text on screen whose name (or quoted text) matches the
	/// pattern, or null.
	/// </summary>
	public static Vector2? Find(string pattern)
	{
		foreach (string line in EngineHost.Look())
		{
			Match m = Regex.Match(line, @"^(sprite (\S+)|text ""(.*)"") @ (-?\d+),(-?\d+) (\d+)x(\d+)$");
			if (m.Success && Regex.IsMatch(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value, pattern))
			{
				return new Vector2(int.Parse(m.Groups[4].Value) + int.Parse(m.Groups[6].Value) / 2f,
					int.Parse(m.Groups[5].Value) + int.Parse(m.Groups[7].Value) / 2f);
			}
		}
		return null;
	}

	/// <summary>
	/// Taps the first sprite or text whose name matches the pattern; fails when none is shown.
	/// </summary>
	public static void Tap(string pattern, int framesAfter = 30)
	{
		Vector2? at = Find(pattern);
		Assert.True(at.HasValue, "nothing on screen matches " + pattern + ":\n" + Look());
		TapAt(at.Value.x, at.Value.y, framesAfter);
	}

	public static void TapAt(float x, float y, int framesAfter = 30)
	{
		EngineHost.TouchDown(x, y);
		Frames(3);
		EngineHost.TouchUp(x, y);
		Frames(framesAfter);
	}

	public static void Drag(float x1, float y1, float x2, float y2, int steps = 10, int framesAfter = 30)
	{
		EngineHost.TouchDown(x1, y1);
		Frames(2);
		for (int i = 1; i <= steps; i++)
		{
			EngineHost.TouchMove(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
			Frames(1);
		}
		EngineHost.TouchUp(x2, y2);
		Frames(framesAfter);
	}

	public static void Back(int framesAfter = 30)
	{
		EngineHost.PressKey(KeyCode.Escape);
		Frames(framesAfter);
	}

	/// <summary>
	/// Fails with the recorded script exceptions, if any.
	/// </summary>
	public static void AssertNoExceptions()
	{
		Assert.True(EngineHost.Exceptions.Count == 0, string.Join("\n---\n", EngineHost.Exceptions.Select(e => e.ToString())));
	}
}
