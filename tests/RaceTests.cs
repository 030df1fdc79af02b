using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void RaceFromLevelSelectEndsOnGameOverWithItsDistanceCoinsAndRecord()
	{
		startToMainMenu();
		// The car the garage leaves selected; level select shows it.
		GE_GameSettings.selectedCar = Data.Cars[1].DataID;
		MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
		frames(60);
		tap(@"uiCollider_gBanner_gymkhana\d*");
		Assert.True(frames(120, () => currentScreen() is UI_Screen_Gameplay));
		GE_GameEngine engine = GE_GameEngine.instance;
		Assert.Same(Data.Tracks.gymkhana, engine.level);

		// A tap puts the mission aside; the intro run-up then takes the car straight up the road
		// through the coins of the first pieces that carry them.
		tap(540, 500);
		Assert.True(frames(900, () => engine.activeCar.z > 200f));
		Assert.True(engine.getNumCoinsTotal() > 0);

		// Steering hard puts the car into a barrier.
		EngineHost.TouchDown(540, 500);
		frames(2);
		EngineHost.TouchMove(700, 500);
		Assert.True(frames(300, () => !engine.carAlive));
		EngineHost.TouchUp(700, 500);
		int coins = engine.getNumCoinsTotal();
		int distance = (int)engine.getPlayerDist();

		Assert.True(frames(900, () => currentScreen() is UI_Screen_Gameover));
		frames(300);
		Assert.Equal(distance, GE_GameSettings.getDistanceRecord(Data.Tracks.gymkhana));
		Assert.Equal(coins, GE_GameSettings.numCoins);
		string look = string.Join("\n", EngineHost.Look());
		Assert.Contains("text \"" + Mathf.Round(distance / 10f).ToString("n0") + "\"", look);
		Assert.Contains("text \"" + coins.ToString("n0") + "\"", look);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void CrashInTheTutorialRestartsIt()
	{
		startToMainMenu();
		GE_GameSettings.selectedCar = Data.Cars[1].DataID;
		GE_Main.instance.startLevel(Data.Tracks.tutorial);
		frames(30);
		GE_GameEngine first = GE_GameEngine.instance;

		EngineHost.TouchDown(540, 500);
		frames(2);
		EngineHost.TouchMove(700, 500);
		Assert.True(frames(600, () => GE_GameEngine.instance != first));
		EngineHost.TouchUp(700, 500);
		frames(30);

		Assert.IsType<GE_Tutorial>(GE_GameEngine.instance.currentLevel);
		Assert.True(GE_GameEngine.instance.carAlive);
		Assert.IsType<UI_Screen_Gameplay>(currentScreen());
		Assert.False(GE_GameSettings.hasPlayedTutorial);
		Assert.Empty(EngineHost.Exceptions);
	}

	static void startToMainMenu()
	{
		GameSetup.Start(Path.Combine(Path.GetTempPath(), "race-test-" + Guid.NewGuid().ToString("N")));
		Assert.True(frames(1200, () => currentScreen() is UI_Screen_MainMenu));
	}

	// Runs frames until the condition holds (checked after each frame), at most count.
	static bool frames(int count, Func<bool> until = null)
	{
		for (int i = 0; i < count; i++)
		{
			EngineHost.Frame();
			if (until != null && until()) return true;
		}
		return until == null;
	}

	// Taps the centre of the first sprite whose name matches, as the text renderer shows it:
	// "sprite <name> @ x,y wxh".
	static void tap(string spriteName)
	{
		Match m = Regex.Match(string.Join("\n", EngineHost.Look()), "sprite " + spriteName + @" @ (-?\d+),(-?\d+) (\d+)x(\d+)");
		Assert.True(m.Success, spriteName);
		tap(int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[3].Value) / 2f, int.Parse(m.Groups[2].Value) + int.Parse(m.Groups[4].Value) / 2f);
	}

	static void tap(float x, float y)
	{
		EngineHost.TouchDown(x, y);
		frames(3);
		EngineHost.TouchUp(x, y);
		frames(3);
	}

	static MGUIScreenBase currentScreen()
	{
		return MGMenuSystem.instance == null ? null : MGMenuSystem.instance.getCurrentScreen();
	}
}
