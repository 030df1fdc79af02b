/// <summary>
/// Leaderboard record pairing an id with an androidID; ToString and the implicit string conversion
/// both yield androidID, never id.
/// </summary>
public class DLeaderboard
{
    public string id;
    public string androidID;
    public DLeaderboard() { }

    public DLeaderboard(string id, string androidID)
    {
        this.id = id;
        this.androidID = androidID;
    }

    public override string ToString()
    {
        return androidID;
    }

    public static implicit operator string(DLeaderboard a)
    {
        return a.ToString();
    }
}
