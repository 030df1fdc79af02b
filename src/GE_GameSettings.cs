/*
 * Holds the game's global settings and player progress as static state, mostly read from and
 * written to MGLocalStorage on every property access, so most values survive restarts and nothing
 * is cached except the freebie and beta timestamps, the freebie count and the current mission.
 * Mission flow runs from init or generateMission, which build _currentMission from the stored
 * "missionNum"; gameplay then feeds values to the checkMissionParams_* methods, and missionPassed
 * advances the stored number and awards coins and achievements. Timers for freebies, share coins,
 * daily rewards, the renlato window and beta expiry store an anchor time as a string from
 * UnbiasedTime and compute TimeSpans against the current time. The coin balance is stored earnings
 * minus stored spending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GE_GameSettings
{
	/// <summary>
	/// Once _isBetaExpirationTimeCached is true, betaExpiration uses this value and never re-reads
	/// the stored string for the rest of the process.
	/// </summary>
	private static DateTime _cachedBetaExpirationTime;

	private static bool _isBetaExpirationTimeCached;

	/// <summary>
	/// Set by timeTilFreebie on its first read and updated directly by claimFreebie, so later timer
	/// reads see a new claim without parsing storage again.
	/// </summary>
	private static DateTime _cachedFreebieTime;

	private static bool _isFreebieTimeCached;

	public static float minimumDistanceToShowAd;

	public static float minimumMinutesToShowFirstAd;

	public static float minimumMinutesBetweenAds;

	public static float bonusAdFreeBuffer;

	public static int minimumRacesBetweenAds;

	public static int maxRacesBetweenAds;

	/// <summary>
	/// In-memory counter starting at 0 on each launch; this class does not persist it.
	/// </summary>
	public static int currentNumAdlessRaces;

	private static int _maxMissions;

	private static bool _useAds;

	/// <summary>
	/// A shared, mutable list: any caller that changes it changes the values for every later
	/// reader.
	/// </summary>
	public static List<int> freeCoinsPossibleValues;

	public static float freeCarChance;

	public static float timeTilMaxSpeed;

	public static int missionRewardBase;

	public static int missionRewardInc;

	/// <summary>
	/// -1 means "not loaded yet"; claimFreebie and GetFreebieWaitPeriod load it from "numFreebies"
	/// on first use and keep it in memory afterwards.
	/// </summary>
	private static int _numFreebies;

	/// <summary>
	/// Null once the stored mission number passes _maxMissions (see generateMission);
	/// missionSkipCost and currentMissionAttempts read it without a check, so they need init or
	/// generateMission to have run first.
	/// </summary>
	private static GE_MissionItem _currentMission;

	public static int coinsPreAddition;

	/// <summary>
	/// Stored by performanceLevel; of the three values, only PERFORMANCE_LOW turns
	/// lowPerformanceMode on.
	/// </summary>
	public const int PERFORMANCE_HIGH = 0;

	public const int PERFORMANCE_MED = 1;

	public const int PERFORMANCE_LOW = 2;

	/// <summary>
	/// lockCar and isCarOwned build the same key from the literal "carOwned_", so changing this
	/// field would leave them reading and writing different keys from unlockCar and GetRandomCarID.
	/// </summary>
	public static string carOwnedkey;

	/// <summary>
	/// Not persisted: the first track-unlock notification of a session sets this flag instead of
	/// setting UI_Screen_LevelSelect.lastLevelPlayed.
	/// </summary>
	private static bool hasLoadedLevelSelectBefore;

	static GE_GameSettings()
	{
		_isBetaExpirationTimeCached = false;
		_isFreebieTimeCached = false;
		minimumDistanceToShowAd = 30f;
		minimumMinutesToShowFirstAd = 1.75f;
		minimumMinutesBetweenAds = 1.5f;
		bonusAdFreeBuffer = 0f;
		minimumRacesBetweenAds = 4;
		maxRacesBetweenAds = 4;
		currentNumAdlessRaces = 0;
		_maxMissions = 75;
		_useAds = true;
		List<int> list = new List<int>();
		list.Add(25);
		list.Add(50);
		list.Add(75);
		list.Add(100);
		list.Add(200);
		freeCoinsPossibleValues = list;
		freeCarChance = 10f;
		timeTilMaxSpeed = 22f;
		missionRewardBase = 20;
		missionRewardInc = 5;
		_numFreebies = -1;
		coinsPreAddition = 0;
		carOwnedkey = "carOwned_";
		hasLoadedLevelSelectBefore = false;
	}

	/// <summary>
	/// Unlike generateMission, this always builds a mission object for the stored number, even past
	/// _maxMissions, so _currentMission is non-null after this call.
	/// </summary>
	public static void init()
	{
		_currentMission = new GE_MissionItem();
		int missionNum = getMissionNum();
		_currentMission.generate(missionNum);
	}

	public static bool isDebug
	{
		get
		{
			return Debug.isDebugBuild;
		}
	}

	/// <summary>
	/// Casts 0 through 38 to GameAchievementID and only logs each name; nothing is sent to a game
	/// service here.
	/// </summary>
	public static void registerAchievements()
	{
		for (int i = 0; i < 39; i++)
		{
			object[] logArgs = new object[1];
			int argIndex = 0;
			string str = "registering achievements: ";
			GameAchievementID gameAchievementID = (GameAchievementID)i;
			logArgs[argIndex] = str + gameAchievementID.ToString();
			Debug.Log(logArgs);
		}
	}

	/// <summary>
	/// Returns an index into carDataIDs, not the ID itself, or -1 when no car is owned. Ownership
	/// here means the stored flag is exactly 1. Example: if indices 0 and 3 are owned,
	/// Random.Range(0, 2) picks 0 or 1, which maps to index 0 or 3.
	/// </summary>
	public static int GetRandomCarID
	{
		get
		{
			List<int> list = new List<int>();
			for (int i = 0; i < GE_Assets.instance.carDataIDs.Length; i++)
			{
				if (MGLocalStorage.getInt(carOwnedkey + GE_Assets.instance.carDataIDs[i], 0) == 1)
				{
					list.Add(i);
				}
			}
			if (list.Count > 0)
			{
				return list[UnityEngine.Random.Range(0, list.Count)];
			}
			return -1;
		}
	}

	public static int updateRewardCoins
	{
		get
		{
			return 250;
		}
	}

	public static int maxMissions
	{
		get
		{
			return GE_GameSettings._maxMissions;
		}
		set
		{
			GE_GameSettings._maxMissions = value;
		}
	}

	/// <summary>
	/// There is no day-1 amount: giveDailyReward records day 1 but pays nothing for it.
	/// </summary>
	public static int dailyRewardDay2
	{
		get
		{
			return 100;
		}
	}

	public static int dailyRewardDay3
	{
		get
		{
			return 200;
		}
	}

	public static int dailyRewardDay4
	{
		get
		{
			return 400;
		}
	}

	public static int dailyRewardDay5
	{
		get
		{
			return 600;
		}
	}

	public static int dailyRewardDay6
	{
		get
		{
			return 1000;
		}
	}

	/// <summary>
	/// The getter parses the stored name ("en" by default) and also assigns DTranslation.language
	/// as a side effect; Enum.Parse throws if the stored text is not a member of eLanguage.
	/// </summary>
	public static DTranslation.eLanguage chosenLanguage
	{
		get
		{
			DTranslation.language = (DTranslation.eLanguage)Enum.Parse(typeof(DTranslation.eLanguage), MGLocalStorage.getString("chosenLanguage", DTranslation.eLanguage.en.ToString()));
			return DTranslation.language;
		}
		set
		{
			MGLocalStorage.setString("chosenLanguage", value.ToString());
			DTranslation.language = value;
		}
	}

	public static int baseCarCost
	{
		get
		{
			return MGLocalStorage.getInt("baseCarCost", 250);
		}
		set
		{
			MGLocalStorage.setInt("baseCarCost", value);
		}
	}

	public static int carCostIncrease
	{
		get
		{
			return MGLocalStorage.getInt("carCostIncrease", 10);
		}
		set
		{
			MGLocalStorage.setInt("carCostIncrease", value);
		}
	}

	/// <summary>
	/// The getter raises low stored values and writes them back: base to at least 150, increase to
	/// at least 20. Example: with the defaults 250 and 10, the increase is stored as 20, and owning
	/// 3 cars gives 250 + 3 * 20 = 310.
	/// </summary>
	public static int carCost
	{
		get
		{
			if (GE_GameSettings.baseCarCost < 150)
			{
				GE_GameSettings.baseCarCost = 150;
			}
			if (GE_GameSettings.carCostIncrease < 20)
			{
				GE_GameSettings.carCostIncrease = 20;
			}
			return GE_GameSettings.baseCarCost + GE_GameSettings.numCarsOwned * GE_GameSettings.carCostIncrease;
		}
	}

	public static bool useAds
	{
		get
		{
			return GE_GameSettings._useAds;
		}
		set
		{
			GE_GameSettings._useAds = value;
		}
	}

	/// <summary>
	/// Returns false outright when a GE_Timer exists and reports a bad status. With no stored
	/// anchor it writes a new one and keeps now as the current time, so the elapsed time is about
	/// zero; a failed parse leaves DateTime.MinValue, which makes the elapsed time huge. The player
	/// is eligible if at least 10 hours have passed since the anchor, or if they have never shared.
	/// </summary>
	public static bool eligibleForShareCoins
	{
		get
		{
			if (GE_Timer.instance != null && !GE_Timer.instance.statusOk())
			{
				return false;
			}
			DateTime now = UnbiasedTime.Instance.Now();
			string storedDate = MGLocalStorage.getString("shareCoinsAnchor", string.Empty);
			if (storedDate == string.Empty)
			{
				GE_GameSettings.resetShareCoinsAnchorPoint();
			}
			else
			{
				DateTime.TryParse(storedDate, out now);
			}
			return (UnbiasedTime.Instance.Now() - now).TotalHours >= 10.0 || MGLocalStorage.getInt("didShareForCoins", 0) == 0;
		}
	}

	public static void resetShareCoinsAnchorPoint()
	{
		MGLocalStorage.setString("shareCoinsAnchor", UnbiasedTime.Instance.Now().ToString());
	}

	public static void resetFreebieAnchorPoint()
	{
		MGLocalStorage.setString("lastFreebieDate", UnbiasedTime.Instance.Now().ToString());
	}

	/// <summary>
	/// "didShareForCoins" stays 1 from here on, so later eligibility depends only on 10 hours
	/// passing since the anchor reset here.
	/// </summary>
	public static void redeemCoinsForSharing()
	{
		MGLocalStorage.setInt("didShareForCoins", 1);
		GE_GameSettings.resetShareCoinsAnchorPoint();
		GE_GameSettings.addCoins(100);
	}

	/// <summary>
	/// Integer division: a reward of 45 gives a skip cost of 22.
	/// </summary>
	public static int missionSkipCost
	{
		get
		{
			return GE_GameSettings._currentMission.getReward() / 2;
		}
	}

	public static int runsBetweenDoubleCoinOffer
	{
		get
		{
			return MGLocalStorage.getInt("runsBetweenDoubleCoinOffer", 0);
		}
		set
		{
			MGLocalStorage.setInt("runsBetweenDoubleCoinOffer", value);
		}
	}

	/// <summary>
	/// Each mission number has its own attempts key, e.g. "mission_7_attempts", so the count starts
	/// at 0 for every new mission.
	/// </summary>
	public static int currentMissionAttempts
	{
		get
		{
			return MGLocalStorage.getInt("mission_" + GE_GameSettings._currentMission.missionNum + "_attempts", 0);
		}
		set
		{
			MGLocalStorage.setInt("mission_" + GE_GameSettings._currentMission.missionNum + "_attempts", value);
		}
	}

	public static bool missionAvailable
	{
		get
		{
			return GE_GameSettings.getMissionNum() <= GE_GameSettings._maxMissions;
		}
	}

	public static int distancePerCarColorUnlock
	{
		get
		{
			return 100000;
		}
	}

	/// <summary>
	/// Logs the skip against the old number, then stores the next number and builds a new mission;
	/// the skipped mission is not marked passed and pays no coins.
	/// </summary>
	public static void skipMission()
	{
		int missionNum = GE_GameSettings.getMissionNum();
		GE_GameSettings.missionsSkipped++;
		GE_Analytics.SkipMission(missionNum);
		missionNum++;
		MGLocalStorage.setInt("missionNum", missionNum);
		GE_GameSettings.generateMission();
	}

	/// <summary>
	/// Marks the mission passed first, so later check calls for the same mission object skip this
	/// method. It stores missionNum + 1 but does not build the next mission; _currentMission stays
	/// the passed one until generateMission runs.
	/// </summary>
	private static void missionPassed()
	{
		Debug.Log(new object[]
		{
			"mission passed"
		});
		GE_GameSettings._currentMission.passed = true;
		int missionNum = GE_GameSettings.getMissionNum();
		GE_Analytics.PassMission(missionNum);
		missionNum++;
		MGLocalStorage.setInt("missionNum", missionNum);
		// Compares the new number, so passing mission 4 stores 5 and sets missions_5. Both
		// thresholds are checked on every pass, so an achievement already earned is set again.
		if (missionNum >= 25)
		{
			MGGameServices.SetAchievement((string)Data.achievement.missions_25);
		}
		if (missionNum >= 5)
		{
			MGGameServices.SetAchievement((string)Data.achievement.missions_5);
		}
		if (UI_Screen_Gameplay.instance != null)
		{
			UI_Screen_Gameplay.instance.showMissionPassed(GE_GameSettings._currentMission);
		}
		// Coins reach the player only through GE_GameEngine; if no engine instance exists the
		// reward is not added here.
		if (GE_GameEngine.instance != null)
		{
			GE_GameEngine.instance.addMissionCoins(GE_GameSettings._currentMission.getReward());
		}
	}

	/// <summary>
	/// Example: with _maxMissions 75, a stored missionNum of 76 leaves _currentMission null, which
	/// stops the checkMissionParams_* methods and makes missionAvailable false.
	/// </summary>
	public static void generateMission()
	{
		GE_GameSettings._currentMission = new GE_MissionItem();
		int missionNum = GE_GameSettings.getMissionNum();
		Debug.Log(new object[]
		{
			"missionNum: " + missionNum + " _maxMissions: " + GE_GameSettings._maxMissions
		});
		if (missionNum <= GE_GameSettings._maxMissions)
		{
			GE_GameSettings._currentMission.generate(missionNum);
		}
		else
		{
			GE_GameSettings._currentMission = null;
		}
		Debug.Log(new object[]
		{
			"_currentMission: " + GE_GameSettings._currentMission
		});
	}

	/// <summary>
	/// Each checkMissionParams_* method follows this pattern: forward the value to the mission's
	/// matching check, and call missionPassed only on the first success for that mission object.
	/// </summary>
	public static void checkMissionParams_coinCombo(int inVal)
	{
		if (GE_GameSettings._currentMission == null)
		{
			return;
		}
		if (GE_GameSettings._currentMission.checkMissionParams_coinCombo(inVal) && !GE_GameSettings._currentMission.passed)
		{
			GE_GameSettings.missionPassed();
		}
	}

	public static void checkMissionParams_coinCollected(int inVal)
	{
		if (GE_GameSettings._currentMission == null)
		{
			return;
		}
		if (GE_GameSettings._currentMission.checkMissionParams_coinCollected(inVal) && !GE_GameSettings._currentMission.passed)
		{
			GE_GameSettings.missionPassed();
		}
	}

	public static void checkMissionParams_distance(float inVal)
	{
		if (GE_GameSettings._currentMission == null)
		{
			return;
		}
		if (GE_GameSettings._currentMission.checkMissionParams_distance(inVal) && !GE_GameSettings._currentMission.passed)
		{
			GE_GameSettings.missionPassed();
		}
	}

	public static void checkMissionParams_onTrackTime(float inVal)
	{
		if (GE_GameSettings._currentMission == null)
		{
			return;
		}
		if (GE_GameSettings._currentMission.checkMissionParams_onTrackTime(inVal) && !GE_GameSettings._currentMission.passed)
		{
			GE_GameSettings.missionPassed();
		}
	}

	public static void checkMissionParams_timeSpentDrifting(float inVal)
	{
		if (GE_GameSettings._currentMission == null)
		{
			return;
		}
		if (GE_GameSettings._currentMission.checkMissionParams_timeSpentDrifting(inVal) && !GE_GameSettings._currentMission.passed)
		{
			GE_GameSettings.missionPassed();
		}
	}

	/// <summary>
	/// The stored total is in raw units, but the achievement thresholds compare the adjusted value
	/// (raw / 10, rounded). Example: a raw total of 13370 gives 1337 and sets total_1337. Every
	/// threshold is rechecked on each call.
	/// </summary>
	public static void addToTotalDistance(int val)
	{
		int newTotal = MGLocalStorage.getInt("totalDistance", 0);
		newTotal += val;
		MGLocalStorage.setInt("totalDistance", newTotal);
		if (GE_GameSettings.totalDistanceAdjusted >= 1234567)
		{
			MGGameServices.SetAchievement((string)Data.achievement.total_1234567);
		}
		if (GE_GameSettings.totalDistanceAdjusted >= 250001)
		{
			MGGameServices.SetAchievement((string)Data.achievement.total_250001);
		}
		if (GE_GameSettings.totalDistanceAdjusted >= 100000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.total_100000);
		}
		if (GE_GameSettings.totalDistanceAdjusted >= 25000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.total_25000);
		}
		if (GE_GameSettings.totalDistanceAdjusted >= 9001)
		{
			MGGameServices.SetAchievement((string)Data.achievement.total_9001);
		}
		if (GE_GameSettings.totalDistanceAdjusted >= 5000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.total_5000);
		}
		if (GE_GameSettings.totalDistanceAdjusted >= 1337)
		{
			MGGameServices.SetAchievement((string)Data.achievement.total_1337);
		}
	}

	public static int totalDistance
	{
		get
		{
			return MGLocalStorage.getInt("totalDistance", 0);
		}
	}

	public static int totalDistanceAdjusted
	{
		get
		{
			return GE_GameSettings.divideDistanceValue(GE_GameSettings.totalDistance);
		}
	}

	/// <summary>
	/// Mathf.Round sends halves to the even integer: 25 becomes 2.5 and rounds to 2, while 35
	/// rounds to 4.
	/// </summary>
	public static int divideDistanceValue(int inVal)
	{
		return (int)Mathf.Round((float)inVal / 10f);
	}

	/// <summary>
	/// "n0" adds the current culture's group separators and drops decimals, e.g. 12345 becomes
	/// "12,345" under English cultures.
	/// </summary>
	public static string totalDistanceDisplay
	{
		get
		{
			return GE_GameSettings.totalDistanceAdjusted.ToString("n0");
		}
	}

	/// <summary>
	/// Writes the "totalDeaths" key that totalDeaths and canAskRating read.
	/// </summary>
	public static void addToTotalDeatths(int val)
	{
		int newTotal = MGLocalStorage.getInt("totalDeaths", 0);
		newTotal += val;
		MGLocalStorage.setInt("totalDeaths", newTotal);
	}

	public static void addToTotalDriftingTime(float val)
	{
		float newTotal = MGLocalStorage.getFloat("totalDriftingTime", 0f);
		newTotal += val;
		MGLocalStorage.setFloat("totalDriftingTime", newTotal);
	}

	public static float totalDriftingTime
	{
		get
		{
			return MGLocalStorage.getFloat("totalDriftingTime", 0f);
		}
	}

	/// <summary>
	/// The achievement fires only when the count lands exactly on 5; a step from 4 to 6 passes it
	/// by. clearDrySpell resets the count.
	/// </summary>
	public static void addToDrySpell(int val)
	{
		int newTotal = MGLocalStorage.getInt("runsSinceLastCoin", 0);
		newTotal += val;
		MGLocalStorage.setInt("runsSinceLastCoin", newTotal);
		if (newTotal == 5)
		{
			MGGameServices.SetAchievement((string)Data.achievement.no_coins);
		}
	}

	public static void clearDrySpell()
	{
		MGLocalStorage.setInt("runsSinceLastCoin", 0);
	}

	/// <summary>
	/// Same exact-5 rule as addToDrySpell, for the "runsLessThan30" count.
	/// </summary>
	public static void addToUnder30Runs(int val)
	{
		int newTotal = MGLocalStorage.getInt("runsLessThan30", 0);
		newTotal += val;
		MGLocalStorage.setInt("runsLessThan30", newTotal);
		if (newTotal == 5)
		{
			MGGameServices.SetAchievement((string)Data.achievement.under_30);
		}
	}

	public static void clearUnder30Runs()
	{
		MGLocalStorage.setInt("runsLessThan30", 0);
	}

	/// <summary>
	/// Adds the same amount to two counters per car name; only the "Alltime" counter is read here,
	/// by getDistanceAllTime and getMostUsedCar.
	/// </summary>
	public static void addCarDistance(string carName, int val)
	{
		int newTotal = MGLocalStorage.getInt("distanceInCar_" + carName, 0);
		newTotal += val;
		MGLocalStorage.setInt("distanceInCar_" + carName, newTotal);
		newTotal = MGLocalStorage.getInt("distanceInCarAlltime_" + carName, 0);
		newTotal += val;
		MGLocalStorage.setInt("distanceInCarAlltime_" + carName, newTotal);
	}

	public static int getDistanceAllTime(string carName)
	{
		return MGLocalStorage.getInt("distanceInCarAlltime_" + carName, 0);
	}

	/// <summary>
	/// Starts from the default car's index with a best distance of 0, so the default car wins when
	/// every total is 0, and the strict &gt; keeps the earliest index on ties. Also stores the
	/// winner's ID in mostUsedCarID. The dictionary lookup throws if the default car's ID is
	/// missing from carIDToIndDict.
	/// </summary>
	public static int getMostUsedCar()
	{
		int bestDistance = 0;
		int mostUsedIndex = GE_Assets.instance.carIDToIndDict[GE_Assets.instance.defaultCar.GetComponent<GE_PlayerCar>().carDataID];
		for (int i = 0; i < GE_Assets.instance.carDataIDs.Length; i++)
		{
			int distanceAllTime = GE_GameSettings.getDistanceAllTime(GE_Assets.instance.carDataIDs[i]);
			if (distanceAllTime > bestDistance)
			{
				mostUsedIndex = i;
				bestDistance = distanceAllTime;
			}
		}
		GE_GameSettings.mostUsedCarID = GE_Assets.instance.carDataIDs[mostUsedIndex];
		return mostUsedIndex;
	}

	public static string mostUsedCarID
	{
		get
		{
			return MGLocalStorage.getString("mostUsedCarID", "TsubomashiEMO");
		}
		set
		{
			MGLocalStorage.setString("mostUsedCarID", value);
		}
	}

	public static int totalDeaths
	{
		get
		{
			return MGLocalStorage.getInt("totalDeaths", 0);
		}
	}

	/// <summary>
	/// The setter clamps to 0..10 (12 stores 10, -1 stores 0); the getter returns 10 when nothing
	/// is stored and does not clamp.
	/// </summary>
	public static int badRunCounter
	{
		get
		{
			return MGLocalStorage.getInt("badRunCounter", 10);
		}
		set
		{
			MGLocalStorage.setInt("badRunCounter", Mathf.Clamp(value, 0, 10));
		}
	}

	public static float badRunDistance
	{
		get
		{
			return MGLocalStorage.getFloat("badRunDistance", 1000f);
		}
		set
		{
			MGLocalStorage.setFloat("badRunDistance", value);
		}
	}

	public static float badRunSpeedStep
	{
		get
		{
			return MGLocalStorage.getFloat("badRunSpeedStep", 0.05f);
		}
		set
		{
			MGLocalStorage.setFloat("badRunSpeedStep", value);
		}
	}

	public static float badRunMinSpeedPercent
	{
		get
		{
			return MGLocalStorage.getFloat("badRunMinSpeedPercent", 0.6f);
		}
		set
		{
			MGLocalStorage.setFloat("badRunMinSpeedPercent", value);
		}
	}

	/// <summary>
	/// Only a strictly higher record is stored and counted; matching the record does not raise
	/// timesBeatRecord, which canAskRating uses.
	/// </summary>
	public static void setDistanceRecord(int record, DataTypes.Tracks track)
	{
		int storedRecord = MGLocalStorage.getInt("distanceRecord_" + track.id, 0);
		if (record > storedRecord)
		{
			MGLocalStorage.setInt("distanceRecord_" + track.id, record);
			GE_GameSettings.timesBeatRecord++;
		}
	}

	public static int getDistanceRecord(DataTypes.Tracks track)
	{
		return MGLocalStorage.getInt("distanceRecord_" + track.id, 0);
	}

	public static int getDistanceRecordAdjusted(DataTypes.Tracks track)
	{
		return GE_GameSettings.divideDistanceValue(MGLocalStorage.getInt("distanceRecord_" + track.id, 0));
	}

	/// <summary>
	/// Mission numbers start at 1 when nothing is stored.
	/// </summary>
	public static int getMissionNum()
	{
		return MGLocalStorage.getInt("missionNum", 1);
	}

	public static GE_MissionItem getCurrentMission()
	{
		return GE_GameSettings._currentMission;
	}

	public static bool hasPlayedTutorial
	{
		get
		{
			return MGLocalStorage.getInt("hasPlayedTutorial", 0) > 0;
		}
		set
		{
			MGLocalStorage.setInt("hasPlayedTutorial", (!value) ? 0 : 1);
		}
	}

	/// <summary>
	/// The "hasPurchasedIAP_" prefix is shared with setItemPurchaseded and setItemPurchasedStatus;
	/// any value above 0 counts as purchased.
	/// </summary>
	public static bool hasPurchasediAP(string iAPID)
	{
		return MGLocalStorage.getInt("hasPurchasedIAP_" + iAPID, 0) > 0;
	}

	public static void setItemPurchaseded(string iAPID)
	{
		MGLocalStorage.setInt("hasPurchasedIAP_" + iAPID, 1);
	}

	public static void setItemPurchasedStatus(string iAPID, bool value)
	{
		Debug.Log(new object[]
		{
			"Set Item status for " + iAPID + ": " + ((!value) ? "NOT PURCHASED" : "PURCHASED")
		});
		MGLocalStorage.setInt("hasPurchasedIAP_" + iAPID, (!value) ? 0 : 1);
	}

	/// <summary>
	/// Updates the cached time so timeTilFreebie restarts from this claim without re-reading
	/// storage. Raising the count lengthens the next wait per GetFreebieWaitPeriod, e.g. from 5
	/// minutes after the first claim to 30 minutes after the second.
	/// </summary>
	public static void claimFreebie()
	{
		DateTime dateTime = UnbiasedTime.Instance.Now();
		GE_GameSettings._cachedFreebieTime = dateTime;
		if (GE_GameSettings._numFreebies == -1)
		{
			GE_GameSettings._numFreebies = MGLocalStorage.getInt("numFreebies", 0);
		}
		GE_GameSettings._numFreebies++;
		MGLocalStorage.setInt("numFreebies", GE_GameSettings._numFreebies);
		MGLocalStorage.setString("lastFreebieDate", dateTime.ToString());
		Debug.Log(new object[]
		{
			dateTime.ToString()
		});
	}

	/// <summary>
	/// A one-tick negative span is returned when MGServerData.IsVersionNewerOrEqual is false for
	/// the current and prerelease versions. Otherwise the first read stores now as the start under
	/// a key prefixed with the version, and the result is the smaller of the hours left in
	/// betaExpiryHours and the time until betaExpiryDeadlineDate. Example: 72 hours with 10 elapsed
	/// leaves 62 hours, but if the deadline is 5 hours away the result is 5 hours.
	/// </summary>
	public static TimeSpan betaExpiration
	{
		get
		{
			if (!MGServerData.IsVersionNewerOrEqual(GE_Main.instance.vnum, GE_GameSettings.prereleaseVersion, true))
			{
				return new TimeSpan(-1L);
			}
			DateTime now = UnbiasedTime.Instance.Now();
			string text = (!(GE_Main.instance != null)) ? "0" : GE_Main.instance.vnum.ToString();
			string @string = MGLocalStorage.getString(text + "_betaExpiration", string.Empty);
			if (!GE_GameSettings._isBetaExpirationTimeCached)
			{
				DateTime.TryParse(@string, out GE_GameSettings._cachedBetaExpirationTime);
				if (@string == string.Empty || GE_GameSettings._cachedBetaExpirationTime == DateTime.MinValue)
				{
					MGLocalStorage.setString(text + "_betaExpiration", now.ToString());
					GE_GameSettings._cachedBetaExpirationTime = now;
				}
				GE_GameSettings._isBetaExpirationTimeCached = true;
			}
			TimeSpan timeSpan = now - GE_GameSettings._cachedBetaExpirationTime;
			TimeSpan t = new TimeSpan(GE_GameSettings.betaExpiryHours, 0, 0) - timeSpan;
			TimeSpan t2 = GE_GameSettings.betaExpiryDeadlineDate - UnbiasedTime.Instance.Now();
			if (t > t2)
			{
				return t2;
			}
			return t;
		}
	}

	/// <summary>
	/// Also resets "dailyRewardSequence" to 0, so giveDailyReward will pay again from day 2.
	/// </summary>
	public static void resetDailyRewardsAnchorPoint()
	{
		MGLocalStorage.setString("dailyRewardsAnchor", UnbiasedTime.Instance.Now().ToString());
		MGLocalStorage.setInt("dailyRewardSequence", 0);
	}

	public static void addTimeSpentPlaying(float seconds)
	{
		float previousTotal = MGLocalStorage.getFloat("timeSpentPlaying", 0f);
		MGLocalStorage.setFloat("timeSpentPlaying", previousTotal + seconds);
	}

	public static TimeSpan timeSpentPlaying
	{
		get
		{
			return TimeSpan.FromSeconds((double)MGLocalStorage.getFloat("timeSpentPlaying", 0f));
		}
	}

	/// <summary>
	/// With no stored anchor, it resets the anchor and sequence and reports about zero; a failed
	/// parse leaves DateTime.MinValue and a very large span.
	/// </summary>
	public static TimeSpan timeSinceDailyRewardsAnchorPoint
	{
		get
		{
			DateTime now = UnbiasedTime.Instance.Now();
			string storedDate = MGLocalStorage.getString("dailyRewardsAnchor", string.Empty);
			if (storedDate == string.Empty)
			{
				GE_GameSettings.resetDailyRewardsAnchorPoint();
			}
			else
			{
				DateTime.TryParse(storedDate, out now);
			}
			return UnbiasedTime.Instance.Now() - now;
		}
	}

	public static void updateDailyRewardsCheckin()
	{
		MGLocalStorage.setString("dailyRewardsCheckin", UnbiasedTime.Instance.Now().ToString());
	}

	/// <summary>
	/// With no stored check-in, it resets the daily rewards anchor and sequence, not the check-in
	/// key, and reports about zero.
	/// </summary>
	public static TimeSpan timeSinceDailyLastRewardsCheckin
	{
		get
		{
			DateTime now = UnbiasedTime.Instance.Now();
			string storedDate = MGLocalStorage.getString("dailyRewardsCheckin", string.Empty);
			if (storedDate == string.Empty)
			{
				GE_GameSettings.resetDailyRewardsAnchorPoint();
			}
			else
			{
				DateTime.TryParse(storedDate, out now);
			}
			return UnbiasedTime.Instance.Now() - now;
		}
	}

	/// <summary>
	/// The sequence is written before paying, and only a day above the stored one pays. Example:
	/// with a stored sequence of 3, day 3 pays nothing, while day 5 stores 5 and pays 600, and day
	/// 4 is never paid afterwards. Days 1 and above 6 are recorded but pay nothing.
	/// </summary>
	public static void giveDailyReward(int dayNum)
	{
		int lastRewardDay = MGLocalStorage.getInt("dailyRewardSequence", 0);
		if (dayNum > lastRewardDay)
		{
			MGLocalStorage.setInt("dailyRewardSequence", dayNum);
			switch (dayNum)
			{
			case 2:
				GE_GameSettings.addCoins(GE_GameSettings.dailyRewardDay2);
				break;
			case 3:
				GE_GameSettings.addCoins(GE_GameSettings.dailyRewardDay3);
				break;
			case 4:
				GE_GameSettings.addCoins(GE_GameSettings.dailyRewardDay4);
				break;
			case 5:
				GE_GameSettings.addCoins(GE_GameSettings.dailyRewardDay5);
				break;
			case 6:
				// The car flag is stored as 1 when set true: the car is given once, then coins.
				if (MGLocalStorage.getInt("DailyRewardCarUnlocked", 0) < 1)
				{
					GE_GameSettings.isDailyRewardCarUnlocked = true;
				}
				else
				{
					GE_GameSettings.addCoins(GE_GameSettings.dailyRewardDay6);
				}
				break;
			}
		}
	}

	public static bool isDailyRewardCarUnlocked
	{
		get
		{
			return MGLocalStorage.getInt("DailyRewardCarUnlocked", 0) > 0;
		}
		set
		{
			MGLocalStorage.setInt("DailyRewardCarUnlocked", (!value) ? 0 : 1);
		}
	}

	/// <summary>
	/// With nothing stored, it schedules a first unlock for today. A stored time that fails to
	/// parse becomes DateTime.MinValue, which is far in the past, so a new time is scheduled. Both
	/// paths write to storage.
	/// </summary>
	public static DateTime GetRenlatoUnlockTime()
	{
		DateTime dateTime = UnbiasedTime.Instance.Now();
		DateTime now = UnbiasedTime.Instance.Now();
		string storedDate = MGLocalStorage.getString("renlatoUnlockTime", string.Empty);
		if (storedDate == string.Empty)
		{
			dateTime = GE_GameSettings.UpdateRenlatoUnlockTime(true);
		}
		else
		{
			DateTime.TryParse(storedDate, out dateTime);
			// The window is renlatoUnlockHoursDuration hours long (0.08 h, about 4.8 minutes).
			// Once the stored unlock time is more than that far in the past, a new unlock time is
			// chosen.
			if ((dateTime - now).TotalSeconds < (double)(-60f * GE_GameSettings.renlatoUnlockHoursDuration) * 60.0)
			{
				Debug.Log(new object[]
				{
					"Track isn't available anymore"
				});
				dateTime = GE_GameSettings.UpdateRenlatoUnlockTime(false);
			}
		}
		return dateTime;
	}

	/// <summary>
	/// For a first schedule, the unlock is a random whole hour today, from the later of the next
	/// hour and 8 up to 21, because Random.Range with ints excludes the upper bound. Example: at
	/// 14:30 it picks 15..21 o'clock. From 21:00 on, hour + 1 is 22, which fails the test, so it
	/// falls through to now + 2 minutes, as every later reschedule does.
	/// </summary>
	public static DateTime UpdateRenlatoUnlockTime(bool isFirst)
	{
		DateTime now = UnbiasedTime.Instance.Now();
		DateTime unlockTime = now;
		int earliestHour = 8;
		int endHourExclusive = 22;
		bool tooLateToday = false;
		if (isFirst)
		{
			int hour = now.Hour;
			if (hour + 1 < endHourExclusive)
			{
				int minValue = Mathf.Max(hour + 1, earliestHour);
				unlockTime = new DateTime(now.Year, now.Month, now.Day, UnityEngine.Random.Range(minValue, endHourExclusive), 0, 0);
				MGLocalStorage.setString("renlatoUnlockTime", unlockTime.ToString());
			}
			else
			{
				tooLateToday = true;
			}
		}
		if (!isFirst || tooLateToday)
		{
			unlockTime = now.AddMinutes(2.0);
			MGLocalStorage.setString("renlatoUnlockTime", unlockTime.ToString());
		}
		return unlockTime;
	}

	public static float renlatoUnlockHoursDuration
	{
		get
		{
			return 0.08f;
		}
	}

	/// <summary>
	/// True only when the unlock time is between 0 and 288 seconds (0.08 h) in the past, with both
	/// ends excluded.
	/// </summary>
	public static bool isRenlatoAvailable
	{
		get
		{
			bool result = false;
			TimeSpan renlatoTimeToUnlock = GE_GameSettings.renlatoTimeToUnlock;
			if (renlatoTimeToUnlock.TotalSeconds < 0.0 && renlatoTimeToUnlock.TotalSeconds > (double)(-60f * GE_GameSettings.renlatoUnlockHoursDuration) * 60.0)
			{
				result = true;
			}
			return result;
		}
	}

	/// <summary>
	/// Each read goes through GetRenlatoUnlockTime, so merely reading it can reschedule and write
	/// the stored unlock time.
	/// </summary>
	public static TimeSpan renlatoTimeToUnlock
	{
		get
		{
			return GE_GameSettings.GetRenlatoUnlockTime() - UnbiasedTime.Instance.Now();
		}
	}

	/// <summary>
	/// Empty once the unlock time is reached. Hours come from TotalHours, so they can exceed 23.
	/// Example: 1 h 5 min 9 s gives "01:05:09".
	/// </summary>
	public static string renlatoTimeToUnlockFormatted
	{
		get
		{
			string text = string.Empty;
			TimeSpan renlatoTimeToUnlock = GE_GameSettings.renlatoTimeToUnlock;
			if (renlatoTimeToUnlock.Ticks > 0L)
			{
				int hours = Mathf.FloorToInt((float)renlatoTimeToUnlock.TotalHours);
				string arg = (hours < 10) ? ("0" + hours) : hours.ToString();
				string arg2 = (renlatoTimeToUnlock.Minutes < 10) ? ("0" + renlatoTimeToUnlock.Minutes) : renlatoTimeToUnlock.Minutes.ToString();
				string arg3 = (renlatoTimeToUnlock.Seconds < 10) ? ("0" + renlatoTimeToUnlock.Seconds) : renlatoTimeToUnlock.Seconds.ToString();
				text = string.Format("{0}:{1}:{2}", new object[]
				{
					arg,
					arg2,
					arg3
				});
			}
			return text;
		}
	}

	/// <summary>
	/// Measures to the end of the window (unlock time + 0.08 h); the value is negative once the
	/// window has closed.
	/// </summary>
	public static TimeSpan renlatoTimeRemaining
	{
		get
		{
			return GE_GameSettings.GetRenlatoUnlockTime().AddHours((double)GE_GameSettings.renlatoUnlockHoursDuration) - UnbiasedTime.Instance.Now();
		}
	}

	/// <summary>
	/// Empty outside the window; inside it, e.g. 3 min 20 s left gives "00:03:20".
	/// </summary>
	public static string renlatoTimeRemainingFormatted
	{
		get
		{
			string text = string.Empty;
			if (GE_GameSettings.isRenlatoAvailable)
			{
				TimeSpan remaining = GE_GameSettings.GetRenlatoUnlockTime().AddHours((double)GE_GameSettings.renlatoUnlockHoursDuration) - UnbiasedTime.Instance.Now();
				int hours = Mathf.FloorToInt((float)remaining.TotalHours);
				string arg = (hours < 10) ? ("0" + hours) : hours.ToString();
				string arg2 = (remaining.Minutes < 10) ? ("0" + remaining.Minutes) : remaining.Minutes.ToString();
				string arg3 = (remaining.Seconds < 10) ? ("0" + remaining.Seconds) : remaining.Seconds.ToString();
				text = string.Format("{0}:{1}:{2}", new object[]
				{
					arg,
					arg2,
					arg3
				});
			}
			return text;
		}
	}

	public static bool freebieAvailable
	{
		get
		{
			return GE_GameSettings.timeTilFreebie.TotalSeconds <= 0.0;
		}
	}

	/// <summary>
	/// After the anchor is cached, remaining = wait period - elapsed. Duration() is absolute, so
	/// the clamp fires for a wait more than 22 hours in the future or a freebie overdue by more
	/// than 22 hours. Example: with a 5-minute wait and a last claim 30 hours ago, remaining is
	/// about -29 h 55 min, so the anchor resets to now and 22 hours is returned, making the freebie
	/// unavailable.
	/// </summary>
	public static TimeSpan timeTilFreebie
	{
		get
		{
			DateTime now = UnbiasedTime.Instance.Now();
			string storedDate = MGLocalStorage.getString("lastFreebieDate", string.Empty);
			if (!GE_GameSettings._isFreebieTimeCached)
			{
				DateTime.TryParse(storedDate, out GE_GameSettings._cachedFreebieTime);
				if (storedDate == string.Empty || GE_GameSettings._cachedFreebieTime == DateTime.MinValue)
				{
					MGLocalStorage.setString("lastFreebieDate", now.ToString());
					GE_GameSettings._cachedFreebieTime = now;
				}
				GE_GameSettings._isFreebieTimeCached = true;
			}
			TimeSpan elapsed = now - GE_GameSettings._cachedFreebieTime;
			TimeSpan remaining = GE_GameSettings.GetFreebieWaitPeriod() - elapsed;
			if (remaining.Duration() > new TimeSpan(22, 0, 0))
			{
				Debug.LogWarning("CLAMP TIMER, time duration was " + remaining.Duration().ToString());
				MGLocalStorage.setString("lastFreebieDate", now.ToString());
				GE_GameSettings._cachedFreebieTime = now;
				GE_GameSettings._isFreebieTimeCached = true;
				remaining = new TimeSpan(22, 0, 0);
			}
			return remaining;
		}
	}

	/// <summary>
	/// Wait by claims so far: 0 gives 5 min, 1 gives 30 min, 2 gives 1 h, 3 gives 4 h, 4 gives 8 h,
	/// and 5 or more give 22 h.
	/// </summary>
	private static TimeSpan GetFreebieWaitPeriod()
	{
		int hours = 0;
		int minutes = 0;
		if (GE_GameSettings._numFreebies == -1)
		{
			GE_GameSettings._numFreebies = MGLocalStorage.getInt("numFreebies", 0);
		}
		switch (GE_GameSettings._numFreebies)
		{
		case 0:
			minutes = 5;
			break;
		case 1:
			minutes = 30;
			break;
		case 2:
			hours = 1;
			break;
		case 3:
			hours = 4;
			break;
		case 4:
			hours = 8;
			break;
		default:
			hours = 22;
			break;
		}
		return new TimeSpan(hours, minutes, 0);
	}

	public static int betaExpiryHours
	{
		get
		{
			return MGLocalStorage.getInt("betaExpiryHours", 72);
		}
		set
		{
			MGLocalStorage.setInt("betaExpiryHours", value);
		}
	}

	/// <summary>
	/// Stored as a short date string and read back with DateTime.Parse, so the round trip depends
	/// on the current culture, and unparseable text throws.
	/// </summary>
	public static DateTime betaExpiryDeadlineDate
	{
		get
		{
			string name = "betaExpiryDeadlineDate";
			DateTime d = new DateTime(2016, 2, 12);
			return DateTime.Parse(MGLocalStorage.getString(name, d.ToShortDateString()));
		}
		set
		{
			MGLocalStorage.setString("betaExpiryDeadlineDate", value.ToShortDateString());
		}
	}

	/// <summary>
	/// Defaults to the running version, which makes betaExpiration's version check compare the
	/// version with itself.
	/// </summary>
	public static string prereleaseVersion
	{
		get
		{
			return MGLocalStorage.getString("prereleaseVersion", GE_Main.instance.vnum);
		}
		set
		{
			MGLocalStorage.setString("prereleaseVersion", value);
		}
	}

	public static string tutorialVideoURL
	{
		get
		{
			return MGLocalStorage.getString("tutorialVideoURL", "http://www.youtube.com/");
		}
		set
		{
			MGLocalStorage.setString("tutorialVideoURL", value);
		}
	}

	/// <summary>
	/// bool.Parse accepts only "True" or "False" (in any case) and throws on other stored text.
	/// </summary>
	public static bool doesBetaExpire
	{
		get
		{
			return bool.Parse(MGLocalStorage.getString("doesBetaExpire", true.ToString()));
		}
		set
		{
			MGLocalStorage.setString("doesBetaExpire", value.ToString());
		}
	}

	public static int showCrossPromoEvery
	{
		get
		{
			int num = 3;
			return MGLocalStorage.getInt("showCrossPromoEvery", num);
		}
		set
		{
			MGLocalStorage.setInt("showCrossPromoEvery", value);
		}
	}

	public static int timesOpenedGame
	{
		get
		{
			return MGLocalStorage.getInt("timesOpenedGame", 0);
		}
		set
		{
			MGLocalStorage.setInt("timesOpenedGame", value);
		}
	}

	public static bool allowedToAskRating
	{
		get
		{
			return MGLocalStorage.getInt("allowedToAskRating", 1) > 0;
		}
		set
		{
			MGLocalStorage.setInt("allowedToAskRating", (!value) ? 0 : 1);
		}
	}

	/// <summary>
	/// The first ask needs timesAskedRating 0 and at least howManyTimesBeatRecordBeforeRate records
	/// beaten (default 5). The second needs exactly one earlier ask and at least
	/// howManyDeathsBeforeSecondRate deaths (default 50). From two asks on it is always false.
	/// howManyHoursBeforeSecondRate plays no part here.
	/// </summary>
	public static bool canAskRating
	{
		get
		{
			Debug.Log(new object[]
			{
				"[DEBUG] canAskRating: " + GE_GameSettings.allowedToAskRating + " & " + GE_GameSettings.timesAskedRating + " & " + GE_GameSettings.timesBeatRecord + " / " + GE_GameSettings.howManyTimesBeatRecordBeforeRate + " & " + GE_GameSettings.totalDeaths + " / " + GE_GameSettings.howManyDeathsBeforeSecondRate
			});
			return GE_GameSettings.allowedToAskRating && ((GE_GameSettings.timesAskedRating == 0 && GE_GameSettings.timesBeatRecord >= GE_GameSettings.howManyTimesBeatRecordBeforeRate) || (GE_GameSettings.timesAskedRating == 1 && GE_GameSettings.totalDeaths >= GE_GameSettings.howManyDeathsBeforeSecondRate));
		}
	}

	public static int timesAskedRating
	{
		get
		{
			return MGLocalStorage.getInt("timesAskedRating", 0);
		}
		set
		{
			MGLocalStorage.setInt("timesAskedRating", value);
		}
	}

	public static bool autoLoginGooglePlay
	{
		get
		{
			return MGLocalStorage.getInt("autoLoginGooglePlay", 1) > 0;
		}
		set
		{
			MGLocalStorage.setInt("autoLoginGooglePlay", (!value) ? 0 : 1);
		}
	}

	public static float boomGateChance
	{
		get
		{
			return MGLocalStorage.getFloat("boomGateChance", 1f);
		}
		set
		{
			MGLocalStorage.setFloat("boomGateChance", value);
		}
	}

	public static string shareTextString
	{
		get
		{
			return MGLocalStorage.getString("shareTextString", string.Empty);
		}
		set
		{
			MGLocalStorage.setString("shareTextString", value);
		}
	}

	public static bool offlineCoinsAllowed
	{
		get
		{
			return MGLocalStorage.getInt("offlineCoinsAllowed", 0) > 0;
		}
		set
		{
			MGLocalStorage.setInt("offlineCoinsAllowed", (!value) ? 0 : 1);
		}
	}

	public static string overrideIntroCarUnlock
	{
		get
		{
			return MGLocalStorage.getString("overrideIntroCarUnlock", string.Empty);
		}
		set
		{
			MGLocalStorage.setString("overrideIntroCarUnlock", value);
		}
	}

	public static bool showFailyBrakesButton
	{
		get
		{
			return MGLocalStorage.getInt("showFailyBrakesButton", 0) > 0;
		}
		set
		{
			MGLocalStorage.setInt("showFailyBrakesButton", (!value) ? 0 : 1);
		}
	}

	public static string failyBrakesURLiOS
	{
		get
		{
			return MGLocalStorage.getString("failyBrakesURLiOS", "geo.itunes.apple.com/us/app/faily-brakes/id1063191689?mt=8");
		}
		set
		{
			MGLocalStorage.setString("failyBrakesURLiOS", value);
		}
	}

	public static string failyBrakesURLAndroid
	{
		get
		{
			return MGLocalStorage.getString("failyBrakesURLAndroid", "play.google.com/store/apps/details?id=com.melrerix.failybrakes");
		}
		set
		{
			MGLocalStorage.setString("failyBrakesURLAndroid", value);
		}
	}

	/// <summary>
	/// When nothing is stored, the default comes from lowPerformanceMode, giving only HIGH or LOW.
	/// The setter keeps that flag in step: LOW sets it, while MED or HIGH clear it.
	/// </summary>
	public static int performanceLevel
	{
		get
		{
			return MGLocalStorage.getInt("performanceLevel", (!GE_GameSettings.lowPerformanceMode) ? GE_GameSettings.PERFORMANCE_HIGH : GE_GameSettings.PERFORMANCE_LOW);
		}
		set
		{
			MGLocalStorage.setInt("performanceLevel", value);
			GE_GameSettings.lowPerformanceMode = (value == GE_GameSettings.PERFORMANCE_LOW);
		}
	}

	/// <summary>
	/// Marks the level as chosen by the player, after which AutoSwitchPerformance leaves it alone.
	/// </summary>
	public static void SetPerformanceLevel(int value)
	{
		GE_GameSettings.performanceLevel = value;
		GE_GameSettings.hasManuallySetPerformance = true;
	}

	/// <summary>
	/// Returns true only when it actually applied the level.
	/// </summary>
	public static bool AutoSwitchPerformance(int value)
	{
		if (!GE_GameSettings.hasManuallySetPerformance)
		{
			GE_GameSettings.performanceLevel = value;
		}
		else
		{
			Debug.Log(new object[]
			{
				"Tried to autoswitch performance, but user has manually set it."
			});
		}
		return !GE_GameSettings.hasManuallySetPerformance;
	}

	public static bool hasManuallySetPerformance
	{
		get
		{
			return MGLocalStorage.getInt("hasManuallySetPerformance", 0) > 0;
		}
		set
		{
			MGLocalStorage.setInt("hasManuallySetPerformance", (!value) ? 0 : 1);
		}
	}

	public static bool lowPerformanceMode
	{
		get
		{
			return MGLocalStorage.getInt("lowPerformance", 0) > 0;
		}
		set
		{
			MGLocalStorage.setInt("lowPerformance", (!value) ? 0 : 1);
		}
	}

	public static int runsSinceAutoSwitch
	{
		get
		{
			return MGLocalStorage.getInt("runsSinceAutoSwitch", 0);
		}
		set
		{
			MGLocalStorage.setInt("runsSinceAutoSwitch", value);
		}
	}

	public static int timesBeatRecord
	{
		get
		{
			return MGLocalStorage.getInt("timesBeatRecord", 0);
		}
		set
		{
			MGLocalStorage.setInt("timesBeatRecord", value);
		}
	}

	public static int howManyTimesBeatRecordBeforeRate
	{
		get
		{
			return MGLocalStorage.getInt("howManyTimesBeatRecordBeforeRate", 5);
		}
		set
		{
			MGLocalStorage.setInt("howManyTimesBeatRecordBeforeRate", value);
		}
	}

	public static int howManyHoursBeforeSecondRate
	{
		get
		{
			return MGLocalStorage.getInt("howManyHoursBeforeSecondRate", 24);
		}
		set
		{
			MGLocalStorage.setInt("howManyHoursBeforeSecondRate", value);
		}
	}

	public static int howManyDeathsBeforeSecondRate
	{
		get
		{
			return MGLocalStorage.getInt("howManyDeathsBeforeSecondRate", 50);
		}
		set
		{
			MGLocalStorage.setInt("howManyDeathsBeforeSecondRate", value);
		}
	}

	/// <summary>
	/// Requests a cloud save before setting the ownership flag; lockCar clears the flag without
	/// requesting one.
	/// </summary>
	public static void unlockCar(string inCarDataID)
	{
		Debug.Log(new object[]
		{
			"unlockCar: " + inCarDataID
		});
		GE_Main.instance.flagCloudSaveRequired();
		MGLocalStorage.setInt(GE_GameSettings.carOwnedkey + inCarDataID, 1);
	}

	public static void lockCar(string inCarDataID)
	{
		Debug.Log(new object[]
		{
			"lockCar: " + inCarDataID
		});
		MGLocalStorage.setInt("carOwned_" + inCarDataID, 0);
	}

	/// <summary>
	/// "Random" always counts as owned; other cars count when the flag is above 0, while
	/// GetRandomCarID requires exactly 1.
	/// </summary>
	public static bool isCarOwned(string inCarName)
	{
		return inCarName == "Random" || MGLocalStorage.getInt("carOwned_" + inCarName, 0) > 0;
	}

	/// <summary>
	/// A separate counter, not derived from the ownership flags; carCost multiplies it by the
	/// increase.
	/// </summary>
	public static int numCarsOwned
	{
		get
		{
			return MGLocalStorage.getInt("numCarsOwned", 0);
		}
		set
		{
			MGLocalStorage.setInt("numCarsOwned", value);
		}
	}

	/// <summary>
	/// Raises both the earned total and the all-time total; spending never lowers the all-time
	/// total, so the coin achievements track lifetime earnings. Every threshold is rechecked on
	/// each call.
	/// </summary>
	public static void addCoins(int inCoins)
	{
		GE_Main.instance.flagCloudSaveRequired();
		int newTotal = MGLocalStorage.getInt("numCoins", 0);
		newTotal += inCoins;
		GE_GameSettings.totalCoinsAllTime += inCoins;
		MGLocalStorage.setInt("numCoins", newTotal);
		if (GE_GameSettings.totalCoinsAllTime >= 100000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.coin_tot_100000);
		}
		if (GE_GameSettings.totalCoinsAllTime >= 50000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.coin_tot_50000);
		}
		if (GE_GameSettings.totalCoinsAllTime >= 10000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.coin_tot_10000);
		}
		if (GE_GameSettings.totalCoinsAllTime >= 1000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.coin_tot_1000);
		}
	}

	/// <summary>
	/// Spending is recorded as a separate total rather than subtracted from "numCoins"; numCoins
	/// combines the two.
	/// </summary>
	public static void spendCoins(int inCoins)
	{
		int newTotal = MGLocalStorage.getInt("spentCoins", 0);
		newTotal += inCoins;
		MGLocalStorage.setInt("spentCoins", newTotal);
	}

	/// <summary>
	/// Example: 1000 earned and 250 spent gives 750.
	/// </summary>
	public static int numCoins
	{
		get
		{
			int coinsEarned = MGLocalStorage.getInt("numCoins", 0);
			int coinsSpent = MGLocalStorage.getInt("spentCoins", 0);
			return coinsEarned - coinsSpent;
		}
	}

	public static int totalCoinsAllTime
	{
		get
		{
			return MGLocalStorage.getInt("totalCoinsAllTime", 0);
		}
		set
		{
			MGLocalStorage.setInt("totalCoinsAllTime", value);
		}
	}

	public static int timeDriftingAllTime
	{
		get
		{
			return MGLocalStorage.getInt("timeDriftingAllTime", 0);
		}
		set
		{
			MGLocalStorage.setInt("timeDriftingAllTime", value);
		}
	}

	public static string selectedCar
	{
		get
		{
			return MGLocalStorage.getString("selectedCar", string.Empty);
		}
		set
		{
			// An empty string is refused and only logged, so the previous selection stays stored.
			if (value != string.Empty)
			{
				MGLocalStorage.setString("selectedCar", value);
			}
			else
			{
				Debug.LogError("### attempted to set selectedCar to an empty string");
			}
		}
	}

	public static int selectedCarColor
	{
		get
		{
			return MGLocalStorage.getInt("selectedCarColor", 0);
		}
		set
		{
			MGLocalStorage.setInt("selectedCarColor", value);
		}
	}

	public static int lastUnlockedColor
	{
		get
		{
			return MGLocalStorage.getInt("lastUnlockedColor", -1);
		}
		set
		{
			MGLocalStorage.setInt("lastUnlockedColor", value);
		}
	}

	/// <summary>
	/// Like each hasHit flag below, the setter reads the old flag before writing, and it records
	/// its own key in hiddenCarJustUnlocked only when the flag was not already 1, even if the new
	/// value is false.
	/// </summary>
	public static bool hasHitSnowman
	{
		get
		{
			return MGLocalStorage.getInt("hasHitSnowman", 0) == 1;
		}
		set
		{
			if (!GE_GameSettings.hasHitSnowman)
			{
				GE_GameSettings.hiddenCarJustUnlocked = "hasHitSnowman";
			}
			MGLocalStorage.setInt("hasHitSnowman", (!value) ? 0 : 1);
		}
	}

	public static bool hasHitCowboySnowman
	{
		get
		{
			return MGLocalStorage.getInt("hasHitCowboySnowman", 0) == 1;
		}
		set
		{
			if (!GE_GameSettings.hasHitCowboySnowman)
			{
				GE_GameSettings.hiddenCarJustUnlocked = "hasHitCowboySnowman";
			}
			MGLocalStorage.setInt("hasHitCowboySnowman", (!value) ? 0 : 1);
		}
	}

	public static bool hasHitBoulder
	{
		get
		{
			return MGLocalStorage.getInt("hasHitBoulder", 0) == 1;
		}
		set
		{
			if (!GE_GameSettings.hasHitBoulder)
			{
				GE_GameSettings.hiddenCarJustUnlocked = "hasHitBoulder";
			}
			MGLocalStorage.setInt("hasHitBoulder", (!value) ? 0 : 1);
		}
	}

	public static bool hasHitCow
	{
		get
		{
			return MGLocalStorage.getInt("hasHitCow", 0) == 1;
		}
		set
		{
			if (!GE_GameSettings.hasHitCow)
			{
				GE_GameSettings.hiddenCarJustUnlocked = "hasHitCow";
			}
			MGLocalStorage.setInt("hasHitCow", (!value) ? 0 : 1);
		}
	}

	public static bool hasHitPurpleCow
	{
		get
		{
			return MGLocalStorage.getInt("hasHitPurpleCow", 0) == 1;
		}
		set
		{
			if (!GE_GameSettings.hasHitPurpleCow)
			{
				GE_GameSettings.hiddenCarJustUnlocked = "hasHitPurpleCow";
			}
			MGLocalStorage.setInt("hasHitPurpleCow", (!value) ? 0 : 1);
		}
	}

	public static bool hasHitBoomgate
	{
		get
		{
			return MGLocalStorage.getInt("hasHitBoomgate", 0) == 1;
		}
		set
		{
			if (!GE_GameSettings.hasHitBoomgate)
			{
				GE_GameSettings.hiddenCarJustUnlocked = "hasHitBoomgate";
			}
			MGLocalStorage.setInt("hasHitBoomgate", (!value) ? 0 : 1);
		}
	}

	public static bool hasHitCactus
	{
		get
		{
			return MGLocalStorage.getInt("hasHitCactus", 0) == 1;
		}
		set
		{
			if (!GE_GameSettings.hasHitCactus)
			{
				GE_GameSettings.hiddenCarJustUnlocked = "hasHitCactus";
			}
			MGLocalStorage.setInt("hasHitCactus", (!value) ? 0 : 1);
		}
	}

	/// <summary>
	/// Holds one of the hasHit* key names, which are also the keys specialCarUnlocked reads.
	/// </summary>
	public static string hiddenCarJustUnlocked
	{
		get
		{
			return MGLocalStorage.getString("hiddenCarJustUnlocked", string.Empty);
		}
		set
		{
			MGLocalStorage.setString("hiddenCarJustUnlocked", value);
		}
	}

	/// <summary>
	/// An empty ID is never counted as unlocked; otherwise the stored value must be exactly 1.
	/// </summary>
	public static bool specialCarUnlocked(string specialUnlockID)
	{
		return !(specialUnlockID == string.Empty) && MGLocalStorage.getInt(specialUnlockID, 0) == 1;
	}

	/// <summary>
	/// Compares codes case-insensitively through ToLower and returns the DataID of the first car
	/// available in this version whose code matches. Cars with empty codes are skipped, so an empty
	/// input never matches.
	/// </summary>
	public static string TryUnlockCar(string code)
	{
		if (code == null)
		{
			return null;
		}
		for (int i = 0; i < Data.Cars.Length; i++)
		{
			if (GE_PlayerCar.IsAvailableInVersion(Data.Cars[i]))
			{
				if (!string.IsNullOrEmpty(Data.Cars[i].secretUnlockCode) && code.ToLower().Equals(Data.Cars[i].secretUnlockCode.ToLower()))
				{
					return Data.Cars[i].DataID;
				}
			}
		}
		return null;
	}

	public static int missionsSkipped
	{
		get
		{
			return MGLocalStorage.getInt("missionsSkipped", 0);
		}
		set
		{
			MGLocalStorage.setInt("missionsSkipped", value);
		}
	}

	/// <summary>
	/// Counts whole days since the anchor only while the last check-in is under 24 hours old;
	/// otherwise it returns 0. Example: with the anchor 50 hours ago and a check-in 3 hours ago, it
	/// returns 2; with a check-in 30 hours ago, it returns 0.
	/// </summary>
	public static int GetDaysSinceLastPlayed()
	{
		int hoursSinceAnchor = (int)Math.Floor(GE_GameSettings.timeSinceDailyRewardsAnchorPoint.TotalHours);
		int days = ((int)Math.Floor(GE_GameSettings.timeSinceDailyLastRewardsCheckin.TotalHours) < 24) ? (hoursSinceAnchor / 24) : 0;
		Debug.LogWarning(string.Concat(new object[]
		{
			"daily reward days: ",
			days,
			", since anchor: ",
			GE_GameSettings.timeSinceDailyRewardsAnchorPoint.ToString(),
			", since checkin: ",
			GE_GameSettings.timeSinceDailyLastRewardsCheckin.ToString()
		}));
		return days;
	}

	/// <summary>
	/// Coins are allowed when the network is verified or either purchase is owned; otherwise the
	/// stored offlineCoinsAllowed flag decides.
	/// </summary>
	public static bool canGetCoins
	{
		get
		{
			if ((!(NetChecker.Instance != null) || !NetChecker.Instance.isNetVerified()) && !GE_GameSettings.hasPurchasediAP("gopremium") && !GE_GameSettings.hasPurchasediAP("piggybank"))
			{
				return GE_GameSettings.offlineCoinsAllowed;
			}
			return true;
		}
	}

	/// <summary>
	/// unlockDistance is in adjusted units, so it is multiplied by 10 to compare with the raw
	/// total; e.g. 500 needs a raw total of 5000. Each track is marked notified before its notice
	/// opens, and at most one track is handled per call, so callers must call again to catch
	/// further unlocks.
	/// </summary>
	public static bool CheckIsLevelUnlocked()
	{
		for (int i = 0; i < Data.Tracks.Length; i++)
		{
			if (Data.Tracks[i].unlockDistance > 0 && MGLocalStorage.getInt("didNotifyTrackAvailable_" + Data.Tracks[i].id, 0) == 0 && GE_GameSettings.totalDistance >= Data.Tracks[i].unlockDistance * 10f)
			{
				MGLocalStorage.setInt("didNotifyTrackAvailable_" + Data.Tracks[i].id, 1);
				if (GE_GameSettings.hasLoadedLevelSelectBefore)
				{
					UI_Screen_LevelSelect.lastLevelPlayed = Data.Tracks[i];
				}
				else
				{
					GE_GameSettings.hasLoadedLevelSelectBefore = true;
				}
				MGMenuSystem.instance.openUIScreen<UI_Screen_Notification>(string.Empty);
				UI_Screen_Notification.instance.createLevelNotification(GE_CopyDeck.NewTrackUnlocked, Data.copy[Data.Tracks[i].levelNameCopy].copy, Data.Tracks[i].bannerName);
				GE_Analytics.UnlockedLevel(Data.copy[Data.Tracks[i].levelNameCopy].copy);
				return true;
			}
		}
		return false;
	}
}
