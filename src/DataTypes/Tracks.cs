/*
 * Track entry (one row of SheetTracks): the id used in saved keys, the level prefab under
 * Resources/Tracks, the total distance (in shown units) that unlocks it, 0 meaning open, whether
 * level select shows a banner for it, the banner sprite, the SheetCopy id of its name and the
 * SheetLeaderboard id of its best-distance board. ToString gives the id, for analytics.
 */
namespace DataTypes {
    public class Tracks {
        public string id;
        public string prefabName;
        public int unlockDistance;
        public bool showInLevelSelect;
        public string bannerName;
        public string levelNameCopy;
        public string leaderboardID;

        public Tracks() { }

        public Tracks(string id, string prefabName, int unlockDistance, bool showInLevelSelect, string bannerName,
            string levelNameCopy, string leaderboardID) {
            this.id = id;
            this.prefabName = prefabName;
            this.unlockDistance = unlockDistance;
            this.showInLevelSelect = showInLevelSelect;
            this.bannerName = bannerName;
            this.levelNameCopy = levelNameCopy;
            this.leaderboardID = leaderboardID;
        }

        public override string ToString() {
            return id;
        }
    }
}
