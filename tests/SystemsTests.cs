/*
 * Each test boots the game through Driver and checks what survives a restart on the same data
 * folder: coins and the open count, sound toggles, and the language chosen on the first run. One
 * test checks that coins differ between save slots, and another checks back navigation between
 * screens.
 */
using System;
using UnityEngine;
using Xunit;

public class SystemsTests : IDisposable
{
	public void Dispose()
	{
		// Puts the device language back to English after each test, because the first-run test
		// leaves it set to French.
		EngineHost.SystemLanguage = SystemLanguage.English;
	}

	[Fact]
	public void SaveSurvivesARestartAndEachSlotKeepsItsOwn()
	{
		string save = Driver.NewDataFolder();
		Driver.StartToMainMenu(save);
		GE_GameSettings.addCoins(300);

		// A second start on the same folder acts as a restart, and the open count is expected to
		// be 2 after two starts.
		Driver.StartToMainMenu(save);
		Assert.Equal(300, GE_GameSettings.numCoins);
		Assert.Equal(2, GE_GameSettings.timesOpenedGame);

		// Slot 1 is expected to start empty and slot 0 to still hold 300, so coins are kept per
		// slot.
		MGLocalStorage.setSaveSlot(1);
		Assert.Equal(0, GE_GameSettings.numCoins);
		MGLocalStorage.setSaveSlot(0);
		Assert.Equal(300, GE_GameSettings.numCoins);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SoundSettingsHoldAfterARestart()
	{
		string save = Driver.NewDataFolder();
		Driver.StartToMainMenu(save);
		Driver.Tap("gBtnCog");
		Driver.Frames(60);
		// Each row's toggle is tapped once, and both volumes are expected to read 0 after the
		// restart.
		foreach (string row in new[] { GE_CopyDeck.Music, GE_CopyDeck.SoundFX })
		{
			SettingsTests.tapToggle(row);
		}

		Driver.StartToMainMenu(save);

		Assert.Equal(0f, MGSoundManager.instance._audioMusicVolume);
		Assert.Equal(0f, MGSoundManager.instance._audioSoundVolume);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void BackFollowsTheTrailOfScreens()
	{
		Driver.StartToMainMenu();
		Driver.Tap("gBtnCog");
		Driver.Frames(60);
		SettingsTests.tapToggle(GE_CopyDeck.Language);
		Assert.Equal("UI_Screen_Languages", Driver.Screen.GetType().Name);

		Driver.Back();
		Assert.IsType<UI_Screen_Settings>(Driver.Screen);
		Driver.Tap("gBtnBack");
		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TheDevicesLanguageIsTakenOnTheFirstRunOnly()
	{
		string save = Driver.NewDataFolder();
		EngineHost.SystemLanguage = SystemLanguage.German;
		Driver.StartToMainMenu(save);
		Assert.Equal(DTranslation.eLanguage.de, GE_GameSettings.chosenLanguage);
		Assert.NotNull(Driver.Find("^" + Data.copy.home_more.de + "$"));

		// The device now reports French, but the folder already has a saved language, so German is
		// expected to stay.
		EngineHost.SystemLanguage = SystemLanguage.French;
		Driver.StartToMainMenu(save);
		Assert.Equal(DTranslation.eLanguage.de, GE_GameSettings.chosenLanguage);
		Driver.AssertNoExceptions();
	}
}
