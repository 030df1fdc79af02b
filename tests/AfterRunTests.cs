using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// After the run: the screen the crash leads to, the double-coin offer and its video, the game-over
/// screen's coins and buttons. The ad stand-in (the Android plug-in's Java side) never reports an
/// ad; a test that needs one raises the plug-in's own callbacks (ZaldatoAds.on...), as the native
/// side would.
/// </summary>
public class AfterRunTests
{
	// The ads' default: no ad is ready, so no offer, and the run counts once toward the next one.
	[Fact]
	public void WithNoAdReadyARunWithCoinsGoesStraightToGameOver()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = RaceAndCrash();
		Assert.True(engine.getNumCoinsTotal() >= 5);

		Driver.RunUntil<UI_Screen_Gameover>(600);
		Assert.Equal(1, GE_GameSettings.runsBetweenDoubleCoinOffer);
		Driver.AssertNoExceptions();
	}

	// The offer and the rewarded video paying out are one path.
	[Fact]
	public void DoubleCoinsOfferedWithAnAdReadyDoublesTheRunsCoinsWhenTheVideoPaysOut()
	{
		GE_GameEngine engine = ToDoubleCoinsOffer();
		int coins = engine.getNumCoinsTotal();
		Driver.Frames(60);

		Driver.Tap("gBtnMiniBlack", 3);
		Assert.IsType<UI_Screen_FullScreenAd>(Driver.Screen);
		Assert.Equal(2, engine.coinMultiplier);
		ZaldatoAds.getInstance().onUnityVideoReward();
		Driver.RunUntil<UI_Screen_Gameover>(60);
		Assert.Equal(2 * coins, GE_GameSettings.numCoins);
		Assert.Equal(0, GE_GameSettings.runsBetweenDoubleCoinOffer);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TappingAwayFromTheVideoAfterThreeSecondsKeepsTheCoinsSingle()
	{
		GE_GameEngine engine = ToDoubleCoinsOffer();
		int coins = engine.getNumCoinsTotal();
		Driver.Frames(60);
		// A tap on the upper part of the offer takes it, as the button does.
		Driver.TapAt(540, 1700, 3);
		Assert.IsType<UI_Screen_FullScreenAd>(Driver.Screen);

		Driver.TapAt(540, 960, 3);
		Assert.IsType<UI_Screen_FullScreenAd>(Driver.Screen);
		Driver.Frames(180);
		Driver.TapAt(540, 960, 3);

		Driver.RunUntil<UI_Screen_Gameover>(60);
		Assert.Equal(1, engine.coinMultiplier);
		Assert.Equal(coins, GE_GameSettings.numCoins);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SkippingTheDoubleCoinsOfferBanksTheCoinsOnce()
	{
		GE_GameEngine engine = ToDoubleCoinsOffer();
		int coins = engine.getNumCoinsTotal();
		Assert.True(Driver.Until(() => Driver.Find("gTapToContinue") != null, 120));

		Driver.TapAt(540, 200);

		Assert.IsType<UI_Screen_Gameover>(Driver.Screen);
		Assert.Equal(coins, GE_GameSettings.numCoins);
		Assert.Equal(1, GE_GameSettings.runsBetweenDoubleCoinOffer);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void ALongRunAfterThreeRacesWithoutSharingOpensTheReplay()
	{
		Driver.StartToMainMenu();
		MGLocalStorage.setInt("numRacesWithoutSharing", 3);
		GE_GameEngine engine = RaceTests.Race();
		engine.activeCar.invincible = true;
		Assert.True(Driver.Until(() => engine.getPlayerDist() > 1500f, 2400));
		engine.activeCar.invincible = false;
		RaceTests.Crash(engine);

		Driver.RunUntil<UI_Screen_Replay>(600);
		Assert.Equal(1, MGLocalStorage.getInt("hasUsedReplay", 0));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void ARunThatOpensATrackShowsItsNoticeWhichATapDismissesToGameOver()
	{
		Driver.StartToMainMenu();
		// Ten units short of the forest's 1000 (shown) total distance.
		GE_GameSettings.addToTotalDistance(9990);
		RaceAndCrash();

		Driver.RunUntil<UI_Screen_Notification>(600);
		Assert.True(Driver.Until(() => Driver.Find("gBanner_forest") != null, 60));
		Assert.Equal(1, MGLocalStorage.getInt("didNotifyTrackAvailable_forest", 0));
		Driver.Frames(30);
		Driver.TapAt(540, 960);
		Assert.IsType<UI_Screen_Gameover>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void RenlatoGoesToGameOverAndItsOneRetryPassesThroughTheVideoScreen()
	{
		RaceRenlatoToGameOver();

		// Race again goes through the rewarded video's screen; with no ad to play, a tap after
		// three seconds lets the player on.
		Driver.Tap("gBtnplayBase", 3);
		Assert.IsType<UI_Screen_FullScreenAd>(Driver.Screen);
		Driver.TapAt(540, 960, 3);
		Assert.IsType<UI_Screen_FullScreenAd>(Driver.Screen);
		Driver.Frames(180);
		Driver.TapAt(540, 960, 3);
		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameplay, 60));
		Assert.Equal(Data.Tracks.renlato, GE_GameEngine.instance.level);
		Assert.Equal(1, MGLocalStorage.getInt("renlatoReplays", 0));

		// The next game over has no retry and opens the count again.
		GE_GameEngine engine = GE_GameEngine.instance;
		Driver.TapAt(540, 500, 3);
		Assert.True(Driver.Until(() => !engine.carAlive, 900));
		Driver.RunUntil<UI_Screen_Gameover>(600);
		Driver.Frames(120);
		Assert.Null(Driver.Find("gBtnplayBase"));
		Assert.Equal(0, MGLocalStorage.getInt("renlatoReplays", 0));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void RenlatoRetryWithNoAdMovesOnByItselfAfterItsWait()
	{
		RaceRenlatoToGameOver();

		// With no ad to play and no tap, the video's screen gives up after 31 seconds.
		Driver.Tap("gBtnplayBase", 3);
		Assert.IsType<UI_Screen_FullScreenAd>(Driver.Screen);
		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameplay, 32 * 60));
		Assert.Equal(Data.Tracks.renlato, GE_GameEngine.instance.level);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void RaceAgainStartsANewRunOnTheSameTrack()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = RaceAndCrash();
		Driver.RunUntil<UI_Screen_Gameover>(600);
		Assert.True(Driver.Until(() => Driver.Find("gBtnplayBase") != null, 120));

		Driver.Tap("gBtnplayBase", 3);

		Assert.IsType<UI_Screen_Gameplay>(Driver.Screen);
		Assert.NotSame(engine, GE_GameEngine.instance);
		Assert.True(GE_GameEngine.instance.carAlive);
		Assert.Equal(Data.Tracks.gymkhana, GE_GameEngine.instance.level);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void WithAnInterstitialDueRaceAgainShowsItAndRestartsWhenItCloses()
	{
		Driver.StartToMainMenu();
		// The server's showAds switch is off; here it is on, and the player has had four races
		// without an ad.
		GE_GameSettings.useAds = true;
		try
		{
			GE_GameSettings.currentNumAdlessRaces = 4;
			ZaldatoAds.getInstance().onUnityInterLoaded();
			RaceAndCrash();
			Driver.RunUntil<UI_Screen_Gameover>(600);
			// Two minutes on the game-over screen pass the first-ad and between-ads waits.
			for (int i = 0; i < 120; i++)
			{
				EngineHost.Frame(1f);
			}

			Driver.Tap("gBtnplayBase", 3);
			Assert.IsType<UI_Screen_Gameover>(Driver.Screen);
			Assert.Equal(1, MGLocalStorage.getInt("numInvoluntaryAdsSeen", 0));
			ZaldatoAds.getInstance().onUnityInterClose();
			Driver.Frames(3);
			Assert.IsType<UI_Screen_Gameplay>(Driver.Screen);
			Assert.True(GE_GameEngine.instance.carAlive);
		}
		finally
		{
			GE_GameSettings.useAds = false;
		}
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void GameOverMarksCustomiseWhenTheBankedCoinsBuyACar()
	{
		Driver.StartToMainMenu();
		GE_GameSettings.addCoins(GE_GameSettings.carCost);
		RaceAndCrash();
		Driver.RunUntil<UI_Screen_Gameover>(600);

		Assert.True(Driver.Until(() => Driver.Find("gWarningMarker") != null, 120));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void HomeOnGameOverLeavesForTheMainMenuAndSoDoesTheBackKey()
	{
		Driver.StartToMainMenu();
		RaceAndCrash();
		Driver.RunUntil<UI_Screen_Gameover>(600);
		Assert.True(Driver.Until(() => Driver.Find("gIconGameOverHome") != null, 120));
		Driver.Tap("gIconGameOverHome");
		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);

		GE_GameEngine engine = RaceAndCrash();
		Driver.RunUntil<UI_Screen_Gameover>(600);
		Driver.Back();
		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);
		Assert.True(engine == null);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void CustomiseOnGameOverLeavesTheRaceForTheGarage()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = RaceAndCrash();
		Driver.RunUntil<UI_Screen_Gameover>(600);
		Assert.True(Driver.Until(() => Driver.Find("gIconCustomizeGameover") != null, 120));

		Driver.Tap("gIconCustomizeGameover");

		Driver.RunUntil<UI_Screen_CarSelect>(300);
		Assert.True(engine == null);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void LeaderboardOnGameOverAsksASignedOutPlayerToSignIn()
	{
		Driver.StartToMainMenu();
		RaceAndCrash();
		Driver.RunUntil<UI_Screen_Gameover>(600);
		Assert.True(Driver.Until(() => Driver.Find("gIconGameOverLeaderboard") != null, 120));
		StringWriter log = new StringWriter();
		Debug.Writer = log;
		try
		{
			Driver.Tap("gIconGameOverLeaderboard");
		}
		finally
		{
			Debug.Writer = Console.Error;
		}
		Assert.Contains("Starting the default Sign in flow", log.ToString());
		Assert.IsType<UI_Screen_Gameover>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void RemoveAdsOnGameOverComesBackUnpaidAndLeavesTheAds()
	{
		Driver.StartToMainMenu();
		RaceAndCrash();
		Driver.RunUntil<UI_Screen_Gameover>(600);
		Assert.True(Driver.Until(() => Driver.Find("REMOVE ADS") != null, 120));

		Driver.Tap("REMOVE ADS", 60);

		Assert.False(GE_GameSettings.hasPurchasediAP("gopremium"));
		Assert.NotNull(Driver.Find("REMOVE ADS"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void GameOverCountsTheRunsCoinsOnFromTheBalanceAtTheRacesStart()
	{
		string folder = Driver.NewDataFolder();
		Driver.StartToMainMenu(folder);
		GE_GameSettings.addCoins(400);
		// The next session pays day 2's daily reward before the race.
		MGLocalStorage.setString("dailyRewardsAnchor", DateTime.Now.AddDays(-2).AddHours(-1).ToString());
		MGLocalStorage.setString("dailyRewardsCheckin", DateTime.Now.AddHours(-2).ToString());
		Driver.StartToMainMenu(folder);
		Assert.Equal(400 + GE_GameSettings.dailyRewardDay2, GE_GameSettings.numCoins);
		GE_GameEngine engine = RaceTests.Race();
		Assert.True(Driver.Until(() => engine.getNumCoinsTotal() > 0, 900));

		RaceTests.ToGameOver(engine);
		Driver.Frames(600);

		Assert.NotNull(Driver.Find("^" + GE_GameSettings.numCoins.ToString("n0") + "$"));
		Assert.True(GE_GameSettings.numCoins > 400 + GE_GameSettings.dailyRewardDay2);
		Driver.AssertNoExceptions();
	}

	// Asked for before any plug-in object has woken, the plug-in makes its own object, and the
	// native side's messages to that object reach the instance the game asks.
	[Fact]
	public void ThePlugInMadeOnFirstUseTakesTheNativeSidesCallbacks()
	{
		EngineHost.Reset();
		ZaldatoAds.instance = null;

		ZaldatoAds.getInstance().gameObject.SendMessage("onUnityInterLoaded");
		Assert.True(ZaldatoAds.getInstance().isInterLoaded());
	}

	/// <summary>
	/// Races the unlocked Renlato track until the lap's end wall ends the run, and waits for its
	/// game over's retry button (a fixed track never offers double coins).
	/// </summary>
	static void RaceRenlatoToGameOver()
	{
		Driver.StartToMainMenu();
		MGLocalStorage.setString("renlatoUnlockTime", DateTime.Now.AddMinutes(-1).ToString());
		GE_GameEngine engine = RaceTests.Race("renlato");
		Assert.True(Driver.Until(() => !engine.carAlive, 900));
		Driver.RunUntil<UI_Screen_Gameover>(600);
		Assert.True(Driver.Until(() => Driver.Find("gBtnplayBase") != null, 120));
	}

	/// <summary>
	/// Races on the first track until five coins are in (through the gates' blocks, with the
	/// game's own invincibility) and crashes.
	/// </summary>
	static GE_GameEngine RaceAndCrash()
	{
		GE_GameEngine engine = RaceTests.Race();
		engine.activeCar.invincible = true;
		Assert.True(Driver.Until(() => engine.getNumCoinsTotal() >= 5 && engine.activeCar.z > 300f, 1800));
		engine.activeCar.invincible = false;
		RaceTests.Crash(engine);
		return engine;
	}

	/// <summary>
	/// With a rewarded video loaded (raised through the plug-in's own callback), races a new
	/// player to five coins and crashes; returns once the double-coins offer is shown.
	/// </summary>
	static GE_GameEngine ToDoubleCoinsOffer()
	{
		Driver.StartToMainMenu();
		ZaldatoAds.getInstance().onUnityVideoLoaded();
		GE_GameEngine engine = RaceAndCrash();
		Driver.RunUntil<UI_Screen_DoubleCoins>(600);
		return engine;
	}
}
