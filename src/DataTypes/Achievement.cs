/*
 * Achievement entry that sets its inherited id and androidID fields from constructor arguments.
 */
namespace DataTypes {
    public class Achievement : DAchievement {
        public Achievement() { }

        public Achievement(string id, string androidID) {
            this.id = id;
            this.androidID = androidID;
        }
    }
}
