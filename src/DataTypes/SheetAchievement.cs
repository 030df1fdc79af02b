/*
 * Holds one Achievement per GameAchievementID name (and dist_100), each paired with its
 * game-services id from GPGSIds.
 */
using System;
using System.Collections;

namespace DataTypes
{
    /// <summary>
    /// Holds a fixed table of achievement rows. It can be read by position, by id, by foreach or
    /// through the named properties, and each instance builds its own copy of the data.
    /// </summary>
    public class SheetAchievement : IEnumerable
    {
        /// <summary>
        /// A public, writable value set by the field initializer, so every new SheetAchievement
        /// starts with the same value, and changing it on one instance leaves the others untouched.
        /// </summary>
        public DateTime updated = new DateTime(2017, 3, 29, 1, 19, 50);
        /// <summary>
        /// Column names with their types, in the same order as the two arguments each row passes
        /// below: the row's own id first, then the game-services id taken from GPGSIds.
        /// </summary>
        public string[] labels = {"string id","string androidID"};

        /// <summary>
        /// Forty rows at positions 0 to 39, which the named properties at the end of the class read
        /// by number. Inserting or removing a row anywhere but the end shifts every later property
        /// onto the wrong row. Rows are grouped by prefix but not kept in threshold order:
        /// total_250001 was placed last, after rows of other kinds.
        /// </summary>
        Achievement[] _rows = new Achievement[] {
            new Achievement("dist_100", GPGSIds.achievement_just_getting_started),
            new Achievement("dist_250", GPGSIds.achievement_on_the_grid),
            new Achievement("dist_500", GPGSIds.achievement_vrroooom),
            new Achievement("dist_1000", GPGSIds.achievement_too_drift_too_furious),
            new Achievement("dist_2500", GPGSIds.achievement_nothins_gonna_stop_you_now),
            new Achievement("total_1337", GPGSIds.achievement_3l1t3_dr1f7er),
            new Achievement("total_5000", GPGSIds.achievement_going_the_distance),
            new Achievement("total_9001", GPGSIds.achievement_its_over_9000),
            new Achievement("total_25000", GPGSIds.achievement_youve_come_a_long_way_baby),
            new Achievement("total_100000", GPGSIds.achievement_look_out_here_you_come),
            new Achievement("total_1234567", GPGSIds.achievement_bleeding_thumb),
            new Achievement("coin_run_25", GPGSIds.achievement_pocket_money),
            new Achievement("coin_run_50", GPGSIds.achievement_cha_ching),
            new Achievement("coin_run_100", GPGSIds.achievement_coins_galore),
            new Achievement("coin_tot_1000", GPGSIds.achievement_pay_day),
            new Achievement("coin_tot_10000", GPGSIds.achievement_moneybags),
            new Achievement("coin_tot_50000", GPGSIds.achievement_big_bucks),
            new Achievement("coin_tot_100000", GPGSIds.achievement_nouveau_riche),
            new Achievement("drift_1000", GPGSIds.achievement_we_came_here_to_drift),
            new Achievement("drift_5000", GPGSIds.achievement_i_drift_therefore_i_am),
            new Achievement("car_new", GPGSIds.achievement_new_car_smell),
            new Achievement("car_10", GPGSIds.achievement_going_to_need_a_bigger_garage),
            new Achievement("car_30", GPGSIds.achievement_gotta_catch_em_all),
            new Achievement("share_replay", GPGSIds.achievement_roll_em),
            new Achievement("share_photo", GPGSIds.achievement_selfie),
            new Achievement("crash_100", GPGSIds.achievement_crash_test_dummy),
            new Achievement("crash_1000", GPGSIds.achievement_insurance_company_hates_you),
            new Achievement("multi_20", GPGSIds.achievement_x20),
            new Achievement("view_credits", GPGSIds.achievement_they_see_me_rollin),
            new Achievement("car_free", GPGSIds.achievement_free_stuff),
            new Achievement("under_30", GPGSIds.achievement_learners_permit),
            new Achievement("play_week", GPGSIds.achievement_a_hard_weeks_work),
            new Achievement("missions_5", GPGSIds.achievement_mission_possible),
            new Achievement("missions_25", GPGSIds.achievement_mission_complete),
            new Achievement("no_coins", GPGSIds.achievement_coin_avoider),
            new Achievement("coin_1", GPGSIds.achievement_a_nickel_for_your_troubles),
            new Achievement("crash_snowman", GPGSIds.achievement_frosty),
            new Achievement("crash_rock", GPGSIds.achievement_rocky),
            new Achievement("crash_cow", GPGSIds.achievement_milky),
            new Achievement("total_250001", GPGSIds.achievement_forever_driftin)
        };

        /// <summary>
        /// Does nothing itself; the field initializers have already filled _rows by the time it
        /// runs.
        /// </summary>
        public SheetAchievement() {}

        /// <summary>
        /// Hands out a new SheetEnumerator on each call, so two foreach loops over one sheet keep
        /// separate positions. Items come out as object and need a cast to Achievement.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new SheetEnumerator(this);
        }

        /// <summary>
        /// A non-generic enumerator that walks the sheet's _rows by position from 0 upwards.
        /// </summary>
        private class SheetEnumerator : IEnumerator
        {
            private SheetAchievement t;
            /// <summary>
            /// Starts one before the first row, so reading Current before the first MoveNext
            /// indexes _rows[-1] and throws IndexOutOfRangeException.
            /// </summary>
            private int idx = -1;

            public SheetEnumerator(SheetAchievement t) {
                this.t = t;
            }

            /// <summary>
            /// Moves on only while a row is left after idx. With 40 rows it returns true forty
            /// times, leaving idx at 0 through 39, then returns false. Because idx stays at 39,
            /// Current after the end still returns the last row instead of throwing.
            /// </summary>
            public bool MoveNext() {
                if(idx < t._rows.Length - 1) {
                    idx++;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Puts the position back before the first row, so the next MoveNext yields row 0
            /// again.
            /// </summary>
            public void Reset() {
                idx = -1;
            }

            public object Current {
                get { return t._rows[idx]; }
            }
        }

        /// <summary>
        /// The number of rows, 40 for the array above; the int indexer accepts 0 to Length - 1.
        /// </summary>
        public int Length {
            get { return _rows.Length; }
        }

        /// <summary>
        /// Plain array access: an index outside 0..39 throws IndexOutOfRangeException instead of
        /// returning null as the string indexer does on a miss.
        /// </summary>
        public Achievement this[int idx]
        {
            get { return _rows[idx]; }
        }

        /// <summary>
        /// Scans the ids in order; null when no row has this id.
        /// </summary>
        public Achievement this[string id] {
            get {
                // Compares with string ==, which is exact and case-sensitive, so "Dist_100" finds
                // nothing; the first row that matches wins.
                for(int a = 0; a < _rows.Length; a++) {
                    if(_rows[a].id == id) {
                        return _rows[a];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the internal array itself, not a copy. Replacing an element through it changes
        /// what the indexers, the enumerator and the named properties return.
        /// </summary>
        public Achievement[] ToArray() {
            return _rows;
        }

        // Each named property returns the row at a fixed position of _rows.
        public Achievement dist_100 { get { return _rows[0]; } }
        /// <summary>
        /// Position 1, second of the dist_ group, which runs from dist_100 at 0 to dist_2500 at 4.
        /// </summary>
        public Achievement dist_250 { get { return _rows[1]; } }
        public Achievement dist_500 { get { return _rows[2]; } }
        public Achievement dist_1000 { get { return _rows[3]; } }
        public Achievement dist_2500 { get { return _rows[4]; } }
        /// <summary>
        /// Opens the total_ group at 5, which runs through total_1234567 at 10; total_250001 is not
        /// in this run but at 39.
        /// </summary>
        public Achievement total_1337 { get { return _rows[5]; } }
        public Achievement total_5000 { get { return _rows[6]; } }
        public Achievement total_9001 { get { return _rows[7]; } }
        public Achievement total_25000 { get { return _rows[8]; } }
        public Achievement total_100000 { get { return _rows[9]; } }
        public Achievement total_1234567 { get { return _rows[10]; } }
        /// <summary>
        /// The coin_run_ rows take 11 to 13, and the coin_tot_ rows follow at 14 to 17.
        /// </summary>
        public Achievement coin_run_25 { get { return _rows[11]; } }
        public Achievement coin_run_50 { get { return _rows[12]; } }
        public Achievement coin_run_100 { get { return _rows[13]; } }
        public Achievement coin_tot_1000 { get { return _rows[14]; } }
        public Achievement coin_tot_10000 { get { return _rows[15]; } }
        public Achievement coin_tot_50000 { get { return _rows[16]; } }
        public Achievement coin_tot_100000 { get { return _rows[17]; } }
        public Achievement drift_1000 { get { return _rows[18]; } }
        public Achievement drift_5000 { get { return _rows[19]; } }
        public Achievement car_new { get { return _rows[20]; } }
        public Achievement car_10 { get { return _rows[21]; } }
        public Achievement car_30 { get { return _rows[22]; } }
        public Achievement share_replay { get { return _rows[23]; } }
        public Achievement share_photo { get { return _rows[24]; } }
        public Achievement crash_100 { get { return _rows[25]; } }
        public Achievement crash_1000 { get { return _rows[26]; } }
        public Achievement multi_20 { get { return _rows[27]; } }
        public Achievement view_credits { get { return _rows[28]; } }
        public Achievement car_free { get { return _rows[29]; } }
        /// <summary>
        /// Position 30; the named properties stay in the same order as the rows, so each one's
        /// index is its place in the list.
        /// </summary>
        public Achievement under_30 { get { return _rows[30]; } }
        public Achievement play_week { get { return _rows[31]; } }
        public Achievement missions_5 { get { return _rows[32]; } }
        public Achievement missions_25 { get { return _rows[33]; } }
        public Achievement no_coins { get { return _rows[34]; } }
        public Achievement coin_1 { get { return _rows[35]; } }
        public Achievement crash_snowman { get { return _rows[36]; } }
        public Achievement crash_rock { get { return _rows[37]; } }
        public Achievement crash_cow { get { return _rows[38]; } }
        /// <summary>
        /// The last position, 39, equal to Length - 1; a property reading any higher index would
        /// throw IndexOutOfRangeException.
        /// </summary>
        public Achievement total_250001 { get { return _rows[39]; } }
    }
}
