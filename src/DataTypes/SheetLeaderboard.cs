/*
 * Holds the best-distance leaderboards, each id paired with its game-services id from GPGSIds;
 * none has no board and is only compared by reference.
 */
using System;
using System.Collections;

namespace DataTypes
{
    /// <summary>
    /// Serves the leaderboard rows in one fixed order: by position, by id, by named property or by
    /// foreach, which makes a new enumerator each time. Each instance builds its own array.
    /// </summary>
    public class SheetLeaderboard : IEnumerable
    {
        public DateTime updated = new DateTime(2017, 3, 29, 1, 19, 50);
        public string[] labels = {"string id","string androidID"};

        /// <summary>
        /// The named properties below read these rows by position, so inserting or reordering a row
        /// changes what each of them returns.
        /// </summary>
        Leaderboard[] _rows = new Leaderboard[] {
            new Leaderboard("none", ""),
            new Leaderboard("best_gym", GPGSIds.leaderboard_best_distance_gymkhana),
            new Leaderboard("best_forest", GPGSIds.leaderboard_best_distance_forest_road),
            new Leaderboard("best_city", GPGSIds.leaderboard_best_distance_luminocity),
            new Leaderboard("best_ice", GPGSIds.leaderboard_best_distance_ice_road),
            new Leaderboard("best_desert", GPGSIds.leaderboard_best_distance_furious_road),
            new Leaderboard("best_retro", GPGSIds.leaderboard_best_distance_runnin_out)
        };

        public SheetLeaderboard() {}

        public IEnumerator GetEnumerator()
        {
            return new SheetEnumerator(this);
        }

        private class SheetEnumerator : IEnumerator
        {
            private SheetLeaderboard t;
            /// <summary>
            /// Starts before the first row. Current is valid only after MoveNext has returned true;
            /// at -1 it throws IndexOutOfRangeException.
            /// </summary>
            private int idx = -1;

            public SheetEnumerator(SheetLeaderboard t) {
                this.t = t;
            }

            public bool MoveNext() {
                // With seven rows, idx steps 0 through 6. The next call returns false and leaves
                // idx at 6.
                if(idx < t._rows.Length - 1) {
                    idx++;
                    return true;
                }
                return false;
            }

            public void Reset() {
                idx = -1;
            }

            public object Current {
                get { return t._rows[idx]; }
            }
        }

        /// <summary>
        /// Always 7 here, one past best_retro's index 6.
        /// </summary>
        public int Length {
            get { return _rows.Length; }
        }

        public Leaderboard this[int idx]
        {
            // A position outside 0 to 6 throws IndexOutOfRangeException.
            get { return _rows[idx]; }
        }

        /// <summary>
        /// Scans the ids in order; null when no row has this id.
        /// </summary>
        public Leaderboard this[string id] {
            get {
                // The match is ordinal and case-sensitive, so "best_ice" returns row 4 but
                // "Best_Ice" returns null.
                for(int a = 0; a < _rows.Length; a++) {
                    if(_rows[a].id == id) {
                        return _rows[a];
                    }
                }
                return null;
            }
        }

        public Leaderboard[] ToArray() {
            // Returns the backing array itself, so writing to its slots changes what every
            // accessor of this instance returns.
            return _rows;
        }

        // Each named property returns the row at a fixed position of _rows.
        public Leaderboard none { get { return _rows[0]; } }
        public Leaderboard best_gym { get { return _rows[1]; } }
        public Leaderboard best_forest { get { return _rows[2]; } }
        public Leaderboard best_city { get { return _rows[3]; } }
        public Leaderboard best_ice { get { return _rows[4]; } }
        public Leaderboard best_desert { get { return _rows[5]; } }
        public Leaderboard best_retro { get { return _rows[6]; } }
    }
}
