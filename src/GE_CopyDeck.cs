/*
 * Static text lookup for the UI. Nearly every property reads one field of Data.copy at the moment
 * it is called, so whatever copy object is loaded then supplies the wording, and nothing is
 * cached. A few properties return fixed English literals instead. randomCarQuote picks an entry
 * from Data.quote. Callers such as GE_MissionItem.getDescription fill in placeholders in the
 * mission strings, so those strings must keep the tokens that code replaces.
 */
using UnityEngine;


/// <summary>
/// Holds no state: every member is a static getter, so there is nothing to construct or initialise
/// here beyond what Data already holds.
/// </summary>
public class GE_CopyDeck{
	
	/// <summary>
	/// Returns an empty string rather than any Data.copy field, so a label bound to this shows
	/// nothing.
	/// </summary>
	public static string MainTitle{
		get{
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Screen title getters. Each maps to one screen_* field except ScreenTitle_Credits, which
	/// shares info_credits with the Credits property further down.
	/// </summary>
	public static string ScreenTitle_About{
		get{
			return Data.copy.screen_about;
		}
	}
	
	public static string ScreenTitle_Credits{
		get{
			return Data.copy.info_credits;
		}
	}
	
	public static string ScreenTitle_Everyplay{
		get{
			return Data.copy.screen_everyplay;
		}
	}
	
	public static string ScreenTitle_SelectYourCar{
		get{
			return Data.copy.screen_selectcar;
		}
	}
	
	public static string ScreenTitle_DailyRewards{
		get{
			return Data.copy.screen_rewards;
		}
	}
	
	public static string ScreenTitle_FullScreenAd{
		get{
			return Data.copy.screen_fullscreenad;
		}
	}

	public static string ScreenTitle_Achievements{
		get{
			return Data.copy.screen_achievements;
		}
	}
	
	public static string ScreenTitle_Leaderboards{
		get{
			return Data.copy.screen_leaderboards;
		}
	}
	
	public static string ScreenTitle_SelectEvent{
		get{
			return Data.copy.screen_selectevent;
		}
	}
	
	public static string ScreenTitle_Missions{
		get{
			return Data.copy.screen_missions;
		}
	}
	
	public static string ScreenTitle_OtherGames{
		get{
			return Data.copy.screen_othergames;
		}
	}
	
	public static string ScreenTitle_Share{
		get{
			return Data.copy.screen_share;
		}
	}

	public static string ScreenTitle_Settings{
		get{
			return Data.copy.screen_settings;
		}
	}
	
	/// <summary>
	/// Reads the same field as HamburginiDescription, so both return identical text.
	/// </summary>
	public static string Hamburgini{
		get{
			return Data.copy.message_HamburginiDesc;
		}
	}
	
	/// <summary>
	/// The four cross-promotion strings are the body, the two button labels and a game name, each a
	/// separate Data.copy field.
	/// </summary>
	public static string CrossPromoMain{
		get{
			return Data.copy.crosspromo_text;
		}
	}

	public static string CrossPromoYes{
		get{
			return Data.copy.crosspromo_yes;
		}
	}
	
	public static string CrossPromoNo{
		get{
			return Data.copy.crosspromo_no;
		}
	}

	public static string CrossPromoGame{
		get{
			return Data.copy.crosspromo_gamename;
		}
	}
	
	/// <summary>
	/// Settings-screen labels. A changed translation shows up the next time a label is read, since
	/// nothing is stored here.
	/// </summary>
	public static string SoundFX{
		get{
			return Data.copy.setting_soundFX;
		}
	}
	
	public static string Music{
		get{
			return Data.copy.setting_music;
		}
	}
	
	public static string SteerSensitivity{
		get{
			return Data.copy.setting_sensitivity;
		}
	}
	
	public static string Notifications{
		get{
			return Data.copy.setting_notif;
		}
	}
	public static string FlipControls{
		get{
			return Data.copy.setting_flip;
		}
	}
	
	/// <summary>
	/// Generic toggle words, not tied to any one setting.
	/// </summary>
	public static string On{
		get{
			return Data.copy.setting_on;
		}
	}
	
	public static string Off{
		get{
			return Data.copy.setting_off;
		}
	}
	
	public static string Language{
		get{
			return Data.copy.setting_language;
		}
	}
	
	public static string LanguageTranslated{
		get{
			return Data.copy.setting_languagetranslated;
		}
	}
	
	public static string EnterCode{
		get{
			return Data.copy.car_entercode;
		}
	}
    /// <summary>
    /// Reads settings_support, with a plural 'settings' unlike the setting_* fields around it, so a
    /// rename of either side must match Data.copy.
    /// </summary>
    public static string Support{
        get{
            return  Data.copy.settings_support;
        }
    }
	
	public static string LowPerformanceMode{
		get{
			return Data.copy.setting_lowPerformance;
		}
	}
	
	public static string GraphicsQuality{
		get{
			return Data.copy.setting_quality;
		}
	}
	
	public static string GraphicsQualityLow{
		get{
			return Data.copy.setting_quality_low;
		}
	}
	
	public static string GraphicsQualityMed{
		get{
			return Data.copy.setting_quality_medium;
		}
	}
	
	public static string GraphicsQualityHigh{
		get{
			return Data.copy.setting_quality_high;
		}
	}
	
	/// <summary>
	/// Five slider step labels, ordered from min through max, each its own slider_* field.
	/// </summary>
	public static string SliderMin{
		get{
			return Data.copy.slider_min;
		}
	}
	
	public static string SliderLow{
		get{
			return Data.copy.slider_low;
		}
	}
	
	public static string SliderNormal{
		get{
			return Data.copy.slider_normal;
		}
	}
	
	public static string SliderHigh{
		get{
			return Data.copy.slider_high;
		}
	}
	
	public static string SliderMax{
		get{
			return Data.copy.slider_max;
		}
	}
	
	/// <summary>
	/// Title, body and the two answer labels of the notification prompt. The positive and negative
	/// fields feed Yes and No.
	/// </summary>
	public static string NotificationTitle{
		get{
			return Data.copy.notification_title;
		}
	}
	
	public static string NotificationMessage{
		get{
			return Data.copy.notification_message;
		}
	}
	
	public static string NotificationYes{
		get{
			return Data.copy.notification_positive;
		}
	}
	
	public static string NotificationNo{
		get{
			return Data.copy.notification_negative;
		}
	}
	
	/// <summary>
	/// Rating prompt strings. Unlike the notification set, this one has a third answer, the remind
	/// field.
	/// </summary>
	public static string RateTitle{
		get{
			return Data.copy.rating_title;
		}
	}
	
	public static string RateMessage{
		get{
			return Data.copy.rating_message;
		}
	}
	
	public static string RateYes{
		get{
			return Data.copy.rating_positive;
		}
	}
	
	public static string RateNo{
		get{
			return Data.copy.rating_negative;
		}
	}
	
	public static string RateRemind{
		get{
			return Data.copy.rating_remind;
		}
	}

	public static string MissionsComplete{
		get{
			return Data.copy.mission_complete;
		}
	}
	
	public static string MissionsSkipped{
		get{
			return Data.copy.mission_skipped;
		}
	}
	
	/// <summary>
	/// Mission description templates. GE_MissionItem.getDescription replaces '#' with the current
	/// progress and '^' with the goal, both formatted with 'n0' group separators.
	/// </summary>
	public static string MissionTypeCoinsCollected{
		get{
			return Data.copy.mission_coins;
		}
	}
	
	public static string MissionTypeCoinCombo{
		get{
			return Data.copy.mission_coin_streak;
		}
	}
	
	/// <summary>
	/// For distance missions getDescription divides the goal by 10 before substituting it, so a
	/// stored goal of 3200 is shown as 320.
	/// </summary>
	public static string MissionTypeDistance{
		get{
			return Data.copy.mission_distance;
		}
	}
	
	public static string MissionTypeTimeDrifting{
		get{
			return Data.copy.mission_drift_seconds;
		}
	}
	
	/// <summary>
	/// Paired with GE_GameSettings.totalDistanceAdjusted as '#' and with the goal divided by 10 as
	/// '^'.
	/// </summary>
	public static string MissionTypeCumulativeDistance{
		get{
			return Data.copy.mission_distance_combined;
		}
	}
	
	public static string MissionTypeCumulativeCoins{
		get{
			return Data.copy.mission_coins_total;
		}
	}
	
	/// <summary>
	/// Read for cumulativeDrifting missions, where progress is the whole-second part of
	/// GE_GameSettings.totalDriftingTime.
	/// </summary>
	public static string MissionTypeCumulateDrift{
		get{
			return Data.copy.mission_drift_combined;
		}
	}

	/// <summary>
	/// Picks an entry at random. The integer Random.Range excludes its upper bound, so with Length
	/// 3 it returns index 0, 1 or 2. Data.quote must hold at least one entry, because with none,
	/// index 0 is out of range. The result depends on the current global UnityEngine.Random seed.
	/// </summary>
	public static DataTypes.Quote randomCarQuote{
		get{
			DataTypes.Quote quote = Data.quote[Random.Range(0, Data.quote.Length)];
			return quote;
		}
	}
	
	/// <summary>
	/// The daily-rewards strings from here down to Day5Copy are fixed English literals, not
	/// Data.copy fields, so changing the language does not change them.
	/// </summary>
	public static string DailyRewardsTitle{
		get{
			return "DAILY REWARDS";
		}
	}
	
	public static string DailyRewardsSubheading{
		get{
			return "Come back each day for rewards!";
		}
	}
	
	/// <summary>
	/// Each DayNTitle shows the day after N: Day1Title gives 'DAY 2:' through Day4Title's 'DAY 5:',
	/// and Day5Title gives 'PAYDAY!' instead of a number.
	/// </summary>
	public static string DailyRewardsDay1Title{
		get{
			return "DAY 2:";
		}
	}
	
	public static string DailyRewardsDay2Title{
		get{
			return "DAY 3:";
		}
	}
	
	public static string DailyRewardsDay3Title{
		get{
			return "DAY 4:";
		}
	}
	
	public static string DailyRewardsDay4Title{
		get{
			return "DAY 5:";
		}
	}
	
	public static string DailyRewardsDay5Title{
		get{
			return "PAYDAY!";
		}
	}
	
	/// <summary>
	/// The copy lines pair with the titles by the same N, not by the day number written in the
	/// title text.
	/// </summary>
	public static string DailyRewardsDay1Copy{
		get{
			return "A little extra loot, cause we care.";
		}
	}
	
	public static string DailyRewardsDay2Copy{
		get{
			return "Enough for some new wheels.";
		}
	}
	
	public static string DailyRewardsDay3Copy{
		get{
			return "Go nuts at the car store.";
		}
	}
	
	public static string DailyRewardsDay4Copy{
		get{
			return "VROOOOM!";
		}
	}
	
	public static string DailyRewardsDay5Copy{
		get{
			return "Super Awesome Car™!";
		}
	}
	
	/// <summary>
	/// End-of-run and mission-result labels. DoubleCoinsSubline and DoubleCoinsButtonLabel read two
	/// distinct mission_* fields.
	/// </summary>
	public static string CoinsPickups{
		get{
			return Data.copy.mission_pickups;
		}
	}
	
	public static string MissionBonus{
		get{
			return Data.copy.mission_missionbonus;
		}
	}
	
	public static string DoubleCoinsSubline{
		get{
			return Data.copy.mission_double;
		}
	}
	
	public static string DoubleCoinsButtonLabel{
		get{
			return Data.copy.mission_doublecoins;
		}
	}
	
	public static string Collected{
		get{
			return Data.copy.end_collected;
		}
	}
	
	public static string CarEarn2X{
		get{
			return Data.copy.car_earn2x;
		}
	}
	
	public static string HamburginiDescription{
		get{
			return  Data.copy.message_HamburginiDesc;
		}
	}
	
	/// <summary>
	/// End-screen statistic labels, one end_* field each. TotalDist uses the underscored
	/// end_total_dist, unlike end_totalcoins.
	/// </summary>
	public static string Distance{
		get{
			return Data.copy.end_distance;
		}
	}
	
	public static string Best{
		get{
			return Data.copy.end_best;
		}
	}
	
	public static string Coins{
		get{
			return Data.copy.end_coins;
		}
	}
	
	public static string TotalCoins{
		get{
			return Data.copy.end_totalcoins;
		}
	}
	
	public static string TotalDist{
		get{
			return Data.copy.end_total_dist;
		}
	}
	
	public static string TotalCrashes{
		get{
			return Data.copy.end_totalcrashes;
		}
	}
	
	public static string Average{
		get{
			return Data.copy.end_average;
		}
	}
	
	public static string DistanceBonus{
		get{
			return Data.copy.end_distancebonus;
		}
	}
	
	/// <summary>
	/// Mission, Reward and SkipMission read mission_* fields. Complete further down reads
	/// mission_completed, a different field from the mission_complete behind MissionsComplete.
	/// </summary>
	public static string Mission{
		get{
			return Data.copy.mission_num;
		}
	}
	
	public static string Reward{
		get{
			return Data.copy.mission_reward;
		}
	}

	public static string SkipMission{
		get{
			return Data.copy.mission_skip;
		}
	}
	
	public static string NewRecord{
		get{
			return Data.copy.game_newrecord;
		}
	}
	
	public static string Complete{
		get{
			return Data.copy.mission_completed;
		}
	}
	
	public static string UnlockCar{
		get{
			return Data.copy.car_unlock;
		}
	}
	
	public static string DistanceRequired{
		get{
			return Data.copy.levelselect_distancereq;
		}
	}
	
	/// <summary>
	/// Named Practice but returns the tap-to-start text from levelselect_taptostart.
	/// </summary>
	public static string Practice{
		get{
			return Data.copy.levelselect_taptostart;
		}
	}
	
	public static string InsaneMode{
		get{
			return Data.copy.levelselect_insane;
		}
	}
	
	public static string NewTrackUnlocked{
		get{
			return Data.copy.track_newtrackunlocked;
		}
	}
	
	/// <summary>
	/// Reads newcar_Android_Subtitle3 on every platform, since no platform check is made here.
	/// </summary>
	public static string NewCarUnlocked{
		get{
			return Data.copy.newcar_Android_Subtitle3;
		}
	}
	
	/// <summary>
	/// Leaderboard period labels for the daily and all-time views.
	/// </summary>
	public static string Today{
		get{
			return Data.copy.leaderboard_today;
		}
	}
	
	public static string AllTime{
		get{
			return Data.copy.leaderboard_allTime;
		}
	}
	
	/// <summary>
	/// Unlock and NextUnlock come from carSelect_* fields, while UnlockCar above comes from
	/// car_unlock, so the three are separate strings.
	/// </summary>
	public static string Unlock{
		get{
			return Data.copy.carSelect_Unlock;
		}
	}
	
	public static string NextUnlock{
		get{
			return Data.copy.carSelect_NextUnlock;
		}
	}
	
	/// <summary>
	/// Four track-name getters, one Data.copy level_* field each.
	/// </summary>
	public static string TrackTitleForestRoad{
		get{
			return Data.copy.level_forest;
		}
	}
	
	public static string TrackTitleGymkhana{
		get{
			return Data.copy.level_gymkhana;
		}
	}
	
	public static string TrackTitleCity{
		get{
			return Data.copy.level_city;
		}
	}
	
	public static string TrackTitleIce{
		get{
			return Data.copy.level_iceroad;
		}
	}
	
	/// <summary>
	/// Tutorial strings for the title, completion, drag prompt, instructions and success, each its
	/// own training_* field. ReplayTutorial further down also reads one.
	/// </summary>
	public static string TrainingStage{
		get{
			return Data.copy.training_title;
		}
	}
	
	public static string TrainingComplete{ 
		get{
			return Data.copy.training_complete;
		}
	}
	
	public static string DragOrSwipe{
		get{
			return Data.copy.training_drag;
		}
	}
	
	public static string TutorialHint{
		get{
			return Data.copy.training_instructions;
		}
	}
	
	public static string Success{
		get{
			return Data.copy.training_success;
		}
	}
	
	public static string ViewMoreCALVAVEXGames{
		get{
			return Data.copy.home_more;
		}
	}
	
	public static string FollowUs{
		get{
			return Data.copy.info_follow;
		}
	}
	
	public static string Credits{
		get{
			return Data.copy.info_credits;
		}
	}
	
	public static string BatterieText{
		get{
			return Data.copy.about_batterietext;
		}
	}
	
	public static string CustomiseTitle{
		get{
			return Data.copy.car_customise;
		}
	}
	
	public static string FreeCar{
		get{
			return Data.copy.home_free_car;
		}
	}
	
	public static string FreeCarExclamation{
		get{
			return Data.copy.car_freecarexclamation;
		}
	}
	
	public static string Available{
		get{
			return Data.copy.home_available;
		}
	}
	
	public static string RemoveAds{
		get{
			return Data.copy.game_removeads;
		}
	}
	
	public static string Share{
		get{
			return Data.copy.game_share;
		}
	}
	
	public static string YouReceived{
		get{
			return Data.copy.update_youreceive;
		}
	}
	
	public static string ReceiveBonus{
		get{
			return Data.copy.update_update_to_receive;
		}
	}
	
	/// <summary>
	/// Always the first numbered loading field, home_loading_1.
	/// </summary>
	public static string Loading{
		get{
			return Data.copy.home_loading_1;
		}
	}
	
	public static string Locked{
		get{
			return Data.copy.car_locked;
		}
	}
	
	public static string NotOwned{
		get{
			return Data.copy.car_notowned;
		}
	}
	
	/// <summary>
	/// Named RequiresMission but reads car_unlockat.
	/// </summary>
	public static string RequiresMission{
		get{
			return Data.copy.car_unlockat;
		}
	}
	
	/// <summary>
	/// Update-prompt strings for the reminder, notes, reward, decline, version and updated notice.
	/// OK, in the middle of them, reads setting_ok from the settings group.
	/// </summary>
	public static string UpdateReminder{
		get{
			return Data.copy.update_newversion;
		}
	}
	
	public static string OK{
		get{
			return Data.copy.setting_ok;
		}
	}
	
	public static string UpdateNotes{
		get{
			return Data.copy.update_notes;
		}
	}
	
	public static string UpdateReward{
		get{
			return Data.copy.update_reward;
		}
	}
	
	public static string NoThanks{
		get{
			return Data.copy.update_nothanks;
		}
	}
	
	public static string Version{
		get{
			return Data.copy.update_version;
		}
	}
	
	public static string GameUpdated{
		get{
			return Data.copy.update_gameupdated;
		}
	}
	
	public static string RandomCar{
		get{
			return Data.copy.car_randomcar;
		}
	}
	
	public static string ReplayTutorial{
		get{
			return Data.copy.training_replaytutorial;
		}
	}
	
	public static string ResetData{
		get{
			return Data.copy.game_resetdata;
		}
	}
	
	/// <summary>
	/// Purchase and cloud-save labels, followed by three title/subtitle pairs for start failure,
	/// completion failure and approval, then a restore-finished pair.
	/// </summary>
	public static string RestorePurchases{
		get{
			return Data.copy.setting_restore;
		}
	}
	
	public static string LoadCloudSave{
		get{
			return Data.copy.settings_loadCloudData;
		}
	}
	
	public static string StartPurchaseFailTitle{
		get{
			return Data.copy.message_PurchaseStartFailTitle;
		}
	}
	
	public static string StartPurchaseFailSubtitle{
		get{
			return Data.copy.message_PurchaseStartFailSubtitle;
		}
	}
	
	public static string CompletePurchaseFailTitle{
		get{
			return Data.copy.message_PurchaseCompleteFailTitle;
		}
	}
	
	public static string CompletePurchaseFailSubtitle{
		get{
			return Data.copy.message_PurchaseCompleteFailSubtitle;
		}
	}
	
	public static string PurchaseApprovedTitle{
		get{
			return Data.copy.message_PurchaseApprovedTitle;
		}
	}
	
	public static string PurchaseApprovedSubtitle{
		get{
			return Data.copy.message_PurchaseApprovedSubtitle;
		}
	}
	
	public static string FinishRestoreTitle{
		get{
			return Data.copy.message_FinishRestoreTitle;
		}
	}
	
	public static string FinishRestoreSubtitle{
		get{
			return Data.copy.message_FinishRestoreSubtitle;
		}
	}
	
	public static string OfflineMode{
		get{
			return Data.copy.game_offlineMode;
		}
	}
	
	public static string Purchase{
		get{
			return Data.copy.game_purchase;
		}
	}
	
	public static string Everyplay{
		get{
			return Data.copy.game_everyplay;
		}
	}
	
	public static string CarCodeFail{
		get{
			return Data.copy.message_CarCodeFail;
		}
	}
	
	public static string Login{
		get{
			return Data.copy.game_login;
		}
	}

	public static string Logout{
		get{
			return Data.copy.game_logout;
		}
	}
	
	/// <summary>
	/// Fixed English attribution text, returned as a literal so it is identical in every language.
	/// </summary>
	public static string AndroidRobotLicense{
		get{
			return "The Android robot is reproduced or modified from work created and shared by Google and used according to terms described in the Creative Commons 3.0 Attribution License.";
		}
	}
}
