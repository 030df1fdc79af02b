/*
 * Holds one Tracks row per level class. renlato must stay at index 1, where level select runs its
 * bonus-track gate. Tutorial and china are not shown in level select; china shares the forest
 * leaderboard, as its level does. Gymkhana and the bonus track are open from the start; the
 * tracks that the tutorial's warp coin opens are otherwise unlocked by total distance.
 */
using System;
using System.Collections;

namespace DataTypes
{
    public class SheetTracks : IEnumerable
    {
        public DateTime updated = new DateTime(2017, 3, 29, 1, 19, 50);
        public string[] labels = {"string id","string prefabName","int unlockDistance","bool showInLevelSelect","string bannerName","string levelNameCopy","string leaderboardID"};

        Tracks[] _rows = new Tracks[] {
            new Tracks("tutorial", "Tutorial", 0, false, "gBanner_tutorial", "training_title", "none"),
            new Tracks("renlato", "Renlato", 0, true, "gBanner_renlato", "level_renlato", "none"),
            new Tracks("gymkhana", "Gymkhana", 0, true, "gBanner_gymkhana", "level_gymkhana", "best_gym"),
            new Tracks("forest", "ForestRoad", 1000, true, "gBanner_forest", "level_forest", "best_forest"),
            new Tracks("city", "City", 2500, true, "gBanner_city", "level_city", "best_city"),
            new Tracks("ice", "Iceroad", 5000, true, "gBanner_ice", "level_iceroad", "best_ice"),
            new Tracks("desert", "Desert", 10000, true, "gBanner_desert", "level_desert", "best_desert"),
            new Tracks("retro", "Retro", 20000, true, "gBanner_retro", "level_retro", "best_retro"),
            new Tracks("china", "China", 0, false, "gBanner_china", "level_china", "best_forest")
        };

        public SheetTracks() {}

        public IEnumerator GetEnumerator()
        {
            return new SheetEnumerator(this);
        }

        private class SheetEnumerator : IEnumerator
        {
            private SheetTracks t;
            private int idx = -1;

            public SheetEnumerator(SheetTracks t) {
                this.t = t;
            }

            public bool MoveNext() {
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

        public int Length {
            get { return _rows.Length; }
        }

        public Tracks this[int idx]
        {
            get { return _rows[idx]; }
        }

        /// <summary>
        /// Scans the ids in order; null when no row has this id.
        /// </summary>
        public Tracks this[string id] {
            get {
                for(int a = 0; a < _rows.Length; a++) {
                    if(_rows[a].id == id) {
                        return _rows[a];
                    }
                }
                return null;
            }
        }

        public Tracks[] ToArray() {
            return _rows;
        }

        // Each named property returns the row at a fixed position of _rows.
        public Tracks tutorial { get { return _rows[0]; } }
        public Tracks renlato { get { return _rows[1]; } }
        public Tracks gymkhana { get { return _rows[2]; } }
        public Tracks forest { get { return _rows[3]; } }
        public Tracks city { get { return _rows[4]; } }
        public Tracks ice { get { return _rows[5]; } }
        public Tracks desert { get { return _rows[6]; } }
        public Tracks retro { get { return _rows[7]; } }
        public Tracks china { get { return _rows[8]; } }
    }
}
