using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game and the engine stand-in keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void StartReachesMainMenuAndItsSettingsButtonOpensSettings()
	{
		GameSetup.Start(Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N")));
		for (int i = 0; i < 1200; i++)
		{
			EngineHost.Frame();
			if (currentScreen() is UI_Screen_MainMenu) break;
		}
		Assert.IsType<UI_Screen_MainMenu>(currentScreen());
		for (int i = 0; i < 60; i++) EngineHost.Frame();

		// The settings button as the text renderer shows it: "sprite <name> @ x,y wxh".
		Match cog = Regex.Match(string.Join("\n", EngineHost.Look()), @"sprite \S*gBtnCog\S* @ (-?\d+),(-?\d+) (\d+)x(\d+)");
		Assert.True(cog.Success);
		float x = int.Parse(cog.Groups[1].Value) + int.Parse(cog.Groups[3].Value) / 2f;
		float y = int.Parse(cog.Groups[2].Value) + int.Parse(cog.Groups[4].Value) / 2f;
		EngineHost.TouchDown(x, y);
		for (int i = 0; i < 3; i++) EngineHost.Frame();
		EngineHost.TouchUp(x, y);
		for (int i = 0; i < 30; i++) EngineHost.Frame();

		Assert.IsType<UI_Screen_Settings>(currentScreen());
		Assert.Empty(EngineHost.Exceptions);
	}

	static MGUIScreenBase currentScreen()
	{
		return MGMenuSystem.instance == null ? null : MGMenuSystem.instance.getCurrentScreen();
	}
}
