using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Three slips in the game's own code, mended, each shown through that code.
/// </summary>
public class SlipTests
{
	[Fact]
	public void DaySixDailyRewardGivesTheCarOnceThenItsCoins()
	{
		Driver.StartToMainMenu();

		GE_GameSettings.giveDailyReward(6);
		Assert.True(GE_GameSettings.isDailyRewardCarUnlocked);
		Assert.Equal(0, GE_GameSettings.numCoins);

		// A later run of daily visits reaches day 6 again.
		GE_GameSettings.resetDailyRewardsAnchorPoint();
		GE_GameSettings.giveDailyReward(6);
		Assert.Equal(GE_GameSettings.dailyRewardDay6, GE_GameSettings.numCoins);
	}

	[Fact]
	public void GameOverCountsTheRunsCoinsIntoTheTotalOneEvery015Seconds()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = RaceTests.Race();
		engine.activeCar.invincible = true;
		Assert.True(Driver.Until(() => engine.getNumCoinsTotal() >= 8, 1800));
		engine.activeCar.invincible = false;
		RaceTests.Crash(engine);
		Driver.RunUntil<UI_Screen_Gameover>(600);

		// The "+N" badge starts counting after about 2 s; a second later six more have moved.
		Assert.True(Driver.Until(() => EarnedBadge() >= 8, 60));
		int earned = EarnedBadge();
		Assert.True(Driver.Until(() => EarnedBadge() < earned, 300));
		int counting = EarnedBadge();
		Driver.Frames(60);
		Assert.Equal(counting - 6, EarnedBadge());
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void ReplayCameraDragIsRememberedSoTheReplayNoLongerOrbitsByItself()
	{
		GE_GameEngine engine = ReplayTests.ReplayAfterARun();
		Driver.Drag(300, 1200, 700, 1200);
		Driver.Back();
		Assert.True(Driver.Until(() => Driver.Find("gIconGameOverShare_android") != null, 120));

		Driver.Tap("gIconGameOverShare_android");

		Assert.IsType<UI_Screen_Replay>(Driver.Screen);
		float orbit = engine.replayOrbitAdjustTarget;
		Driver.Frames(30);
		Assert.Equal(orbit, engine.replayOrbitAdjustTarget);
		Driver.AssertNoExceptions();
	}

	/// <summary>
	/// The coins still to count on the game-over screen's "+N" badge; 0 once it is gone.
	/// </summary>
	static int EarnedBadge()
	{
		Match m = Regex.Match(Driver.Look(), @"text ""\+(\d+)""");
		return m.Success ? int.Parse(m.Groups[1].Value) : 0;
	}
}
