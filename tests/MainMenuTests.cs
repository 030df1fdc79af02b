/*
 * Drives the main menu as a player would: each test builds a fresh save with
 * Driver.StartToMainMenu, changes the stored state it needs, taps buttons found by sprite name or
 * text pattern, then checks the current screen, the save, the pages handed to the device or the
 * quit request. giveFirstCar writes to the save, so it has to run after the game has started.
 * Dispose puts the test server back after every test, because one test switches the server's reply
 * with TestServer.Use before starting.
 */
using System;
using UnityEngine;
using Xunit;

public class MainMenuTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards, so the server reply
	/// chosen in one test never reaches the next one.
	/// </summary>
	public void Dispose()
	{
		TestServer.Restore();
	}

	// The save of a player who has the first car, as the garage's first-car grant leaves it.
	static string giveFirstCar()
	{
		// The car at index 1 of the car sheet is the same default car that RaceTests selects.
		string car = Data.Cars[1].DataID;
		MGLocalStorage.setInt("didUnlockFirstCar", 1);
		GE_GameSettings.unlockCar(car);
		GE_GameSettings.selectedCar = car;
		return car;
	}

	[Fact]
	public void PlayOnANewSaveOpensTheGarageForTheFirstCar()
	{
		Driver.StartToMainMenu();

		Driver.Tap("gBtnplayBase");

		// This waits at most 60 frames; if the garage has not opened by then, Assert.IsType fails.
		Driver.RunUntil<UI_Screen_CarSelect>(60);
		Assert.Equal(1, MGLocalStorage.getInt("didUnlockFirstCar", 0));
		Assert.True(GE_GameSettings.isCarOwned(GE_GameSettings.selectedCar));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void PlayBeforeTheTutorialStartsItWithTheSelectedCar()
	{
		Driver.StartToMainMenu();
		string car = giveFirstCar();

		Driver.Tap("gBtnplayBase");

		Assert.IsType<UI_Screen_Gameplay>(Driver.Screen);
		Assert.Same(Data.Tracks.tutorial, GE_Main.instance.currentLevel);
		Assert.Equal(car, GE_GameEngine.instance.activeCar.carDataID);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void PlayAfterTheTutorialGivesTheHolidayCarInItsSeasonThenOpensLevelSelect()
	{
		Driver.StartToMainMenu();
		giveFirstCar();
		GE_GameSettings.hasPlayedTutorial = true;
		DateTime now = DateTime.Now;
		// The season is December, or 1 to 3 January: on 2 January this is true, and on 4 January
		// it is false.
		bool season = now.Month == 12 || (now.Month == 1 && now.Day <= 3);

		Driver.Tap("gBtnplayBase");
		if (season)
		{
			// December to 3 January: the first Play gives the holiday car and shows it in the
			// garage; the menu then leads on to level select.
			Driver.RunUntil<UI_Screen_CarSelect>(60);
			Assert.True(GE_GameSettings.isCarOwned("Santa"));
			Assert.Equal("Santa", GE_GameSettings.selectedCar);
			// The garage's back leads to level select, whose back returns to the menu.
			Driver.Back();
			Driver.Back(60);
			Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);
			Driver.Tap("gBtnplayBase");
		}
		Assert.IsType<UI_Screen_LevelSelect>(Driver.Screen);
		// Comparing with season checks both cases: outside the season, the holiday car must stay
		// unowned.
		Assert.Equal(season, GE_GameSettings.isCarOwned("Santa"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TrophyAndAboutButtonsOpenTheirScreensAndBackReturnsToTheMenu()
	{
		Driver.StartToMainMenu();

		Driver.Tap("gBtnTrophy");
		Assert.IsType<UI_Screen_GameSocial>(Driver.Screen);
		Driver.Tap("gBtnBack");
		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);

		Driver.Tap("gBtnAbout");
		Assert.IsType<UI_Screen_About>(Driver.Screen);
		Driver.Back();
		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TrailerAndMoreGamesHandTheirPagesToTheDevice()
	{
		Driver.StartToMainMenu();

		Driver.Tap("gBtnTrailer");
		Driver.Tap("^" + GE_CopyDeck.ViewMoreCALVAVEXGames + "$");

		// OpenedUrls keeps the order of the taps, so the trailer page has to come before the
		// more-games page.
		Assert.Equal(new[] { "http://youtube.com", "https://play.google.com/store/apps/developer?id=Example+Studio" }, EngineHost.OpenedUrls);
		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TheServersOtherGameLayoutLinksToThatGameAndItsOwnTrailer()
	{
		// This server reply turns the other-game layout on; Dispose restores the normal reply.
		TestServer.Use("showFailyBrakesButton:True");
		Driver.StartToMainMenu();

		Driver.Tap("gSquareBtn");
		Driver.Tap("gBtnTrailer");
		Driver.Tap("gBtnCog");

		// The server's store address is handed on as it comes, without a scheme.
		Assert.Equal(new[] { GE_GameSettings.failyBrakesURLAndroid, "http://smarturl.it/TDh2P" }, EngineHost.OpenedUrls);
		Assert.IsType<UI_Screen_Settings>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TheMenuShowsTheSelectedCarAndPlaysItsMusic()
	{
		Driver.StartToMainMenu();
		string car = Data.Cars[5].DataID;
		GE_GameSettings.unlockCar(car);
		GE_GameSettings.selectedCar = car;

		Driver.Tap("gBtnCog");
		Driver.Back(120);

		GE_PlayerCar shown = Driver.Screen.GetComponentInChildren<GE_PlayerCar>();
		Assert.Equal(car, shown.carDataID);
		Assert.Equal(LayerMask.NameToLayer("carUI"), shown.gameObject.layer);
		// The scale is compared to three decimal places.
		Assert.Equal(45f, shown.transform.localScale.x, 3);
		// The expected place is the car's own carMainMenuPosition, or (28, 805, 234) when that
		// field is left at zero; any point within one unit passes.
		Assert.True(Vector3.Distance(shown.transform.localPosition, shown.carMainMenuPosition == Vector3.zero ? new Vector3(28f, 805f, 234f) : shown.carMainMenuPosition) < 1f);
		Assert.Equal(0.6f, MGSoundManager.instance._audioMusicVolume);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void BackOnTheMenuQuitsTheApp()
	{
		Driver.StartToMainMenu();

		// On the menu, Escape asks the host to quit instead of opening another screen.
		Driver.Back();

		Assert.True(EngineHost.QuitRequested);
	}
}
