using System;
using SA.Android.Vending.Billing;
using UnityEngine;
using Xunit;

/// <summary>
/// Coins and purchases, played in the garage and a race. The save and the
/// screens are reached as in GarageTests.
/// </summary>
public class EconomyTests
{
	[Fact]
	public void RandomCarCostsBasePlusOwnedTimesIncreaseAboveTheFloorsAndNeedsTheBalance()
	{
		Driver.StartToMainMenu();
		GarageTests.PlayerOwning("MerxedexBenx");
		// Server prices under the floors (base 150, increase 20; the server stand-in sends 10).
		GE_GameSettings.baseCarCost = 100;
		// The balance is coins earned less coins spent: 169, one short of 150 + 1 x 20.
		GE_GameSettings.addCoins(300);
		GE_GameSettings.spendCoins(131);
		GarageTests.OpenGarage();
		Assert.NotNull(Driver.Find("^169$"));
		Assert.NotNull(Driver.Find("^170$"));

		Driver.Tap("gBtnMedWhite", 60);
		Assert.Equal(1, GE_GameSettings.numCarsOwned);
		GE_GameSettings.addCoins(1);
		Driver.Tap("gBtnMedWhite", 120);

		Assert.Equal(2, GE_GameSettings.numCarsOwned);
		Assert.Equal(0, GE_GameSettings.numCoins);
		Assert.NotNull(Driver.Find("^190$"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void ClockSetBackBehindAnEarlierReadWithholdsTheFreeCar()
	{
		string save = Driver.NewDataFolder();
		Driver.StartToMainMenu(save);
		GarageTests.PlayerOwning("MerxedexBenx");
		// An earlier run read the clock an hour ahead (set forward, then back); a free car is due.
		MGLocalStorage.setGlobalString("timerLastSeen", DateTime.UtcNow.AddHours(1).Ticks.ToString());
		MGLocalStorage.setString("lastFreebieDate", DateTime.Now.AddMinutes(-6).ToString());
		Driver.Frames(1);
		Driver.StartToMainMenu(save);

		GarageTests.OpenGarage();
		Assert.Null(Driver.Find("^" + GE_CopyDeck.FreeCarExclamation + "$"));
		Assert.Null(Driver.Find("^" + GE_CopyDeck.FreeCar + "$"));
		Driver.Tap("gBtnMedWhite", 60);

		Assert.Equal(1, GE_GameSettings.numCarsOwned);
		Assert.Equal(0, MGLocalStorage.getInt("numFreebies", 0));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void PaidStoreUnlocksThePiggyBankWhoseCoinsThenCountDouble()
	{
		Driver.StartToMainMenu();
		GarageTests.PlayerOwning("MerxedexBenx");
		GarageTests.OpenGarage();
		GarageTests.TapCar(1);
		AN_Billing.PurchaseSucceeds = true;
		try
		{
			Driver.Tap("gPurchaseFrame", 120);
		}
		finally
		{
			AN_Billing.PurchaseSucceeds = false;
			AN_Billing.Inventory = new AN_Inventory();
		}
		Assert.True(GE_GameSettings.hasPurchasediAP("piggybank"));
		Assert.True(GE_GameSettings.isCarOwned("PiggyBank"));
		Assert.Equal(2, GE_GameSettings.numCarsOwned);

		// Every coin now counts twice.
		Driver.Tap("gBtnMedGo");
		Driver.Frames(60);
		Driver.Tap(@"uiCollider_gBanner_gymkhana\d*", 3);
		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameplay, 120));
		Driver.TapAt(540, 500, 3);
		Assert.True(Driver.Until(() => GE_GameEngine.instance.getNumCoinsTotal() > 0, 900));
		Assert.Equal(2, GE_GameEngine.instance.getNumCoinsTotal());
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void PremiumBoughtInTheStoreIsKeptWhenTheGameStartsAgain()
	{
		string folder = Driver.NewDataFolder();
		Driver.StartToMainMenu(folder);
		Driver.Tap("gBtnCog", 60);
		AN_Billing.PurchaseSucceeds = true;
		try
		{
			Driver.Tap("^Remove Ads$", 120);
			Assert.True(GE_GameSettings.hasPurchasediAP(MGIAP.GO_PREMIUM));

			// The store connects again at start, clears the flag and restores what was bought.
			Driver.StartToMainMenu(folder);
		}
		finally
		{
			AN_Billing.PurchaseSucceeds = false;
			AN_Billing.Inventory = new AN_Inventory();
		}
		Assert.True(GE_GameSettings.hasPurchasediAP(MGIAP.GO_PREMIUM));
		Driver.AssertNoExceptions();
	}
}
