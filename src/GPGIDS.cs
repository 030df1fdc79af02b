/*
 * Holds string constants for achievement and leaderboard identifiers, 40 achievements and 7
 * leaderboards, each reached by name as a member of GPGIDS. Because they are const, each value is
 * compiled into the code that reads it, so changing one means rebuilding that code.
 */
using UnityEngine;

/// <summary>
/// A static class cannot be instantiated; it only groups the constants.
/// </summary>
public static class GPGIDS
{
	/// <summary>
	/// Each name is the key that calling code uses; the value is the identifier string passed on.
	/// </summary>
	public const string achievement_a_nickel_for_your_troubles		= "YOUR_ACHIEVEMENT_ID_01";
	public const string achievement_coins_galore 					= "YOUR_ACHIEVEMENT_ID_02";
	public const string achievement_too_drift_too_furious			= "YOUR_ACHIEVEMENT_ID_03";
	public const string achievement_going_to_need_a_bigger_garage	= "YOUR_ACHIEVEMENT_ID_04";
	public const string achievement_pay_day 						= "YOUR_ACHIEVEMENT_ID_05";
	public const string achievement_free_stuff 						= "YOUR_ACHIEVEMENT_ID_06";
	public const string achievement_crash_test_dummy				= "YOUR_ACHIEVEMENT_ID_07";
	public const string achievement_mission_possible				= "YOUR_ACHIEVEMENT_ID_08";
	public const string achievement_we_came_here_to_drift			= "YOUR_ACHIEVEMENT_ID_09";
	public const string achievement_mission_complete 				= "YOUR_ACHIEVEMENT_ID_10";
	public const string achievement_its_over_9000 					= "YOUR_ACHIEVEMENT_ID_11";
	public const string achievement_youve_come_a_long_way_baby		= "YOUR_ACHIEVEMENT_ID_12";
	public const string achievement_frosty							= "YOUR_ACHIEVEMENT_ID_13";
	/// <summary>
	/// Leaderboard entries are mixed in among achievement entries, so the name prefix, not the
	/// position, tells them apart.
	/// </summary>
	public const string leaderboard_best_distance_gymkhana 			= "YOUR_LEADERBOARD_ID_01";
	public const string leaderboard_best_distance_furious_road 		= "YOUR_LEADERBOARD_ID_02";
	/// <summary>
	/// The achievement numbering carries on at 14 after the leaderboard entries, so each numeric
	/// suffix follows its own sequence, not the line order.
	/// </summary>
	public const string achievement_moneybags						= "YOUR_ACHIEVEMENT_ID_14";
	public const string achievement_a_hard_weeks_work				= "YOUR_ACHIEVEMENT_ID_15";
	public const string achievement_bleeding_thumb					= "YOUR_ACHIEVEMENT_ID_16";
	public const string achievement_roll_em							= "YOUR_ACHIEVEMENT_ID_17";
	public const string achievement_forever_driftin					= "YOUR_ACHIEVEMENT_ID_18";
	public const string achievement_on_the_grid						= "YOUR_ACHIEVEMENT_ID_19";
	public const string achievement_selfie							= "YOUR_ACHIEVEMENT_ID_20";
	public const string achievement_coin_avoider 					= "YOUR_ACHIEVEMENT_ID_21";
	public const string achievement_new_car_smell 					= "YOUR_ACHIEVEMENT_ID_22";
	public const string achievement_insurance_company_hates_you 	= "YOUR_ACHIEVEMENT_ID_23";
	public const string achievement_going_the_distance 				= "YOUR_ACHIEVEMENT_ID_24";
	/// <summary>
	/// The leaderboard numbering likewise carries on across the file, reaching 07 near the end.
	/// </summary>
	public const string leaderboard_best_distance_luminocity 		= "YOUR_LEADERBOARD_ID_03";
	public const string achievement_big_bucks 						= "YOUR_ACHIEVEMENT_ID_25";
	public const string achievement_pocket_money 					= "YOUR_ACHIEVEMENT_ID_26";
	public const string achievement_x20 							= "YOUR_ACHIEVEMENT_ID_27";
	public const string achievement_rocky 							= "YOUR_ACHIEVEMENT_ID_28";
	public const string achievement_they_see_me_rollin 				= "YOUR_ACHIEVEMENT_ID_29";
	public const string achievement_look_out_here_you_come			= "YOUR_ACHIEVEMENT_ID_30";
	public const string achievement_milky							= "YOUR_ACHIEVEMENT_ID_31";
	public const string achievement_i_drift_therefore_i_am			= "YOUR_ACHIEVEMENT_ID_32";
	public const string achievement_nouveau_riche					= "YOUR_ACHIEVEMENT_ID_33";
	public const string achievement_vrroooom 						= "YOUR_ACHIEVEMENT_ID_34";
	public const string achievement_just_getting_started 			= "YOUR_ACHIEVEMENT_ID_35";
	public const string leaderboard_best_distance_forest_road 		= "YOUR_LEADERBOARD_ID_04";
	public const string leaderboard_best_distance_runnin_out 		= "YOUR_LEADERBOARD_ID_05";
	/// <summary>
	/// Names are used exactly as written; a reference must match the identifier character for
	/// character.
	/// </summary>
	public const string achievement_3l1t3_dr1f7er					= "YOUR_ACHIEVEMENT_ID_36";
	public const string leaderboard_best_distance_ice_road			= "YOUR_LEADERBOARD_ID_06";
	public const string leaderboard_best_distance_china 			= "YOUR_LEADERBOARD_ID_07";
	public const string achievement_gotta_catch_em_all 				= "YOUR_ACHIEVEMENT_ID_37";
	public const string achievement_nothins_gonna_stop_you_now		= "YOUR_ACHIEVEMENT_ID_38";
	public const string achievement_cha_ching 						= "YOUR_ACHIEVEMENT_ID_39";
	/// <summary>
	/// The last achievement suffix is 40, matching the count of achievement entries.
	/// </summary>
	public const string achievement_learners_permit					= "YOUR_ACHIEVEMENT_ID_40";
}
