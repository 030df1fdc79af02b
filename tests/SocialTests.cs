/*
 * Tests of the stats screen, the sign-in buttons, the about screen's links, the daily-reward
 * ladder and a toggle screen that nothing in the game opens. The daily-reward tests make a fresh
 * save folder and back-date the anchor and check-in timestamps in MGLocalStorage. They then boot
 * again on that save so the start-up check runs against those times. A test that captures the log
 * swaps in its own Debug.Writer.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit creates a new instance for each test and disposes it afterwards. That puts the log writer
/// back even when an assertion throws.
/// </summary>
public class SocialTests : IDisposable
{
	public void Dispose()
	{
		Debug.Writer = Console.Error;
	}

	[Fact]
	public void GameSocialShowsThePlayersStatsAndItsMostUsedCarOpensTheGarage()
	{
		Driver.StartToMainMenu();
		// All 50,000 of the car distance goes to this one car, which makes it the most used.
		string car = Data.Cars[7].DataID;
		GE_GameSettings.addToTotalDistance(123450);
		GE_GameSettings.addToTotalDeatths(5);
		GE_GameSettings.addCoins(700);
		GE_GameSettings.missionsSkipped = 2;
		GE_GameSettings.addCarDistance(car, 50000);

		Driver.Tap("gBtnTrophy");

		string look = Driver.Look();
		// These are the expected strings: the counts set above (2 skipped missions, 5 deaths, 700
		// coins) alongside figures the screen derives from the added distances.
		foreach (string stat in new[] { "0/75", "2", "12,345", "5", "700", "2,469", "5000" })
		{
			Assert.Contains("text \"" + stat + "\"", look);
		}
		// The model shown on this screen is the most-used car.
		Assert.Equal(car, Driver.Screen.GetComponentInChildren<GE_PlayerCar>().carDataID);
		Driver.Tap("^body$");
		Driver.RunUntil<UI_Screen_CarSelect>(60);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void PlayGamesButtonsShowButSignInAnswersNotSignedIn()
	{
		Driver.StartToMainMenu();
		StringWriter log = new StringWriter();
		Debug.Writer = log;

		Driver.Tap("gBtnTrophy");
		Driver.Tap("^" + GE_CopyDeck.ScreenTitle_Achievements + "$");
		Driver.Tap("^" + GE_CopyDeck.ScreenTitle_Leaderboards + "$");

		// Play services are there, so the buttons show; each asks the player to sign in, which
		// the device refuses.
		Assert.False(MGGameServices.IsSignedIn());
		// Splitting on a string gives one more piece than there are matches. Three pieces
		// therefore mean two failures, one for each button.
		Assert.Equal(2, log.ToString().Split("Sign In failed").Length - 1);
		Assert.IsType<UI_Screen_GameSocial>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void AboutHandsItsFollowLinksToTheDevice()
	{
		Driver.StartToMainMenu();
		Driver.Tap("gBtnAbout");

		// The six logos are tapped in order, so the opened pages must be recorded in that same
		// order.
		foreach (string button in new[] { "gCALVAVEXLogoTrans", "gLogoYT", "gLogoFB", "gLogoTwitter", "gLogoCALVAVEXSite", "gBatterie" })
		{
			Driver.Tap(button);
		}

		Assert.Equal(new[] { "https://studio-policy.example/", "http://www.youtube.com/", "http://www.facebook.com/",
			"http://twitter.com/", "https://studio-policy.example/", "http://music-partner.example/listen" }, EngineHost.OpenedUrls);
		// The version label is "v" followed by vnum.
		Assert.NotNull(Driver.Find("^v" + GE_Main.instance.vnum + "$"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void DailyRewardsGiveTheDaysCoinsOncePerDayOfAnUnbrokenRun()
	{
		// A new data folder means no earlier reward state carries into this test.
		string save = Driver.NewDataFolder();
		Driver.StartToMainMenu(save);
		// The player started the run three days ago and last played two hours ago.
		MGLocalStorage.setString("dailyRewardsAnchor", DateTime.Now.AddDays(-3).AddHours(-1).ToString());
		MGLocalStorage.setString("dailyRewardsCheckin", DateTime.Now.AddHours(-2).ToString());
		int coins = GE_GameSettings.numCoins;

		// Booting again on the same save makes the start-up check pay against the back-dated
		// times.
		GameSetup.Start(save);
		Driver.RunUntil<UI_Screen_DailyRewards>();
		Assert.Equal(coins + GE_GameSettings.dailyRewardDay3, GE_GameSettings.numCoins);
		// Dismisses the reward screen by its button text.
		BootTests.tapWhenShown("COOL! ONWARD!");
		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);

		// The same day again gives nothing more; the check-in keeps the run going.
		Driver.StartToMainMenu(save);
		Assert.Equal(coins + GE_GameSettings.dailyRewardDay3, GE_GameSettings.numCoins);
		// The count is still 3 because the first boot's check-in did not reset the run.
		Assert.Equal(3, GE_GameSettings.GetDaysSinceLastPlayed());
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SixthDayOfARunGivesTheDaySixCar()
	{
		string save = Driver.NewDataFolder();
		Driver.StartToMainMenu(save);
		// Six days and an hour back puts the run on day 6, whose reward is the special car.
		MGLocalStorage.setString("dailyRewardsAnchor", DateTime.Now.AddDays(-6).AddHours(-1).ToString());
		MGLocalStorage.setString("dailyRewardsCheckin", DateTime.Now.AddHours(-2).ToString());

		Driver.StartToMainMenu(save);

		Assert.True(GE_GameSettings.specialCarUnlocked(Data.Cars.GetCar("SuperMustardEX").specialUnlockID));
		Driver.AssertNoExceptions();
	}

	[Theory]
	[InlineData(3, 30, 2)] // a day missed: the last check-in was 30 hours ago
	[InlineData(8, 2, 6)] // the ladder done: past day 6
	public void DailyRewardsStartANewRunFromTodayAfterAMissedDayOrTheLastDay(int anchorDaysAgo, int checkinHoursAgo, int paidUpTo)
	{
		string save = Driver.NewDataFolder();
		Driver.StartToMainMenu(save);
		// Both cases end the run. In the first, 30 hours since the check-in skips a day. In the
		// second, at 8 days the ladder is already paid up to day 6.
		MGLocalStorage.setString("dailyRewardsAnchor", DateTime.Now.AddDays(-anchorDaysAgo).ToString());
		MGLocalStorage.setString("dailyRewardsCheckin", DateTime.Now.AddHours(-checkinHoursAgo).ToString());
		MGLocalStorage.setInt("dailyRewardSequence", paidUpTo);
		int coins = GE_GameSettings.numCoins;

		Driver.StartToMainMenu(save);
		Assert.Equal(coins, GE_GameSettings.numCoins);
		// The new run counts from today, so no coins are paid and the day count is 0.
		Assert.Equal(0, GE_GameSettings.GetDaysSinceLastPlayed());

		// Two days on, having played the day between, the new run pays its day 2.
		DateTime anchor = DateTime.Parse(MGLocalStorage.getString("dailyRewardsAnchor", string.Empty));
		// The new anchor moves back two days and an hour, with a recent check-in, which puts the
		// run on its day 2.
		MGLocalStorage.setString("dailyRewardsAnchor", anchor.AddDays(-2).AddHours(-1).ToString());
		MGLocalStorage.setString("dailyRewardsCheckin", DateTime.Now.AddHours(-2).ToString());
		Driver.StartToMainMenu(save);
		Assert.Equal(coins + GE_GameSettings.dailyRewardDay2, GE_GameSettings.numCoins);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void EveryplayToggleIsSavedAndSetsTheGamesOverride()
	{
		Driver.StartToMainMenu();
		// Nothing in the game opens this screen.
		MGMenuSystem.instance.openUIScreen<UI_Screen_Everyplay>();
		Driver.Frames(60);

		// The stored default is 1, so after this tap the 0 read back comes from the toggle turning
		// it off.
		Driver.Tap("gToggleBtn");

		Assert.Equal(0, MGLocalStorage.getInt("useEveryplay", 1));
		Assert.False(GE_Main.instance.useEveryplayOverride);
		Assert.NotNull(Driver.Find("^" + GE_CopyDeck.Off + "$"));
		Driver.AssertNoExceptions();
	}
}
