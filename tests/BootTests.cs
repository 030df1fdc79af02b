using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A config server of the test's own: a copy of the stand-in server's data (stubs/GameServer)
/// under a temp folder, with the given key:value lines in place of its own. The server stands in
/// for an outside one, so the data a test needs belongs to the test. Classes that use it restore
/// GAME_SERVER_DIR when each test ends (Restore, from their Dispose).
/// </summary>
static class TestServer
{
	static readonly string s_Original = Environment.GetEnvironmentVariable("GAME_SERVER_DIR");

	public static string Use(params string[] lines)
	{
		string stub = Path.Combine(EngineHost.ResourcesRoot, "stubs", "GameServer");
		string dir = Driver.NewDataFolder();
		string[] keys = lines.Select(l => l.Substring(0, l.IndexOf(':') + 1)).ToArray();
		foreach (string file in Directory.GetFiles(stub, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(dir, Path.GetRelativePath(stub, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.WriteAllLines(to, lines.Concat(File.ReadAllLines(file).Where(l => !keys.Any(k => l.StartsWith(k)))));
		}
		Environment.SetEnvironmentVariable("GAME_SERVER_DIR", dir);
		return dir;
	}

	public static void Restore()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_DIR", s_Original);
	}
}

public class BootTests : IDisposable
{
	public void Dispose()
	{
		TestServer.Restore();
	}

	// Notices slide in one after another: waits for the control before tapping it.
	internal static void tapWhenShown(string pattern)
	{
		Driver.Until(() => Driver.Find(pattern).HasValue, 300);
		Driver.Tap(pattern);
	}

	[Fact]
	public void CrossPromoBannerShowsOnEveryThirdLaunchAfterItsFirstTryAndATapOpensItsLink()
	{
		string server = TestServer.Use("crosspromoimage:promo.example/banner.png", "crosspromoURL:promo.example/game",
			"crosspromoURL_android:promo.example/android", "crosspromoTrackingLink:promo.example/track");
		File.Copy(Path.Combine(EngineHost.ResourcesRoot, "Resources", "spritesheets", "tex_ui_preloader.png"), Path.Combine(server, "banner.png"));
		string save = Driver.NewDataFolder();
		// Launch 1 keeps the server's keys; later launches read them before their own load, from
		// that stored copy, where each key stands as sent: the Android key is preferred only once
		// loaded.
		Driver.StartToMainMenu(save);
		Assert.Equal("promo.example/android", MGServerData.instance.getString("crosspromoURL"));
		// Launch 3 is the first that qualifies; its try only marks the promotion as tried.
		GE_GameSettings.timesOpenedGame = 2;
		Driver.StartToMainMenu(save);
		Assert.Equal(1, MGLocalStorage.getGlobalInt("CrossPromoTimeFirst"));

		GE_GameSettings.timesOpenedGame = 5;
		GameSetup.Start(save);
		Assert.True(Driver.Until(() => CALVAVEX_CrossPromotion.IsBannerOpen, 300));
		Assert.Equal(0f, Time.timeScale);
		Assert.IsType<UI_Screen_CrossPromo>(Driver.Screen);

		// Once faded in, a tap on the banner away from its cross opens the link; the launch then
		// goes on.
		Driver.Frames(30);
		Driver.TapAt(540, 960);
		Assert.Equal(new[] { "https://promo.example/game" }, EngineHost.OpenedUrls);
		Driver.RunUntil<UI_Screen_DailyRewards>();
		Assert.Equal(1f, Time.timeScale);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void LaunchAppliesTheServersSettingsAndAnOfflineLaunchKeepsThem()
	{
		// A key for Android wins over the plain one.
		TestServer.Use("version:1.0.0", "baseCarCost:100", "baseCarCost_android:300", "carCostIncrease:40", "showCrossPromoEvery:4");
		string save = Driver.NewDataFolder();
		GameSetup.Start(save);
		Assert.True(Driver.Until(() => Driver.Find("^preloaderGraphic$").HasValue, 60));
		Driver.RunUntil<UI_Screen_DailyRewards>();
		Assert.Equal(300, GE_GameSettings.baseCarCost);
		Assert.Equal(40, GE_GameSettings.carCostIncrease);
		Assert.Equal(4, GE_GameSettings.showCrossPromoEvery);
		Assert.Equal("1.0.0", MGLocalStorage.getString("currentVersion", ""));

		// Offline (the request fails): the launch goes on at once, well before the 5-second
		// fallback, with the values kept from the last load.
		Environment.SetEnvironmentVariable("GAME_SERVER_DIR", Driver.NewDataFolder());
		GameSetup.Start(save);
		Driver.RunUntil<UI_Screen_Launch>();
		Assert.True(Driver.Until(() => !(Driver.Screen is UI_Screen_Launch), 2 * 60));
		Driver.RunUntil<UI_Screen_DailyRewards>(120);
		Assert.Equal(300, GE_GameSettings.baseCarCost);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void AnUpdatedGameShowsItsNotesAndGivesTheUpdateRewardOnce()
	{
		TestServer.Use("version:1.0.0", "updateNotes:New track/Faster cars", "versionParagraph:Thanks for playing");
		string save = Driver.NewDataFolder();
		Driver.StartToMainMenu(save);
		// The player last ran an older version.
		MGLocalStorage.setString("lastSavedLocalVersion", "0.9.0");
		int coins = GE_GameSettings.numCoins;

		GameSetup.Start(save);
		Driver.RunUntil<UI_Screen_Launch>();
		Assert.True(Driver.Until(() => Driver.Find("^New track$").HasValue, 600), Driver.Look());
		Assert.NotNull(Driver.Find("^Faster cars$"));
		Assert.NotNull(Driver.Find("^Thanks for playing$"));
		Assert.NotNull(Driver.Find("^" + GE_CopyDeck.GameUpdated + "$"));
		Assert.Equal(coins + GE_GameSettings.updateRewardCoins, GE_GameSettings.numCoins);

		tapWhenShown("gBtnplayBase");
		Driver.RunUntil<UI_Screen_DailyRewards>();
		Assert.Equal(GE_Main.instance.vnum, MGLocalStorage.getString("lastSavedLocalVersion", ""));
		// The next launch is not an update.
		Driver.StartToMainMenu(save);
		Assert.Equal(coins + GE_GameSettings.updateRewardCoins, GE_GameSettings.numCoins);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void ANewerServerVersionHandsTheStorePageToTheDeviceAndNoThanksGoesOn()
	{
		TestServer.Use("version:1.1.0");
		GameSetup.Start(Driver.NewDataFolder());
		Driver.RunUntil<UI_Screen_Launch>();
		Assert.True(Driver.Until(() => Driver.Find("^" + GE_CopyDeck.UpdateReminder + "$").HasValue, 600), Driver.Look());

		// Its handler takes every phase of the tap, so the page is handed over on down and on up.
		tapWhenShown("gBtnplayBase");
		Assert.NotEmpty(EngineHost.OpenedUrls);
		Assert.All(EngineHost.OpenedUrls, url => Assert.StartsWith("https://play.google.com/store/apps/details?id=", url));
		Assert.IsType<UI_Screen_Launch>(Driver.Screen);

		Driver.Tap("^" + GE_CopyDeck.NoThanks + "$");
		Driver.RunUntil<UI_Screen_DailyRewards>(120);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TheServersBulletinShowsOnEveryMenuVisit()
	{
		TestServer.Use("bulletinTitle:Double coins weekend", "bulletinBody:All coins count twice until Monday.");
		Driver.StartToMainMenu();
		Assert.NotNull(Driver.Find("^Double coins weekend$"));
		Assert.NotNull(Driver.Find("^All coins count twice until Monday.$"));
		// The stored offline copy is cleared once shown.
		Assert.Equal("", MGLocalStorage.getString("bulletinTitle", "unset"));

		Driver.Tap("gBtnCog");
		Driver.Back();
		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);
		Assert.NotNull(Driver.Find("^Double coins weekend$"));
		Driver.AssertNoExceptions();
	}
}
