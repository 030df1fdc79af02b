using System.Text.RegularExpressions;
using Xunit;

public class DataSheetsTests
{
	[Fact]
	public void CarTrackAndCopyRowsReachTheGamesOwnCallers()
	{
		Driver.StartToMainMenu();

		// A car: GE_Assets' tables come from CarDataList, and the prefab reads its own row.
		GE_Assets assets = GE_Assets.instance;
		Assert.Equal("car_PiggyBank", assets.carPrefabNames[assets.carIDToIndDict["PiggyBank"]]);
		GE_PlayerCar piggyBank = assets.LoadSingleCar("car_PiggyBank");
		Assert.True(piggyBank.unlockedViaIAP);
		Assert.Equal(MGIAP.PIGGY_BANK, piggyBank.purchaseID);

		// A track: driving its unlock distance opens the unlock notice with its name and banner.
		MGLocalStorage.setInt("totalDistance", Data.Tracks.forest.unlockDistance * 10);
		Assert.True(GE_GameSettings.CheckIsLevelUnlocked());
		Driver.Frames(60);
		Assert.IsType<UI_Screen_Notification>(Driver.Screen);
		Assert.NotNull(Driver.Find(Data.Tracks.forest.bannerName));

		// Copy rows: the notice's texts come from the copy sheet through GE_CopyDeck.
		Assert.NotNull(Driver.Find(Regex.Escape(GE_CopyDeck.NewTrackUnlocked)));
		Assert.NotNull(Driver.Find(Regex.Escape(Data.copy[Data.Tracks.forest.levelNameCopy].copy)));
		Driver.AssertNoExceptions();
	}
}
