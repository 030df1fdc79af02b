using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Level select. A banner starting its race through the level-load screen is
/// RaceTests.RaceFromLevelSelectEndsOnGameOverWithItsDistanceCoinsAndRecord, which takes that
/// path. The save and the screen are reached as in GarageTests.
/// </summary>
public class LevelSelectTests
{
	static void OpenFor(params string[] cars)
	{
		Driver.StartToMainMenu();
		GarageTests.PlayerOwning(cars);
	}

	[Fact]
	public void DraggingTheTrackListScrollsItAndStopsAtItsEndWithoutStartingATrack()
	{
		OpenFor("MerxedexBenx");
		GarageTests.OpenLevelSelect();
		Driver.Frames(60);
		Vector2 gymkhana = Driver.Find("uiCollider_gBanner_gymkhana").Value;

		Driver.Drag(gymkhana.x, gymkhana.y, gymkhana.x, gymkhana.y + 150, 10, 60);

		Assert.IsType<UI_Screen_LevelSelect>(Driver.Screen);
		Assert.True(Driver.Find("uiCollider_gBanner_gymkhana").Value.y > gymkhana.y + 150);
		Driver.Drag(540, 300, 540, 1800, 10, 120);
		Vector2 end = Driver.Find("gBanner_retro").Value;
		Driver.Drag(540, 300, 540, 1800, 10, 120);
		Assert.Equal(end, Driver.Find("gBanner_retro").Value);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void LockedTrackShowsTheDistanceItNeedsAndItsUnlockIsAnnouncedOnce()
	{
		OpenFor("MerxedexBenx");
		GarageTests.OpenLevelSelect();
		Assert.NotNull(Driver.Find("^0 / 1,000$"));
		Assert.Null(Driver.Find("uiCollider_gBanner_forest"));

		// A long play drives the 1,000 (10,000 stored) that opens the forest.
		GE_GameSettings.addToTotalDistance(10000);
		Driver.Back();
		GarageTests.OpenLevelSelect();

		Assert.IsType<UI_Screen_Notification>(Driver.Screen);
		Assert.NotNull(Driver.Find("^gBanner_forest$"));
		Assert.NotNull(Driver.Find("^FOREST ROAD$"));
		Assert.Equal(1, MGLocalStorage.getInt("didNotifyTrackAvailable_forest", 0));
		Driver.TapAt(540, 960, 60);
		Assert.IsType<UI_Screen_LevelSelect>(Driver.Screen);
		Assert.NotNull(Driver.Find("uiCollider_gBanner_forest"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void RenlatoInItsWindowShowsTheTimeLeftAndItsBannerStartsTheBonusRace()
	{
		OpenFor("MerxedexBenx");
		// The bonus track opened a minute ago (its window lasts 0.08 h).
		MGLocalStorage.setString("renlatoUnlockTime", DateTime.Now.AddMinutes(-1).ToString());
		MGLocalStorage.setInt("renlatoReplays", 3);
		GarageTests.OpenLevelSelect();
		Assert.NotNull(Driver.Find("^Time Remaining:$"));
		Assert.NotNull(Driver.Find(@"^00:03:\d\d$"));

		Driver.Tap("uiCollider_gBanner_renlato", 3);

		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameplay, 120));
		Assert.Same(Data.Tracks.renlato, GE_GameEngine.instance.level);
		Assert.Equal(0, MGLocalStorage.getInt("renlatoReplays", -1));
		// Picking it moves the next opening to two minutes from now.
		TimeSpan next = DateTime.Parse(MGLocalStorage.getString("renlatoUnlockTime", "")) - DateTime.Now;
		Assert.InRange(next.TotalSeconds, 100, 120);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void RenlatoOutsideItsWindowCountsDownIgnoresTapsAndOpensWhenTheWindowComes()
	{
		OpenFor("MerxedexBenx");
		MGLocalStorage.setString("renlatoUnlockTime", DateTime.Now.AddHours(1).ToString());
		GarageTests.OpenLevelSelect();
		Assert.NotNull(Driver.Find("^Time to Unlock:$"));
		Assert.NotNull(Driver.Find(@"^00:59:\d\d$"));

		Driver.Tap("^gBanner_renlato$");
		Assert.IsType<UI_Screen_LevelSelect>(Driver.Screen);

		// The unlock time comes while the screen is open: it rebuilds the banner open.
		MGLocalStorage.setString("renlatoUnlockTime", DateTime.Now.AddSeconds(-1).ToString());
		Driver.Frames(60);
		Assert.NotNull(Driver.Find("uiCollider_gBanner_renlato"));
		Assert.NotNull(Driver.Find("^Time Remaining:$"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void CarAboveTheListOpensTheGarageOnTheSelectedCar()
	{
		OpenFor("MerxedexBenx");

		GarageTests.OpenGarage();

		Assert.NotNull(Driver.Find("^MERXEDEXBENX$"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void HeaderCountsDownToTheNextFreeCar()
	{
		OpenFor("MerxedexBenx");

		GarageTests.OpenLevelSelect();

		Assert.NotNull(Driver.Find("^" + GE_CopyDeck.FreeCar + "$"));
		Assert.NotNull(Driver.Find(@"^00:0[45]:\d\d$"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void StoredTwitterSafeGuardGivesStallionAndTheDKeyStartsRenlato()
	{
		OpenFor("MerxedexBenx");
		// Nothing in the scripts sets this key; a save from elsewhere may hold it.
		MGLocalStorage.setInt("twitterSafeGuard", 1);

		GarageTests.OpenLevelSelect();
		Assert.True(GE_GameSettings.isCarOwned("Stallion"));
		EngineHost.PressKey(KeyCode.D);

		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameplay, 120));
		Assert.Same(Data.Tracks.renlato, GE_GameEngine.instance.level);
		Driver.AssertNoExceptions();
	}
}
