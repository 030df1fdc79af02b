/*
 * Leaderboard entry that sets its inherited id and androidID fields from constructor arguments.
 */
namespace DataTypes {
    public class Leaderboard : DLeaderboard {
        public Leaderboard() { }

        public Leaderboard(string id, string androidID) {
            this.id = id;
            this.androidID = androidID;
        }
    }
}
