using System;

/// <summary>
/// The id of this device that the game hands the ad network: a random id made on first use.
/// </summary>
public static class GE_UniqueIdentifier
{
    private const string _storedKey = "deviceUniqueIdentifier";

    /// <summary>
    /// With keep set, the id is kept on the device (not tied to the save slot), so every later
    /// call, in this run or the next, gives the same id; without it a fresh id is made each time.
    /// </summary>
    public static string generateDeviceUniqueIdentifier(bool keep)
    {
        string id = keep ? MGLocalStorage.getGlobalString(_storedKey, string.Empty) : string.Empty;
        if (id == string.Empty)
        {
            id = Guid.NewGuid().ToString();
            if (keep)
            {
                MGLocalStorage.setGlobalString(_storedKey, id);
            }
        }
        return id;
    }
}
