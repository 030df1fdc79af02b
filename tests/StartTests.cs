/*
 * Launches to the main menu, taps the cog, and expects the settings screen with no exceptions.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartReachesMainMenuAndItsSettingsButtonOpensSettings()
	{
		Driver.StartToMainMenu();

		Driver.Tap("gBtnCog");

		Assert.IsType<UI_Screen_Settings>(Driver.Screen);
		Driver.AssertNoExceptions();
	}
}
