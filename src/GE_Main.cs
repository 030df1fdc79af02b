using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's start class and root system. It sits on the scene's root object beside GE_Assets,
/// MGSoundManager, MGServerData and the other scene singletons. At start it chooses the save slot,
/// brings up the shared data, registers the menu system (from GE_Assets.menuTransform) as a
/// subsystem and opens the first screen. Levels are run by a GE_GameEngine subsystem made from
/// GE_Assets.engineTransform, which startGame adds and closeGame removes. Every frame it advances
/// the game clock (MGMain), feeds the player's input to the menu and the engine, and counts the
/// ad timers.
/// </summary>
public class GE_Main : MGMain
{
	private static GE_Main _instance;

	public static GE_Main instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// The installed version, compared with the server's "version" key by the launch screen.
	/// </summary>
	public string vnum = "1.0.0";

	/// <summary>
	/// The level being played, kept after closeGame so that callers can still read it.
	/// </summary>
	public DataTypes.Tracks currentLevel;
	/// <summary>
	/// The level chosen in level select, started by the level-load screen.
	/// </summary>
	public DataTypes.Tracks pendingLevel;

	// Filled by the launch screen from the server's update notes.
	public List<string> updateNotes = new List<string>();
	public string releaseNoteLarge = string.Empty;

	public bool hasVisitedMainMenu = false;
	public bool checkinUpdateSequenceEnabled = false;

	// Ad timers in seconds of real time; both count up and only the engine resets timeSinceLastAd.
	public float timeSinceLastAd = 0f;
	public float timeTilFirstAd = 0f;
	public float deadTimerAdjustPerSession = 0f;

	public bool useSmoke = true;
	public bool useEveryplayOverride = false;
	public bool easterEgg_tinyCars = false;
	public bool easterEgg_massiveCars = false;
	public string GETPOSTResults = string.Empty;

	/// <summary>
	/// Seconds between refreshes of the daily-rewards check-in once the rewards screen has set
	/// checkinUpdateSequenceEnabled.
	/// </summary>
	private const float _checkinInterval = 60f;

	private UI_MenuSystem _menu;
	private GE_GameEngine _engine;
	private bool _cloudSaveRequired = false;
	private float _checkinTimer = 0f;

	// Car usage statistics, sent on every _carDataInterval-th run; 0 keeps collection off.
	private int _carDataInterval = 0;
	private List<CarStat> _carStats = new List<CarStat>();
	private int _carStatRuns = 0;

	private float _startTime;

	void Awake()
	{
		_instance = this;
		_startTime = Time.realtimeSinceStartup;
		// Every MGLocalStorage read and write goes through the slot, so it is chosen before
		// anything else starts.
		MGLocalStorage.setSaveSlot(0);
	}

	public override void init()
	{
		base.init();

		if (GE_Assets.instance == null)
		{
			GetComponent<GE_Assets>().init();
		}
		if (MGSoundManager.instance == null)
		{
			GetComponent<MGSoundManager>().init();
		}
		// The settings screen keeps the sound-effects choice as sfxOn, which the sound manager's
		// own start does not read, so it is applied here as that screen applies it.
		MGSoundManager.instance.ChangeVolume(MGLocalStorage.getInt("sfxOn", 1) < 1 ? 0f : 1f);
		MGDeviceData.init();
		MGTime.Init();

		// The device language is taken on the first run only; after that the player's choice
		// stands.
		if (GE_GameSettings.timesOpenedGame == 0)
		{
			DTranslation.SetLanguage();
			GE_GameSettings.chosenLanguage = DTranslation.language;
		}
		GE_Assets.instance.RefreshFonts();
		MGTextField.defaultFont = GE_Assets.instance.currentFont;

		GE_GameSettings.init();
		GE_GameSettings.timesOpenedGame++;
		useEveryplayOverride = MGLocalStorage.getInt("useEveryplay", 1) == 1;

		// The store restores the player's purchases as it connects; each one is kept as bought.
		MGIAP.PurchasesRestored += (state, id) => GE_GameSettings.setItemPurchasedStatus(id, state == IAP_GENERIC_STATE.succeeded);
		MGIAP.BailInit();
		MGGameServices.Initialize(leaderboardIDs());
		MGSocial.Initialize();
		MGCloudSave.Initialize();
		MGReplaySystem.Initialize();

		_menu = addSubSystemFromPrefab<UI_MenuSystem>(GE_Assets.instance.menuTransform);
		_menu.openUIScreen<UI_Screen_CrossPromo>();
	}

	private static string[] leaderboardIDs()
	{
		List<string> ids = new List<string>();
		foreach (DataTypes.Leaderboard lb in Data.leaderboard)
		{
			if (lb != Data.leaderboard.none)
			{
				ids.Add(lb.androidID);
			}
		}
		return ids.ToArray();
	}

	public override void Update()
	{
		base.Update();
		handleUserInput();

		timeSinceLastAd += Time.unscaledDeltaTime;
		timeTilFirstAd += Time.unscaledDeltaTime;

		// The daily-rewards screen is the step before the session's first main menu: it checks
		// the player in, and its "onward" leads to the menu. The day's reward is given as it opens;
		// a missed day (no check-in for 24 hours) or a finished ladder (past day 6) starts a new
		// run from today.
		if (!hasVisitedMainMenu && UI_Screen_Loading.followUpScreen == typeof(UI_Screen_MainMenu))
		{
			UI_Screen_Loading.followUpScreen = typeof(UI_Screen_DailyRewards);
			if (GE_GameSettings.timeSinceDailyLastRewardsCheckin.TotalHours >= 24 || GE_GameSettings.GetDaysSinceLastPlayed() > 6)
			{
				GE_GameSettings.resetDailyRewardsAnchorPoint();
			}
			GE_GameSettings.giveDailyReward(GE_GameSettings.GetDaysSinceLastPlayed());
		}

		if (checkinUpdateSequenceEnabled)
		{
			_checkinTimer += Time.unscaledDeltaTime;
			if (_checkinTimer >= _checkinInterval)
			{
				_checkinTimer = 0f;
				GE_GameSettings.updateDailyRewardsCheckin();
			}
		}
	}

	// --------------------------------------------------------------------------------------------
	// Input goes to the menu, then to the engine. The two are read again for each call, because a
	// handler may close or start the game, which replaces the engine.
	// --------------------------------------------------------------------------------------------
	public override bool handleDown(int tID, Vector3 tPosition)
	{
		_dragAmount = 0;
		bool ret = _menu != null && _menu.handleDown(tID, tPosition);
		if (_engine != null)
		{
			ret = _engine.handleDown(tID, tPosition) || ret;
		}
		return ret;
	}

	public override bool handleMoved(Vector3 tVec, int tID, Vector3 tPosition)
	{
		_dragAmount += tVec.sqrMagnitude;
		if (_dragAmount < (_dragThreshhold * _dragThreshhold))
		{
			return false;
		}
		bool ret = _menu != null && _menu.handleMoved(tVec, tID, tPosition);
		if (_engine != null)
		{
			ret = _engine.handleMoved(tVec, tID, tPosition) || ret;
		}
		return ret;
	}

	public override bool handleUp(int tID, Vector3 tPosition)
	{
		bool ret = _menu != null && _menu.handleUp(tID, tPosition);
		if (_engine != null)
		{
			ret = _engine.handleUp(tID, tPosition) || ret;
		}
		return ret;
	}

	public override bool handlePinchOpen(float mag, float ratio, Vector3 centroid)
	{
		bool ret = _menu != null && _menu.getCurrentScreen() != null && _menu.getCurrentScreen().handlePinchOpen(mag, ratio, centroid);
		return (_engine != null && _engine.handlePinchOpen(mag, ratio, centroid)) || ret;
	}

	public override bool handlePinchClose(float mag, float ratio, Vector3 centroid)
	{
		bool ret = _menu != null && _menu.getCurrentScreen() != null && _menu.getCurrentScreen().handlePinchClose(mag, ratio, centroid);
		return (_engine != null && _engine.handlePinchClose(mag, ratio, centroid)) || ret;
	}

	public override bool handleMouseWheel(float wDelta, Vector3 mousePosition)
	{
		bool ret = _menu != null && _menu.handleMouseWheel(wDelta, mousePosition);
		return (_engine != null && _engine.handleMouseWheel(wDelta, mousePosition)) || ret;
	}

	// --------------------------------------------------------------------------------------------
	// Levels
	// --------------------------------------------------------------------------------------------

	/// <summary>
	/// Starts the given level from the menus (or restarts the tutorial), replacing any running
	/// engine.
	/// </summary>
	public void startLevel(DataTypes.Tracks level)
	{
		pendingLevel = level;
		if (_engine != null)
		{
			closeGame(false, false);
		}
		startGame(GE_Assets.instance.engineTransform, level, false);
	}

	/// <summary>
	/// Runs the intro run-up of the level that startLevel began from the level-load screen, then
	/// opens its gameplay screen, which builds the mission overlay for the mode the run is in.
	/// </summary>
	public void setIntro()
	{
		if (_engine != null)
		{
			_engine.setIntroMode();
			_menu.openUIScreen<UI_Screen_Gameplay>();
		}
	}

	/// <summary>
	/// Adds the engine subsystem for the level and opens the gameplay screen (setIntro opens it for
	/// the level-load screen). isRespawn is set for a restart on the same track.
	/// </summary>
	public void startGame(Transform enginePrefab, DataTypes.Tracks level, bool isRespawn)
	{
		currentLevel = level;
		Time.timeScale = 1f;

		_engine = addSubSystemFromPrefab<GE_GameEngine>(enginePrefab);

		_engine.setLevel(level);
		_engine.SetQualitySettings();
		if (isRespawn)
		{
			_engine.setAsRespawn();
		}
		_engine.playMusic();
		// The game-over screen counts the run's coins on from the balance the race started at.
		GE_GameSettings.coinsPreAddition = GE_GameSettings.numCoins;

		MGUIScreenBase current = _menu.getCurrentScreen();
		if (current is UI_Screen_Gameplay && current.isOpen)
		{
			// The tutorial restarts from its own gameplay screen, which must be built anew for
			// the new engine.
			current.reset();
			current.openScreen();
		}
		else if (!(current is UI_Screen_LevelLoad))
		{
			_menu.openUIScreen<UI_Screen_Gameplay>();
		}
	}

	/// <summary>
	/// Removes the running engine and its level. With openMenu set the main menu opens; with
	/// returnToMenu set the progress is saved, as the player leaves the race rather than
	/// restarting it.
	/// </summary>
	public void closeGame(bool openMenu, bool returnToMenu)
	{
		Time.timeScale = 1f;

		GE_GameEngine engine = _engine;
		_engine = null;
		if (engine != null)
		{
			engine._currentMode = ENGINE_MODE.toStartMenu;
			if (engine.currentLevel != null)
			{
				engine.currentLevel.destruct();
			}
			removeSubSystem(engine);
		}

		if (returnToMenu)
		{
			saveProgress();
		}

		if (openMenu)
		{
			_menu.openUIScreen<UI_Screen_MainMenu>();
		}
	}

	// --------------------------------------------------------------------------------------------
	// Saving and statistics
	// --------------------------------------------------------------------------------------------

	/// <summary>
	/// Marks that progress changed; it is sent to the cloud when the player next leaves a race.
	/// </summary>
	public void flagCloudSaveRequired()
	{
		_cloudSaveRequired = true;
	}

	private void saveProgress()
	{
		MGLocalStorage.saveAll();
		if (_cloudSaveRequired && MGCloudSave.IsAvailable)
		{
			MGCloudSave.SyncLocalDataToCloud();
			_cloudSaveRequired = false;
		}
	}

	public void setCarDataInterval(int interval)
	{
		_carDataInterval = interval;
	}

	/// <summary>
	/// Collects the distance driven in a car; every _carDataInterval runs the collection is sent
	/// to analytics and cleared.
	/// </summary>
	public void addCarStatsData(string carDataID, int meters)
	{
		if (_carDataInterval <= 0)
		{
			return;
		}
		CarStat stat = _carStats.Find(s => s.carID == carDataID);
		if (stat == null)
		{
			stat = new CarStat();
			stat.carID = carDataID;
			_carStats.Add(stat);
		}
		stat.distance += meters;
		_carStatRuns++;
		if (_carStatRuns >= _carDataInterval)
		{
			foreach (CarStat s in _carStats)
			{
				Debug.Log("car stats: " + s.carID + " " + s.distance);
			}
			_carStats.Clear();
			_carStatRuns = 0;
		}
	}

	/// <summary>
	/// Whole seconds since the game started.
	/// </summary>
	public int getLoadedSeconds()
	{
		return (int)(Time.realtimeSinceStartup - _startTime);
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			saveProgress();
		}
		else if (_engine != null)
		{
			_engine.setFocusLossRestore();
		}
	}
}
