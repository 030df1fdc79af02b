using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The replay of a run's last seconds, opened from the game-over screen's Share, and sharing a
/// shot of it. The share sheet is the Prime31 stand-in, which writes the share to the log.
/// </summary>
public class ReplayTests
{
	[Fact]
	public void ReplayScrubsAlongItsBarOrbitsWithADragAndZoomsBackToGameOver()
	{
		GE_GameEngine engine = ReplayAfterARun();
		Vector2 bar = Driver.Find("gTimerBar").Value;

		// Scrubbing to the bar's start shows the car three seconds before the crash.
		float zAtCrash = engine.activeCar.z;
		Driver.Drag(bar.x, bar.y, bar.x - 400, bar.y);
		Assert.True(Driver.Until(() => engine.getReplayTime() < 0.01f, 60));
		Assert.True(engine.activeCar.z < zAtCrash - 50f);

		// A drag above the bar turns the camera round the car.
		float orbit = engine.replayOrbitAdjustTarget;
		Driver.Drag(300, 1200, 700, 1200);
		Assert.InRange(engine.replayOrbitAdjustTarget - orbit, 0.3f, 0.4f);

		// Two fingers spreading apart zoom in as far as the pinch allows, and closing zoom out.
		float fieldOfView = engine.gameCamera.fieldOfView;
		Program.Command("pinch 540 1200 200 600 10");
		Assert.Equal(1.33f, engine.replayCamZoomAdjust, 3);
		Assert.True(engine.gameCamera.fieldOfView < fieldOfView - 20f);
		Program.Command("pinch 540 1200 600 200 10");
		Assert.Equal(-0.33f, engine.replayCamZoomAdjust, 3);

		Driver.Back();
		Assert.IsType<UI_Screen_Gameover>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SharingAReplayShotHandsItToTheShareSheetAndPays100CoinsOncePer10Hours()
	{
		GE_GameEngine engine = ReplayAfterARun();
		int coins = GE_GameSettings.numCoins;
		StringWriter log = new StringWriter();
		Debug.Writer = log;
		try
		{
			Driver.Tap("btnShareForCoins");
			Driver.RunUntil<UI_Screen_DidShare>(180);
		}
		finally
		{
			Debug.Writer = Console.Error;
		}
		Assert.Contains("Share (Share your score...): text: ", log.ToString());
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screenshot.png")));

		Driver.TapAt(540, 960);
		Assert.IsType<UI_Screen_Gameover>(Driver.Screen);
		Assert.Equal(coins + 100, GE_GameSettings.numCoins);

		// Within ten hours a share pays nothing: the replay's share button carries no coins.
		Assert.True(Driver.Until(() => Driver.Find("gIconGameOverShare_android") != null, 120));
		Driver.Tap("gIconGameOverShare_android");
		Assert.IsType<UI_Screen_Replay>(Driver.Screen);
		Assert.Null(Driver.Find("^100$"));
		Driver.AssertNoExceptions();
	}

	/// <summary>
	/// Races, crashes and opens the replay from the game-over screen's Share.
	/// </summary>
	internal static GE_GameEngine ReplayAfterARun()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = RaceTests.Race();
		Assert.True(Driver.Until(() => engine.activeCar.z > 300f, 900));
		RaceTests.ToGameOver(engine);
		Driver.Tap("gIconGameOverShare_android");
		Assert.IsType<UI_Screen_Replay>(Driver.Screen);
		Assert.True(Driver.Until(() => Driver.Find("gTimerBar") != null, 60));
		return engine;
	}
}
