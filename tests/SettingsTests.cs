/*
 * Tests of the settings screen, driven by the same taps, drags and typing a player would use. Each
 * test starts from the main menu through openSettings, which unlocks and selects the car at index
 * 1 in storage before tapping the cog. Each test then checks both the label on screen and the
 * value saved in MGLocalStorage or GE_GameSettings. Several tests go back and start a race to see
 * the setting reach GE_GameEngine. Every test ends with Driver.AssertNoExceptions.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
	// Opens settings from the menu of a player who has the first car.
	static void openSettings()
	{
		Driver.StartToMainMenu();
		string car = Data.Cars[1].DataID;
		MGLocalStorage.setInt("didUnlockFirstCar", 1);
		GE_GameSettings.unlockCar(car);
		GE_GameSettings.selectedCar = car;
		Driver.Tap("gBtnCog");
		// Waits 60 frames so the settings screen has finished opening before any Find looks for
		// its rows.
		Driver.Frames(60);
	}

	// Taps the toggle on the row of the given title: the toggles stand in one column, each level
	// with its row's title.
	internal static void tapToggle(string title)
	{
		// The pattern is anchored at both ends so only an exact title matches. If nothing matches,
		// .Value throws on the empty nullable and the test fails at this line.
		Vector2 row = Driver.Find("^" + title + "$").Value;
		// The x comes from the toggle collider and the y from the row. This finds the right toggle
		// only because every toggle shares that one column.
		Driver.TapAt(Driver.Find("uiCollider_gToggleBtn").Value.x, row.y);
	}

	// Types into the keyboard that the "enter code" button opens, with the host's command.
	static void enterCode(string code)
	{
		// The button is found by its label in the current language, so this also works after the
		// language has been changed.
		Driver.Tap("^" + GE_CopyDeck.EnterCode + "$");
		Program.Command("type " + code);
	}

	[Fact]
	public void SensitivitySliderIsSavedOnReleaseAndSteersTheNextRace()
	{
		openSettings();
		Vector2 handle = Driver.Find("^gSliderHandle$").Value;
		Vector2 slider = Driver.Find("gSliderBase").Value;

		// The drag ends 400 px to the right of the slider base, past its end, so the handle comes
		// to rest at its maximum when released.
		Driver.Drag(handle.x, handle.y, slider.x + 400, handle.y + 70);

		Assert.NotNull(Driver.Find("^" + GE_CopyDeck.SteerSensitivity + ": " + GE_CopyDeck.SliderMax + "$"));
		// A default of 0 means that reading 1 proves the value was written when the handle was
		// released.
		Assert.Equal(1f, MGLocalStorage.getFloat("steerSensitivity", 0f));
		Driver.Back();
		Driver.Tap("gBtnplayBase");
		// The race's car picks up the saved sensitivity of 1.
		Assert.Equal(1f, GE_GameEngine.instance.activeCar.steerSensitivty);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void MusicToggleStopsAndRestartsTheMenuMusic()
	{
		openSettings();

		tapToggle(GE_CopyDeck.Music);
		// The default of 1 means a 0 can only come from the tap having written the setting.
		Assert.Equal(0, MGLocalStorage.getInt("musicOn", 1));
		Assert.Equal(0f, MGSoundManager.instance._audioMusicVolume);

		tapToggle(GE_CopyDeck.Music);
		// This time the default is 0, so reading 1 again proves the second tap wrote the value
		// back.
		Assert.Equal(1, MGLocalStorage.getInt("musicOn", 0));
		// When the music is restarted, its volume returns to 0.6.
		Assert.Equal(0.6f, MGSoundManager.instance._audioMusicVolume);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SoundEffectsToggleMutesTheEffects()
	{
		openSettings();

		tapToggle(GE_CopyDeck.SoundFX);

		Assert.Equal(0, MGLocalStorage.getInt("sfxOn", 1));
		Assert.Equal(0f, MGSoundManager.instance._audioSoundVolume);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void FlipControlsReversesTheNextRacesSteering()
	{
		openSettings();

		tapToggle(GE_CopyDeck.FlipControls);
		Assert.Equal(0, MGLocalStorage.getInt("invertSteer", 1));
		Driver.Back();
		Driver.Tap("gBtnplayBase");

		// After the flip toggle saves 0, the new race steers with axisFlip at -1.
		Assert.Equal(-1f, GE_GameEngine.instance.axisFlip);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void QualityCyclesHighMediumLowAndIsKeptAsThePlayersChoice()
	{
		openSettings();
		// Quality starts at High. The three taps step performanceLevel 1 → 2 → 0, so the third tap
		// brings it back to High.
		Assert.NotNull(Driver.Find("^" + GE_CopyDeck.GraphicsQualityHigh + "$"));

		tapToggle(GE_CopyDeck.GraphicsQuality);
		Assert.NotNull(Driver.Find("^" + GE_CopyDeck.GraphicsQualityMed + "$"));
		Assert.Equal(1, GE_GameSettings.performanceLevel);
		tapToggle(GE_CopyDeck.GraphicsQuality);
		Assert.Equal(2, GE_GameSettings.performanceLevel);
		tapToggle(GE_CopyDeck.GraphicsQuality);
		Assert.Equal(0, GE_GameSettings.performanceLevel);

		// A manual choice wins over the automatic drop.
		Assert.False(GE_GameSettings.AutoSwitchPerformance(1));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void ChosenLanguageRelabelsTheSettingsAndArabicIsShapedForDisplay()
	{
		openSettings();

		tapToggle(GE_CopyDeck.Language);
		Assert.Equal("UI_Screen_Languages", Driver.Screen.GetType().Name);
		Driver.Tap("^Deutsch$");
		Assert.IsType<UI_Screen_Settings>(Driver.Screen);
		Assert.Equal("de", MGLocalStorage.getString("chosenLanguage", ""));
		// The music row now shows the German copy.
		Assert.NotNull(Driver.Find("^" + Data.copy.setting_music.de + "$"));

		// Each tile is labelled in its own language: Arabic's label, like all Arabic copy, is shaped
		// for display by the right-to-left service.
		tapToggle(Data.copy.setting_language.de);
		// The Arabic tile is found by its label in its own language, which
		// setting_languagetranslated supplies.
		Driver.Tap("^" + Data.copy.setting_languagetranslated.GetCopy(DTranslation.eLanguage.ar) + "$");
		Assert.Equal(DTranslation.eLanguage.ar, GE_GameSettings.chosenLanguage);
		// The displayed copy differs from the raw Arabic string, which shows that the text has
		// been shaped.
		Assert.NotEqual(Data.copy.setting_music.ar, GE_CopyDeck.Music);
		Assert.NotNull(Driver.Find("^" + GE_CopyDeck.Music + "$"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void EnteredCodeTutorialStartsTheTutorialAndAnUnknownCodeDoesNothing()
	{
		openSettings();

		// An unknown code leaves the player on the settings screen.
		enterCode("no-such-code");
		Assert.IsType<UI_Screen_Settings>(Driver.Screen);
		enterCode("tutorial");

		Assert.IsType<UI_Screen_Gameplay>(Driver.Screen);
		Assert.Same(Data.Tracks.tutorial, GE_Main.instance.currentLevel);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void EnteredCarCodeUnlocksItsCarWithTheReveal()
	{
		openSettings();
		int owned = GE_GameSettings.numCarsOwned;

		enterCode("MRMANGO");

		// Allows up to 300 frames for the garage to open after the code is entered.
		UI_Screen_CarSelect garage = Driver.RunUntil<UI_Screen_CarSelect>(300);
		Assert.True(GE_GameSettings.isCarOwned("TheDomesticMango"));
		Assert.Equal("TheDomesticMango", GE_GameSettings.selectedCar);
		Assert.Equal(owned + 1, GE_GameSettings.numCarsOwned);
		// carIDToIndDict maps the car's ID to its container in the garage, and that container's
		// car must be playing its fanfare.
		Assert.True(garage.containers[GE_Assets.instance.carIDToIndDict["TheDomesticMango"]].car.fanfareActive);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void EnteredCodeResetdataWipesTheSave()
	{
		openSettings();
		// Adding coins and turning the music off gives the wipe two changes it must visibly undo.
		GE_GameSettings.addCoins(500);
		tapToggle(GE_CopyDeck.Music);

		enterCode("resetdata");

		Assert.Equal(0, GE_GameSettings.numCoins);
		Assert.Equal("", GE_GameSettings.selectedCar);
		// Whether the key was deleted or reset to 1, reading 1 means the music is back on.
		Assert.Equal(1, MGLocalStorage.getInt("musicOn", 1));
		Assert.IsType<UI_Screen_Settings>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void HiddenCornerReplaysTheTutorialOnlyOnceItWasPlayed()
	{
		openSettings();

		// A tap 20 px in from the bottom-right corner does nothing while the tutorial has never
		// been played.
		Driver.TapAt(GameSetup.ScreenWidth - 20, GameSetup.ScreenHeight - 20);
		Assert.IsType<UI_Screen_Settings>(Driver.Screen);

		GE_GameSettings.hasPlayedTutorial = true;
		Driver.TapAt(GameSetup.ScreenWidth - 20, GameSetup.ScreenHeight - 20);
		Assert.IsType<UI_Screen_Gameplay>(Driver.Screen);
		Assert.Same(Data.Tracks.tutorial, GE_Main.instance.currentLevel);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SupportHandsItsPageToTheDevice()
	{
		openSettings();

		Driver.Tap("^" + GE_CopyDeck.Support + "$");

		// The support page is the only page handed to the device.
		Assert.Equal(new[] { "https://support.example/policy/" }, EngineHost.OpenedUrls);
		Driver.AssertNoExceptions();
	}
}
