using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void RaceFromLevelSelectEndsOnGameOverWithItsDistanceCoinsAndRecord()
	{
		Driver.StartToMainMenu();
		// The car the garage leaves selected; level select shows it.
		GE_GameSettings.selectedCar = Data.Cars[1].DataID;
		MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
		Driver.Frames(60);
		Driver.Tap(@"uiCollider_gBanner_gymkhana\d*", 3);
		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameplay, 120));
		GE_GameEngine engine = GE_GameEngine.instance;
		Assert.Same(Data.Tracks.gymkhana, engine.level);

		// A tap puts the mission aside; the intro run-up then takes the car straight up the road
		// through the coins of the first pieces that carry them.
		Driver.TapAt(540, 500, 3);
		Assert.True(Driver.Until(() => engine.activeCar.z > 200f, 900));
		Assert.True(engine.getNumCoinsTotal() > 0);

		// Steering hard puts the car into a barrier.
		EngineHost.TouchDown(540, 500);
		Driver.Frames(2);
		EngineHost.TouchMove(700, 500);
		Assert.True(Driver.Until(() => !engine.carAlive, 300));
		EngineHost.TouchUp(700, 500);
		int coins = engine.getNumCoinsTotal();
		int distance = (int)engine.getPlayerDist();

		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameover, 900));
		Driver.Frames(300);
		Assert.Equal(distance, GE_GameSettings.getDistanceRecord(Data.Tracks.gymkhana));
		Assert.Equal(coins, GE_GameSettings.numCoins);
		string look = Driver.Look();
		Assert.Contains("text \"" + Mathf.Round(distance / 10f).ToString("n0") + "\"", look);
		Assert.Contains("text \"" + coins.ToString("n0") + "\"", look);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void CrashInTheTutorialRestartsIt()
	{
		Driver.StartToMainMenu();
		GE_GameSettings.selectedCar = Data.Cars[1].DataID;
		GE_Main.instance.startLevel(Data.Tracks.tutorial);
		Driver.Frames(30);
		GE_GameEngine first = GE_GameEngine.instance;

		EngineHost.TouchDown(540, 500);
		Driver.Frames(2);
		EngineHost.TouchMove(700, 500);
		Assert.True(Driver.Until(() => GE_GameEngine.instance != first, 600));
		EngineHost.TouchUp(700, 500);
		Driver.Frames(30);

		Assert.IsType<GE_Tutorial>(GE_GameEngine.instance.currentLevel);
		Assert.True(GE_GameEngine.instance.carAlive);
		Assert.IsType<UI_Screen_Gameplay>(Driver.Screen);
		Assert.False(GE_GameSettings.hasPlayedTutorial);
		Assert.Empty(EngineHost.Exceptions);
	}
}
