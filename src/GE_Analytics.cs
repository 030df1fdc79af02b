/*
 * Turns game events into category, action, label and optional value tuples and passes them to the
 * private LogEvent, LogItem and LogTransaction helpers. Callers use only the public static
 * methods, which need no instance and share no state except the transactionID counter in
 * PlayerPrefs. Several methods emit more than one event per call so that each numeric value gets
 * its own label.
 */
using UnityEngine;

public class GE_Analytics {
    /// <summary>
    /// The three-argument overload carries no value; the four-argument one adds an integer value.
    /// </summary>
    private static void LogEvent(string eventCategory, string eventAction, string label){}
    private static void LogEvent(string eventCategory, string eventAction, string label, int value){}
    private static void LogItem(string itemID, string name, string sku, string category, double price, long quantity){}
    private static void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping){}
    public static void MainStart(int loadedSeconds)
    {
        LogEvent("Menu", "MainStart", "TimeTaken", loadedSeconds);
    }

    public static void MenuNav(string screeName)
    {
        LogEvent("Menu", "Navigate", screeName, 1);
    }

    public static void Linkout(string linkID)
    {
        LogEvent("Menu", "Linkout", linkID, 1);
    }

    public static void BeatTutorial(int numSeconds)
    {
        LogEvent("Tutorial", "Beat", "TimeTaken", numSeconds);
    }

    public static void QuitTutorial(int numSeconds)
    {
        LogEvent("Tutorial", "Quit", "TimeTaken", numSeconds);
    }

    public static void QuitLevel(string levelName, int numSeconds)
    {
        LogEvent("Level", "Quit", levelName, numSeconds);
    }

    public static void LevelStart(string levelname)
    {
        LogEvent("Level", "Start", levelname, 1);
    }

    public static void UnlockedLevel(string levelName)
    {
        LogEvent("Level", "Unlock", levelName);
    }

    /// <summary>
    /// Sends two events that differ only by label suffix. For example, level "Desert" with dist 120
    /// and coins 15 yields label "Desert-dist" with 120 and label "Desert-coins" with 15.
    /// </summary>
    public static void CrashCar(string levelname, int dist, int coins)
    {
        LogEvent("Level", "CarCrash", levelname + "-dist", dist);
        LogEvent("Level", "CarCrash", levelname + "-coins", coins);
    }

    public static void SeeAdInvoluntary(int secondsSinceLastAd, int lifetimeTotalAdsSeen)
    {
        LogEvent("Ads", "WatchInvoluntary", "SecondsSinceLastAd", secondsSinceLastAd);
        LogEvent("Ads", "WatchInvoluntary", "LifetimeTotalAdsSeen", lifetimeTotalAdsSeen);
    }

    /// <summary>
    /// Sends one event per figure, all under action UseDoubler, so the three numbers stay separate.
    /// </summary>
    public static void DoubleCoins(int numCoinsFromRace, int numCoinsTotal, int carsOwned)
    {
        LogEvent("Coins", "UseDoubler", "NumCoinsFromRace", numCoinsFromRace);
        LogEvent("Coins", "UseDoubler", "NumCoinsTotal", numCoinsTotal);
        LogEvent("Coins", "UseDoubler", "NumCarsOwned", carsOwned);
    }

    public static void SkipCoinDoubler(int numCoinsFromRace, int numCoinsTotal, int carsOwned)
    {
        LogEvent("Coins", "SkipDoubler", "NumCoinsFromRace", numCoinsFromRace);
        LogEvent("Coins", "SkipDoubler", "NumCoinsTotal", numCoinsTotal);
        LogEvent("Coins", "SkipDoubler", "NumCarsOwned", carsOwned);
    }

    /// <summary>
    /// This overload labels the event NumCarsOwned, while the string overload below uses the car
    /// name as the label.
    /// </summary>
    public static void PurchaseCarWithCoins(int numCarsOwned)
    {
        LogEvent("Car", "PurchaseWithCoins", "NumCarsOwned", numCarsOwned);
    }

    /// <summary>
    /// Logged under the Coins category, not Car.
    /// </summary>
    public static void ClaimFreeCar(int numCarsOwned)
    {
        LogEvent("Coins", "ClaimFree", "NumCarsOwned", numCarsOwned);
    }

    public static void PurchaseBegin(string iAP_name)
    {
        LogEvent("iAP", "Purchase - " + iAP_name, "Begin");
    }

    /// <summary>
    /// The counter reads as 0 when never saved. For example, a stored 4 becomes 5, which serves as
    /// the transaction and item ID and is saved as 5 because the post-increment passes the value
    /// before adding. Any status other than "succeeded" only logs the event.
    /// </summary>
    public static void PurchaseEnd(string status, string iAP_name, string iAP_type, float price, string sku)
    {
        int transactionID = PlayerPrefs.GetInt("transactionID");
        transactionID++;
        if (status == "succeeded")
        {
            LogEvent("iAP", "Purchase - " + sku, status);
            // Revenue and item price are sent as the fixed 1.99 with affiliation "Thumbdrift".
            LogTransaction(transactionID+"", "Thumbdrift", 1.99, 0, 0);
            LogItem(transactionID + "", iAP_name, sku, iAP_type, 1.99, 1);
            PlayerPrefs.SetInt("transactionID", transactionID++);
        }
        else
        {
            LogEvent("iAP", "Purchase - " + sku, status);
        }
    }

    public static void PurchaseCarWithIAP(string carName, int numCarsOwned)
    {
        LogEvent("Car", "PurchaseWithIAP", carName, numCarsOwned);
    }

    public static void PurchaseCarWithCoins(string carName, int numCarsOwned)
    {
        LogEvent("Car", "PurchaseWithCoins", carName, numCarsOwned);
    }

    /// <summary>
    /// The mission number becomes the label text, e.g. 3 gives "3", with no value.
    /// </summary>
    public static void PassMission(int missionNum)
    {
        LogEvent("Mission", "Pass", missionNum + "");
    }

    public static void SkipMission(int missionNum)
    {
        LogEvent("Mission", "Skip", missionNum + "");
    }

    public static void AcquireCoins(int amount, string itemID)
    {
        LogEvent("Coins", "Acquire", itemID, amount);
    }

    public static void SpendCoins(int amount, string itemID)
    {
        LogEvent("Coins", "Spend", itemID, amount);
    }

    public static void ChangeLanguage(string lang)
    {
        LogEvent("Language", "Switch", lang, 1);
    }

    public static void RestorePurchasesCallback(string p)
    {
        LogEvent("RestorePurchases", "Callback", p, 1);
    }

    public static void RestorePurchasesBegin()
    {
        LogEvent("RestorePurchases", "Begin", "Begin", 1);
    }

    public static void CloudRestore(string status)
    {
        LogEvent("Load From Cloud", "Started", status);
    }

    /// <summary>
    /// The error text becomes the action and the label is empty.
    /// </summary>
    public static void LogError(string inError)
    {
        LogEvent("ERROR", inError, "");
    }

    public static void Screen(string screenName)
    {
    }
}
