using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The garage.
/// </summary>
public class GarageTests
{
	/// <summary>
	/// The save of a player past the first car and the tutorial, owning these cars, the first
	/// selected.
	/// </summary>
	internal static void PlayerOwning(params string[] cars)
	{
		MGLocalStorage.setInt("didUnlockFirstCar", 1);
		GE_GameSettings.hasPlayedTutorial = true;
		foreach (string car in cars)
		{
			GE_GameSettings.unlockCar(car);
		}
		GE_GameSettings.numCarsOwned = cars.Length;
		GE_GameSettings.selectedCar = cars[0];
	}

	/// <summary>
	/// Opens level select, as the main menu's Play does outside the holidays (in them it opens the
	/// garage on the holiday car instead).
	/// </summary>
	internal static void OpenLevelSelect()
	{
		MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
		Driver.Frames(60);
	}

	/// <summary>
	/// From level select, the car above the list opens the garage.
	/// </summary>
	internal static UI_Screen_CarSelect OpenGarage()
	{
		OpenLevelSelect();
		Driver.Tap("gBtnPlayIcon");
		UI_Screen_CarSelect garage = Driver.RunUntil<UI_Screen_CarSelect>();
		Driver.Frames(60);
		return garage;
	}

	/// <summary>
	/// Taps the carousel's thumbnail that many places right (left when negative) of the middle;
	/// thumbnails stand 219 pixels apart on this screen.
	/// </summary>
	internal static void TapCar(int places)
	{
		Driver.TapAt(540 + 219 * places, 262, 90);
	}

	static string ShownName(string carId)
	{
		return "text \"" + UI_Screen_CarSelect.instance.containers[GE_Assets.instance.carIDToIndDict[carId]].car.carDisplayName.ToUpper() + "\"";
	}

	[Fact]
	public void SwipingTheCarouselSnapsToACarKeepsOnlyNearCarsAndAThumbnailJumps()
	{
		Driver.StartToMainMenu();
		PlayerOwning("MerxedexBenx");
		UI_Screen_CarSelect garage = OpenGarage();

		Driver.Drag(800, 300, 200, 300, 10, 120);

		CarContainer middle = garage.containers.Single(c => Mathf.Abs(c.transform.position.x) < 1f);
		Assert.True(garage.containers.IndexOf(middle) > 3);
		Assert.Contains(ShownName(middle.name), Driver.Look());
		Assert.All(garage.containers, c => Assert.Equal(Mathf.Abs(c.transform.position.x) < 175f * 3.5f, c.isActive));
		TapCar(1);
		Assert.Contains(ShownName(garage.containers[garage.containers.IndexOf(middle) + 1].name), Driver.Look());
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void GoOnAnOwnedCarSelectsItAndOpensLevelSelect()
	{
		Driver.StartToMainMenu();
		PlayerOwning("DriftVan", "EnterSandman");
		OpenGarage();

		TapCar(1);
		Driver.Tap("gBtnMedGo");

		Assert.Equal("EnterSandman", GE_GameSettings.selectedCar);
		Assert.IsType<UI_Screen_LevelSelect>(Driver.Screen);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void FirstPlayGrantsAFreeCarAndRevealsItBeforeGo()
	{
		Driver.StartToMainMenu();

		Driver.Tap("gBtnplayBase", 3);
		Driver.RunUntil<UI_Screen_CarSelect>();

		string car = GE_GameSettings.selectedCar;
		DataTypes.Cars row = Data.Cars.GetCar(car);
		Assert.True(GE_GameSettings.isCarOwned(car));
		Assert.True(row.coinPrice == 0 && !row.unlockedViaIAP && row.specialUnlockID == "" && !row.twitterUnlocked && !row.facebookUnlocked);
		Assert.Equal(1, GE_GameSettings.numCarsOwned);
		Assert.DoesNotContain(ShownName(car), Driver.Look());
		Driver.Frames(150);
		Assert.Contains(ShownName(car), Driver.Look());
		Assert.NotNull(Driver.Find("gBtnMedGo"));
		Assert.Null(Driver.Find("gBtnBack"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void FreeCarButtonGivesALockedFreeCarWithoutCoinsAndTheNextWaitIsLonger()
	{
		Driver.StartToMainMenu();
		PlayerOwning("MerxedexBenx");
		// The first free car's five minutes have passed.
		MGLocalStorage.setString("lastFreebieDate", DateTime.Now.AddMinutes(-6).ToString());
		OpenGarage();

		Driver.Tap("^" + Regex.Escape(GE_CopyDeck.FreeCarExclamation) + "$", 120);

		Assert.Equal(2, Data.Cars.ToArray().Count(c => GE_GameSettings.isCarOwned(c.DataID) && c.DataID != "Random"));
		Assert.Equal(2, GE_GameSettings.numCarsOwned);
		Assert.Equal(0, MGLocalStorage.getInt("spentCoins", 0));
		Assert.Equal(1, MGLocalStorage.getInt("numFreebies", 0));
		Assert.NotNull(Driver.Find(@"^00:(29:5\d|30:00)$"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void CoinPriceFrameBuysBigVernAndItCountsOnceInTheRandomCarPrice()
	{
		Driver.StartToMainMenu();
		PlayerOwning("MerxedexBenx");
		GE_GameSettings.addCoins(6000);
		OpenGarage();

		TapCar(-2);
		Driver.Tap("gPurchaseFrame", 120);

		Assert.True(GE_GameSettings.isCarOwned("BigVern"));
		Assert.Equal("BigVern", GE_GameSettings.selectedCar);
		Assert.Equal(1000, GE_GameSettings.numCoins);
		string look = Driver.Look();
		Assert.Contains("text \"1,000\"", look);
		// Two cars owned: 250 + 2 x 20.
		Assert.Contains("text \"290\"", look);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void StorePriceFrameLeavesPiggyBankLockedWhileTheStoreAnswersUnpaid()
	{
		Driver.StartToMainMenu();
		PlayerOwning("MerxedexBenx");
		OpenGarage();

		TapCar(1);
		Driver.Tap("gPurchaseFrame", 60);

		Assert.False(GE_GameSettings.isCarOwned("PiggyBank"));
		Assert.False(GE_GameSettings.hasPurchasediAP("piggybank"));
		Assert.NotNull(Driver.Find("gPurchaseFrame"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void FacebookCarOpensTheStudioPageThenUnlocks()
	{
		Driver.StartToMainMenu();
		PlayerOwning("Stallion");
		OpenGarage();

		TapCar(1);
		Driver.Tap("^Connect$", 3);

		Assert.IsType<UI_Screen_FacebookUnlock>(Driver.Screen);
		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_CarSelect, 600));
		Assert.Equal(new[] { "http://facebook.com/examplestudio" }, EngineHost.OpenedUrls);
		Assert.True(GE_GameSettings.isCarOwned("StallionFacebook"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TappingALockedHiddenCarOpensItsHintPage()
	{
		Driver.StartToMainMenu();
		PlayerOwning("Boastin'Powers");
		OpenGarage();

		TapCar(1);
		Assert.Empty(EngineHost.OpenedUrls);
		// The area over the car takes the same tap near its side again after the first.
		Driver.TapAt(950, 1366);
		Driver.TapAt(950, 1366);

		string hint = Data.Cars.GetCar("RollingStone").hintURL;
		Assert.Equal(new[] { hint, hint }, EngineHost.OpenedUrls);
		Assert.False(GE_GameSettings.specialCarUnlocked("hasHitBoulder"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SponsoredCarShowsItsSponsorLogoWhichOpensTheSponsorsPage()
	{
		Driver.StartToMainMenu();
		PlayerOwning("CarThrottleNazda");
		OpenGarage();

		Driver.Tap("gSponsorLogo_CarThrottle");

		Assert.Equal(new[] { "https://car-partner.example/" }, EngineHost.OpenedUrls);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SwatchUnlockedByDistanceRecoloursTheCarAndGoKeepsTheColour()
	{
		Driver.StartToMainMenu();
		PlayerOwning("MerxedexBenx");
		// 100,000 driven in this car unlocks its second colour; the third stays locked.
		GE_GameSettings.addCarDistance("MerxedexBenx", 100000);
		UI_Screen_CarSelect garage = OpenGarage();
		MeshRenderer body = garage.containers[3].car.bodymesh.GetComponent<MeshRenderer>();
		Assert.NotNull(Driver.Find("gLockIconSmall"));

		// Swatch 1 is the one made after swatch 0, so its collider has the higher number.
		int newest = Driver.Look().Split('\n').Select(l => Regex.Match(l, @"^sprite uiCollider_gColorSwatch(\d+) ")).Where(m => m.Success).Max(m => int.Parse(m.Groups[1].Value));
		Driver.Tap("uiCollider_gColorSwatch" + newest + "$");
		Assert.Equal(0.33f, body.sharedMaterial.GetFloat("_Hue"));
		Driver.Tap("gBtnMedGo");

		Assert.Equal(1, GE_GameSettings.selectedCarColor);
		Assert.Equal(1, GE_GameSettings.lastUnlockedColor);
		Driver.AssertNoExceptions();
	}
}
