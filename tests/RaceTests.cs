using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void RaceFromLevelSelectEndsOnGameOverWithItsDistanceCoinsAndRecord()
	{
		Driver.StartToMainMenu();
		// The car the garage leaves selected; level select shows it.
		GE_GameSettings.selectedCar = Data.Cars[1].DataID;
		MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
		Driver.Frames(60);
		Driver.Tap(@"uiCollider_gBanner_gymkhana\d*", 3);
		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameplay, 120));
		GE_GameEngine engine = GE_GameEngine.instance;
		Assert.Same(Data.Tracks.gymkhana, engine.level);

		// The intro run-up takes the car straight up the road through the coins of the first
		// pieces that carry them.
		Driver.TapAt(540, 500, 3);
		Assert.True(Driver.Until(() => engine.activeCar.z > 200f, 900));
		Assert.True(engine.getNumCoinsTotal() > 0);

		// Steering hard puts the car into a barrier.
		int distance = Crash(engine);
		int coins = engine.getNumCoinsTotal();

		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameover, 900));
		Driver.Frames(300);
		Assert.Equal(distance, GE_GameSettings.getDistanceRecord(Data.Tracks.gymkhana));
		Assert.Equal(coins, GE_GameSettings.numCoins);
		string look = Driver.Look();
		Assert.Contains("text \"" + Mathf.Round(engine.getPlayerDist() / 10f).ToString("n0") + "\"", look);
		Assert.Contains("text \"" + coins.ToString("n0") + "\"", look);
		Assert.Contains("NEW RECORD", look);

		// Race again, crashing as soon as the run-up is over: a shorter run keeps the record and
		// shows no badge.
		Driver.Tap("gBtnplayBase", 3);
		Driver.TapAt(540, 500, 3);
		engine = GE_GameEngine.instance;
		Assert.True(Driver.Until(() => engine.engineMode == ENGINE_MODE.gameplay, 900));
		Crash(engine);
		Driver.RunUntil<UI_Screen_Gameover>(900);
		Driver.Frames(300);
		Assert.Equal(distance, GE_GameSettings.getDistanceRecord(Data.Tracks.gymkhana));
		Assert.DoesNotContain("NEW RECORD", Driver.Look());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void CrashInTheTutorialRestartsIt()
	{
		Driver.StartToMainMenu();
		GE_GameSettings.selectedCar = Data.Cars[1].DataID;
		GE_Main.instance.startLevel(Data.Tracks.tutorial);
		Driver.Frames(30);
		GE_GameEngine first = GE_GameEngine.instance;

		EngineHost.TouchDown(540, 500);
		Driver.Frames(2);
		EngineHost.TouchMove(700, 500);
		Assert.True(Driver.Until(() => GE_GameEngine.instance != first, 600));
		EngineHost.TouchUp(700, 500);
		Driver.Frames(30);

		Assert.IsType<GE_Tutorial>(GE_GameEngine.instance.currentLevel);
		Assert.True(GE_GameEngine.instance.carAlive);
		Assert.IsType<UI_Screen_Gameplay>(Driver.Screen);
		Assert.False(GE_GameSettings.hasPlayedTutorial);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RunUpRollsTheCarInFromBehindTheStartAndHandsOverToGameplay()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();

		// A new player counts as struggling, so the run-up starts at its shortest: 60 % of 250.
		Assert.Equal(ENGINE_MODE.intro, engine.engineMode);
		Assert.InRange(engine.activeCar.z, -150f, -140f);
		Assert.True(Driver.Until(() => engine.engineMode == ENGINE_MODE.gameplay, 900));
		Assert.InRange(engine.activeCar.z, 45f, 50f);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void DraggingTurnsTheCarAndFlipSteeringTurnsItTheOtherWay()
	{
		Driver.StartToMainMenu();
		// The finger moving right swings the car's nose left.
		Assert.True(TurnAfterDrag(Race(), 20) < -1f);

		// The settings' Flip Controls stores invertSteer 0; the next race reads it.
		MGLocalStorage.setInt("invertSteer", 0);
		Assert.True(TurnAfterDrag(Race(), 20) > 1f);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void DriftingOntoTheVergeIsSeenOffTheTrack()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();
		TurnAfterDrag(engine, 20);
		Assert.True(engine.isOnTrack);

		// The car keeps its new heading and crosses the road's edge before it reaches the barrier.
		Assert.True(Driver.Until(() => !engine.isOnTrack, 300));
		Assert.True(engine.carAlive);
		Assert.True(engine.activeCar.x < -7f);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TrackIsLaidAheadAndRemovedBehindWithoutAGateAfterAStraightOrAGate()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();
		// The game's own invincibility lets the car drive through the gates' blocks.
		engine.activeCar.invincible = true;
		List<GE_TrackPiece> laid = new List<GE_TrackPiece>();
		List<string> kinds = new List<string>();
		int mostAtOnce = 0;
		for (int i = 0; i < 1800; i++)
		{
			Driver.Frames(1);
			GE_TrackPiece[] pieces = engine.currentLevel.GetComponentsInChildren<GE_TrackPiece>().Where(p => !p.isFrontCap).ToArray();
			foreach (GE_TrackPiece p in pieces.Where(p => !laid.Contains(p)))
			{
				laid.Add(p);
				kinds.Add(p.name.Substring(0, 4));
			}
			mostAtOnce = Math.Max(mostAtOnce, pieces.Length);
		}

		// Some 40 pieces were laid, never more than the track's 13 at once, and the first ones
		// are gone.
		Assert.True(laid.Count > 30);
		Assert.InRange(mostAtOnce, 10, 14);
		Assert.True(laid[0] == null && engine.currentLevel.closestTrackPiece.z > 1000f);
		for (int i = 1; i < kinds.Count; i++)
		{
			Assert.False(kinds[i] == "Gate" && (kinds[i - 1] == "Stra" || kinds[i - 1] == "Gate"), string.Join(" ", kinds));
		}
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void CoinsDrivenThroughCountOnTheHudWithTheirCombo()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();

		// Coins picked up within 1.05 s of each other build a combo, shown as "+N" under the count.
		Assert.True(Driver.Until(() => Driver.Find(@"^\+[2-9]$") != null, 900));
		Assert.Contains("text \"" + engine.getNumCoinsTotal() + "\"", Driver.Look());
		Assert.True(engine.getNumCoinsTotal() >= 2);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void OfflineNoCoinsAreLaidAndTheOfflineNoticeShows()
	{
		// With no server reply the net is not verified, and the server's offline-coins flag is off.
		Environment.SetEnvironmentVariable("GAME_SERVER_DIR", "");
		try
		{
			Driver.StartToMainMenu();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_DIR", null);
		}
		GE_GameEngine engine = Race();

		Assert.True(Driver.Until(() => Driver.Find(GE_CopyDeck.OfflineMode) != null, 120));
		Assert.True(Driver.Until(() => engine.activeCar.z > 300f, 900));
		Assert.Equal(0, engine.getNumCoinsTotal());
		Assert.Empty(engine.currentLevel.GetComponentsInChildren<GE_Coin>());
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void PassingTheRecordFlashesNewRecordAndEvery5000UnitsPay50Coins()
	{
		Driver.StartToMainMenu();
		GE_GameSettings.setDistanceRecord(2000, Data.Tracks.gymkhana);
		GE_GameEngine engine = Race();
		// The game's own invincibility lets the car drive through the gates' blocks.
		engine.activeCar.invincible = true;

		Assert.True(Driver.Until(() => Driver.Find(GE_CopyDeck.NewRecord) != null, 3000));
		Assert.InRange(engine.getPlayerDist(), 2001f, 2010f);
		int coinsBefore = 0;
		Assert.True(Driver.Until(() => (coinsBefore = engine.getNumCoinsCollected()) >= 0 && engine.getPlayerDist() > 5000f, 6000));
		Driver.Frames(1);
		Assert.InRange(engine.getNumCoinsCollected() - coinsBefore, 50, 51);
		Driver.Frames(30);
		Assert.NotNull(Driver.Find(GE_CopyDeck.DistanceBonus));
		Assert.NotNull(Driver.Find(@"^\+50$"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void CrashSavesTheRunsDistanceTheDeathAndTheCarsOdometer()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();
		Assert.True(Driver.Until(() => engine.activeCar.z > 100f, 900));
		int distance = Crash(engine);

		Assert.Equal(distance, GE_GameSettings.totalDistance);
		Assert.Equal(1, GE_GameSettings.totalDeaths);
		Assert.Equal(distance, GE_GameSettings.getDistanceAllTime(GE_GameSettings.selectedCar));
		Assert.NotEmpty(engine.GetComponentsInChildren<GE_CarBoom>());
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void DrivingIntoADownBoomGateUnlocksTheWienerCarShownAfterTheRun()
	{
		Driver.StartToMainMenu();
		// The city opens by distance or by the tutorial's warp coin.
		MGLocalStorage.setInt("specialUnlock_city", 1);
		GE_GameEngine engine = Race("city");

		// The first gate of the session stays down (the server's boomGateChance is 1).
		Assert.True(Driver.Until(() => !engine.carAlive, 900));
		Assert.True(GE_GameSettings.hasHitBoomgate);
		Assert.True(GE_GameSettings.specialCarUnlocked("hasHitBoomgate"));
		Driver.RunUntil<UI_Screen_Notification>(600);
		Assert.Equal(string.Empty, GE_GameSettings.hiddenCarJustUnlocked);

		// A tap turns the notice into game over. Race again lays the track anew, and the car sets
		// off past where the old gate stood.
		Driver.Frames(60);
		Driver.TapAt(540, 960);
		Assert.True(Driver.Until(() => Driver.Find("gBtnplayBase") != null, 300));
		Driver.Tap("gBtnplayBase", 3);
		Driver.TapAt(540, 500, 120);
		engine = GE_GameEngine.instance;
		Assert.True(engine.carAlive);
		Assert.True(engine.getPlayerDist() > 0f);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void CrashingIntoEachLandmarkUnlocksItsHiddenCarShownAfterTheRun()
	{
		// Each themed track lines its start pieces' verges with its landmarks; steering left or
		// right (the finger moving the other way) runs into one.
		var landmarks = new[]
		{
			("forest", 700, "RollingStone"), ("forest", 380, "iScream"), ("ice", 700, "Santa"),
			("desert", 700, "TacoDrifter"), ("desert", 380, "OldMacDonald"), ("retro", 700, "Moonbuggy"),
		};
		foreach (var (track, fingerX, car) in landmarks)
		{
			Driver.StartToMainMenu();
			MGLocalStorage.setInt("specialUnlock_" + track, 1);
			GE_GameEngine engine = Race(track);
			Assert.True(Driver.Until(() => engine.engineMode == ENGINE_MODE.gameplay, 900));
			// The turn starts as the car enters a start piece.
			engine.activeCar.invincible = true;
			GE_BaseGameLevel level = engine.currentLevel;
			Assert.True(Driver.Until(() => level.closestTrackPiece.name.Contains("Start")
				&& Mathf.Abs(engine.activeCar.z - level.closestTrackPiece.rearExit.transform.position.z - 8f) < 8f, 1200));
			engine.activeCar.invincible = false;
			Crash(engine, fingerX);

			Assert.True(GE_GameSettings.specialCarUnlocked(Data.Cars.GetCar(car).specialUnlockID), car);
			Driver.RunUntil<UI_Screen_Notification>(600);
			Assert.True(Driver.Until(() => Driver.Find("^" + car + "$") != null, 120), car);
		}
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TutorialCountsTheSecondsOnTrackThenCompletesAndIsMarkedPlayed()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Tutorial();
		// A finger shows how to steer.
		Assert.True(Driver.Until(() => Driver.Find("^thumb$") != null && Driver.Find("^nib$") != null, 120));

		// The hint counts down the 12 seconds the car must stay on the road.
		Assert.True(Driver.Until(() => Driver.Find(GE_CopyDeck.TutorialHint.Replace("#", "1[01]")) != null, 180));
		Assert.True(Driver.Until(() => Driver.Find(GE_CopyDeck.TutorialHint.Replace("#", "[1-3]")) != null, 900));
		Assert.True(Driver.Until(() => Driver.Find(GE_CopyDeck.TrainingComplete) != null, 900));
		Assert.True(engine.activeCar.invincible);
		Assert.False(GE_GameSettings.hasPlayedTutorial);
		Driver.RunUntil<UI_Screen_MainMenu>(300);
		Assert.True(GE_GameSettings.hasPlayedTutorial);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void DrivingIntoTheTutorialsWarpCoinOpensTheTracksAndLevelSelect()
	{
		Driver.StartToMainMenu();
		Tutorial();

		// The finger moving left swings the car right, into the coin beside the road ahead.
		EngineHost.TouchDown(540, 500);
		Driver.Frames(2);
		EngineHost.TouchMove(480, 500);
		Driver.RunUntil<UI_Screen_LevelSelect>(120);
		EngineHost.TouchUp(480, 500);
		Driver.Frames(30);

		Assert.True(GE_GameSettings.hasPlayedTutorial);
		Assert.Equal(1, MGLocalStorage.getInt("specialUnlock_desert", 0));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void BackPausesThePauseGraphicResumesAndHomeLeavesForTheMenu()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();
		Assert.True(Driver.Until(() => engine.engineMode == ENGINE_MODE.gameplay, 900));

		Driver.Tap("gBtnBack");
		Assert.True(engine.isPaused);
		float z = engine.activeCar.z;
		Driver.Frames(30);
		Assert.Equal(z, engine.activeCar.z);
		Assert.Equal(0f, Time.timeScale);
		Driver.Tap("gPauseGraphic");
		Assert.False(engine.isPaused);
		Assert.True(engine.activeCar.z > z);

		// Half a second after a resume, the back key pauses as the button does; Home then sits
		// where the back button was.
		Driver.Frames(30);
		Vector2 back = Driver.Find("gBtnBack").Value;
		Driver.Back();
		Assert.True(engine.isPaused);
		Assert.Null(Driver.Find("gBtnBack"));
		Assert.InRange((Driver.Find("gIconGameOverHome").Value - back).magnitude, 0f, 50f);
		Driver.Tap("gIconGameOverHome");
		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);
		Assert.True(engine == null);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void AfterTheButtonPausesAndTheKeyResumesASteerDrivesOn()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();
		Assert.True(Driver.Until(() => engine.engineMode == ENGINE_MODE.gameplay, 900));
		Driver.Tap("gBtnBack");
		Assert.True(engine.isPaused);
		Driver.Back();
		Assert.False(engine.isPaused);

		float z = engine.activeCar.z;
		Assert.True(TurnAfterDrag(engine, 20) < -1f);
		Assert.False(engine.isPaused);
		Assert.True(engine.activeCar.z > z);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void BackInTheTutorialLeavesItForTheMenu()
	{
		Driver.StartToMainMenu();
		Tutorial();

		Driver.Back();

		Assert.IsType<UI_Screen_MainMenu>(Driver.Screen);
		Assert.False(GE_GameSettings.hasPlayedTutorial);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void MissionShownBeforeARaceIsPlayedOnARaceAgainAndPaysItsReward()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();
		// A track's first race shows no mission and counts no attempt at it.
		Assert.Null(Driver.Find("^MISSION 1$"));
		Assert.True(Driver.Until(() => engine.activeCar.z > 300f, 900));
		ToGameOver(engine);
		Assert.Equal(1, GE_GameSettings.getMissionNum());
		Assert.Equal(0, GE_GameSettings.currentMissionAttempts);
		Driver.Tap("gBtnplayBase", 3);
		Assert.True(Driver.Until(() => Driver.Find("^MISSION 1$") != null, 60));
		Assert.NotNull(Driver.Find("coin streak of \\+5"));
		Assert.Equal(1, GE_GameSettings.currentMissionAttempts);

		Driver.TapAt(540, 500, 3);
		engine = GE_GameEngine.instance;
		// Through the gates' blocks until five coins in a row are in.
		engine.activeCar.invincible = true;
		Assert.True(Driver.Until(() => Driver.Find("(?i)^complete!$") != null, 1800));
		Assert.Equal(20, engine.getNumCoinsFromMission());
		Assert.Equal(2, GE_GameSettings.getMissionNum());
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void AfterMoreThanFiveTriesAMissionCanBeSkippedForHalfItsReward()
	{
		Driver.StartToMainMenu();
		GE_GameSettings.currentMissionAttempts = 6;
		GE_GameSettings.addCoins(15);
		ToGameOver(Race());
		Driver.Tap("gBtnplayBase", 3);
		Assert.True(Driver.Until(() => Driver.Find("SKIP MISSION: 10") != null, 120));
		int coins = GE_GameSettings.numCoins;

		Driver.Tap("SKIP MISSION: 10");

		Assert.Equal(coins - 10, GE_GameSettings.numCoins);
		Assert.Equal(2, GE_GameSettings.getMissionNum());
		Assert.NotNull(Driver.Find("^MISSION 2$"));
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SkippingTheLastMissionTakesItsPreviewAwayAndChargesOnce()
	{
		Driver.StartToMainMenu();
		MGLocalStorage.setInt("missionNum", GE_GameSettings.maxMissions);
		GE_GameSettings.generateMission();
		GE_GameSettings.currentMissionAttempts = 6;
		GE_GameSettings.addCoins(500);
		ToGameOver(Race());
		Driver.Tap("gBtnplayBase", 3);
		int cost = GE_GameSettings.missionSkipCost;
		string skip = "SKIP MISSION: " + cost;
		Assert.True(Driver.Until(() => Driver.Find(skip) != null, 120));
		Vector2 skipAt = Driver.Find(skip).Value;
		int coins = GE_GameSettings.numCoins;

		Driver.Tap(skip);
		Assert.False(GE_GameSettings.missionAvailable);
		Assert.Null(Driver.Find("^MISSION " + GE_GameSettings.maxMissions + "$"));
		Assert.Null(Driver.Find(skip));
		Driver.TapAt(skipAt.x, skipAt.y);
		Assert.Equal(coins - cost, GE_GameSettings.numCoins);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void RenlatoLapLineLaysTheLapAnewWithItsCoins()
	{
		Driver.StartToMainMenu();
		// The coin frenzy opens for a few minutes from its unlock time.
		MGLocalStorage.setString("renlatoUnlockTime", DateTime.Now.AddMinutes(-1).ToString());
		GE_GameEngine engine = Race("renlato");
		Assert.False(engine.doMissions);
		GE_TrackPiece firstLap = engine.currentLevel.GetComponentInChildren<GE_TrackPiece>();

		// The coin before the line is taken, then the line lays the lap and that coin again.
		Assert.True(Driver.Until(() => engine.getNumCoinsCollected() == 1, 900));
		Assert.True(Driver.Until(() => firstLap == null, 120));
		Driver.Frames(2);
		Assert.Contains(engine.currentLevel.GetComponentsInChildren<GE_Coin>(), c => c.z < engine.activeCar.z);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TankFiresItsCannonEveryThousandUnits()
	{
		GE_GameEngine engine = RaceAs("Treaded");
		engine.activeCar.invincible = true;
		ParticleSystem cannon = engine.activeCar.GetComponentInChildren<ParticleSystem>();

		Assert.True(Driver.Until(() => engine.getPlayerDist() > 900f, 2000));
		Assert.False(cannon.isPlaying);
		Assert.True(Driver.Until(() => cannon.isPlaying, 3000));
		Assert.InRange(engine.getPlayerDist() % 1000f, 0f, 3f);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void TractorSlowsToACrawlPuffingSmokeFromItsPipe()
	{
		GE_GameEngine engine = RaceAs("OldMacDonald");
		engine.activeCar.invincible = true;
		Transform pipe = ((GE_PlayerCar_Tractor)engine.activeCar).pipeExit;

		Assert.True(Driver.Until(() => engine.activeCar.speedModifier < 0.5f, 1200));
		Assert.Contains(engine.GetComponentsInChildren<GE_TrackSmokeParticle>(), p => Vector3.Distance(p.transform.position, pipe.position) < 3f);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void PoliceCarFlashesItsSirenPast2000()
	{
		GE_GameEngine engine = RaceAs("TheFiveO");
		engine.activeCar.invincible = true;
		GE_PoliceCar police = (GE_PoliceCar)engine.activeCar;

		Assert.True(Driver.Until(() => engine.getPlayerDist() > 1900f, 3000));
		Assert.False(police.sirenFlareRed.activeSelf);
		Assert.True(Driver.Until(() => police.sirenFlareRed.activeSelf && police.sirenSound.isPlaying, 300));
		Assert.True(police.sirenFlareBlue.activeSelf);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void BeetleCrashingPast5000ScattersItsAlternateGibs()
	{
		GE_GameEngine engine = RaceAs("TurboBee");
		engine.activeCar.invincible = true;
		GE_PlayerCar beetle = engine.activeCar;

		Assert.True(Driver.Until(() => engine.getPlayerDist() > 5000f, 6000));
		beetle.invincible = false;
		Crash(engine);

		Assert.True(beetle.alternateGibs.activeSelf);
		Assert.False(beetle.hullGibs.activeSelf);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void SlowFramesDropTheQualityOnceUnlessTheQualityWasSetByHand()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();
		engine.activeCar.invincible = true;
		Assert.Equal(0, GE_GameSettings.performanceLevel);

		// Frame rate is measured over 6.5 s; at 30 frames a second the run steps quality down.
		Program.Command("frames 420 0.0333333");
		Assert.Equal(1, GE_GameSettings.performanceLevel);
		Assert.True(engine.qualitySwitched);

		// A level the player chose in Settings stays: three taps go round to High again.
		Driver.StartToMainMenu();
		Driver.Tap("gBtnCog", 60);
		for (int i = 0; i < 3; i++)
		{
			SettingsTests.tapToggle(GE_CopyDeck.GraphicsQuality);
		}
		Race().activeCar.invincible = true;
		Program.Command("frames 420 0.0333333");
		Assert.Equal(0, GE_GameSettings.performanceLevel);
		Driver.AssertNoExceptions();
	}

	[Fact]
	public void ComingBackToTheAppCountsDownBeforeTheRaceGoesOn()
	{
		Driver.StartToMainMenu();
		GE_GameEngine engine = Race();
		Assert.True(Driver.Until(() => engine.engineMode == ENGINE_MODE.gameplay, 900));

		// In the background the app gets no frames.
		Program.Command("pause");
		int frame = Time.frameCount;
		Program.Command("frames 60");
		Assert.Equal(frame, Time.frameCount);
		Program.Command("resume");
		float z = engine.activeCar.z;

		// The race all but stops while a large 3, 2, 1 counts two seconds down. (Its last step,
		// "DRIVE", shows only if the timer lands exactly on 2 s.)
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Matches(@"text ""3"" @ \d+,\d+ \d+x2\d\d", Driver.Look());
		Assert.True(Driver.Until(() => Regex.IsMatch(Driver.Look(), @"text ""1"" @ \d+,\d+ \d+x2\d\d"), 120));
		Assert.InRange(engine.activeCar.z - z, 0f, 1f);
		Assert.True(Driver.Until(() => Time.timeScale == 1f, 300));
		Assert.DoesNotMatch(@"text ""1"" @ \d+,\d+ \d+x2\d\d", Driver.Look());
		Driver.AssertNoExceptions();
	}

	/// <summary>
	/// Opens level select, taps the track's banner (the car the garage leaves selected is used when
	/// none is), and taps the road; returns the race's engine.
	/// </summary>
	internal static GE_GameEngine Race(string trackID = "gymkhana")
	{
		if (GE_GameSettings.selectedCar == string.Empty)
		{
			GE_GameSettings.selectedCar = Data.Cars[1].DataID;
		}
		MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
		string banner = @"uiCollider_gBanner_" + trackID + @"\d*";
		Driver.Frames(120);
		// A banner low on the list is dragged up into view, once the banners have slid in.
		if (!(Driver.Find(banner)?.y > 150))
		{
			Driver.Frames(600);
			Driver.Drag(540, 300, 540, 1500, 10, 60);
		}
		Driver.Tap(banner, 3);
		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameplay, 120));
		Driver.TapAt(540, 500, 3);
		return GE_GameEngine.instance;
	}

	/// <summary>
	/// Once the run-up is over, drags a finger dx pixels across and holds it for a second; returns
	/// the change of the car's heading in degrees (positive to the right).
	/// </summary>
	static float TurnAfterDrag(GE_GameEngine engine, float dx)
	{
		Assert.True(Driver.Until(() => engine.engineMode == ENGINE_MODE.gameplay, 900));
		float before = engine.activeCar.transform.eulerAngles.y;
		EngineHost.TouchDown(540, 500);
		Driver.Frames(2);
		EngineHost.TouchMove(540 + dx, 500);
		Driver.Frames(60);
		EngineHost.TouchUp(540 + dx, 500);
		Driver.Frames(2);
		return (engine.activeCar.transform.eulerAngles.y - before + 540f) % 360f - 180f;
	}

	/// <summary>
	/// Steers hard to the left (the finger moving right; fingerX below 540 steers right) into the
	/// barrier, or a landmark on the verge; returns once the car is wrecked, with the distance
	/// it had reached as it hit.
	/// </summary>
	internal static int Crash(GE_GameEngine engine, float fingerX = 700)
	{
		EngineHost.TouchDown(540, 500);
		Driver.Frames(2);
		EngineHost.TouchMove(fingerX, 500);
		Assert.True(Driver.Until(() => !engine.carAlive, 600));
		int distance = (int)engine.getPlayerDist();
		EngineHost.TouchUp(fingerX, 500);
		Driver.Frames(2);
		return distance;
	}

	/// <summary>
	/// Starts a fresh game and races on the gymkhana in the given car, which the player owns.
	/// </summary>
	static GE_GameEngine RaceAs(string car)
	{
		Driver.StartToMainMenu();
		GE_GameSettings.unlockCar(car);
		GE_GameSettings.selectedCar = car;
		return Race();
	}

	/// <summary>
	/// Plays as a player with a car who has not had the tutorial: Play starts it.
	/// </summary>
	static GE_GameEngine Tutorial()
	{
		MGLocalStorage.setInt("didUnlockFirstCar", 1);
		GE_GameSettings.selectedCar = Data.Cars[1].DataID;
		Driver.Tap("gBtnplayBase", 3);
		Assert.True(Driver.Until(() => Driver.Screen is UI_Screen_Gameplay, 120));
		Assert.True(GE_GameEngine.instance.isTutorial);
		return GE_GameEngine.instance;
	}

	/// <summary>
	/// Crashes the car and waits for the game-over screen's buttons.
	/// </summary>
	internal static void ToGameOver(GE_GameEngine engine)
	{
		Crash(engine);
		Driver.RunUntil<UI_Screen_Gameover>(900);
		Assert.True(Driver.Until(() => Driver.Find("gBtnplayBase") != null, 120));
	}
}
