/*
 * Defines the car record and a lookup over the car sheet. DCars is a set of fields filled by its
 * constructor; IsFreeButLocked combines those fields with the game's ownership, random-car and
 * version checks; an implicit conversion lets a car stand in for its DataID string. GetCar finds a
 * car by DataID and remembers the last hit in static state that every caller shares.
 */
using System;
using UnityEngine;


public class DCars
{
    public string id;
    public string DataID;
    public string nameSpreadsheet;
    public string prefabName;
    public bool unlocksYouTuber;
    public bool unlockedViaIAP;
    public int coinPrice;
    public int sortOrder;
    public string purchaseID;
    public string purchasePerkTranslateID;
    public bool isIntroCar;
    public int buildToIncludeIn;
    public string includeInVersion;
    public string secretUnlockCode;
    public string specialUnlockID;
    public string hintURL;

    public bool twitterUnlocked;
    public bool facebookUnlocked;

    public bool parentalWarning;

    public DCars()
    {
    }

    /// <summary>
    /// Parameter order differs from the field order: the social flags and parentalWarning come
    /// before includeInVersion, and buildToIncludeIn follows it, so positional calls must follow
    /// this list.
    /// </summary>
    public DCars(
        string id,
        string DataID,
        string nameSpreadsheet,
        string prefabName,
        bool unlocksYouTuber,
        bool unlockedViaIAP,
        int coinPrice,
        int sortOrder,
        string purchaseID,
        string purchasePerkTranslateID,
        bool isIntroCar,
        bool twitterUnlocked,
        bool facebookUnlocked,
        bool parentalWarning,
        string includeInVersion,
        int buildToIncludeIn,
        string secretUnlockCode,
        string specialUnlockID,
        string hintURL
        )
    {

        this.id = id;
        this.DataID = DataID;
        this.nameSpreadsheet = nameSpreadsheet;
        this.prefabName = prefabName;
        this.unlocksYouTuber = unlocksYouTuber;
        this.unlockedViaIAP = unlockedViaIAP;
        this.coinPrice = coinPrice;
        this.sortOrder = sortOrder;
        this.purchaseID = purchaseID;
        this.purchasePerkTranslateID = purchasePerkTranslateID;
        this.isIntroCar = isIntroCar;
        this.twitterUnlocked = twitterUnlocked;
        this.facebookUnlocked = facebookUnlocked;
        this.parentalWarning = parentalWarning;
        this.includeInVersion = includeInVersion;
        this.buildToIncludeIn = buildToIncludeIn;
        this.secretUnlockCode = secretUnlockCode;
        this.specialUnlockID = specialUnlockID;
        this.hintURL = hintURL;

    }

    public bool IsFreeButLocked()
    {
        // True only when every test holds: the owned check on DataID returns false, no IAP flag,
        // coinPrice zero or below, specialUnlockID equal to string.Empty (null fails this), no
        // social unlock, a DataID different from RandomCar's, and the version check passes. An
        // unowned car with price 0 and all flags off qualifies; a price of 1 rules it out.
        return ((GE_GameSettings.isCarOwned(DataID) == false) &&
                (unlockedViaIAP == false) &&
                (coinPrice <= 0) &&
                (specialUnlockID == string.Empty) &&
                (twitterUnlocked == false) &&
                (facebookUnlocked == false) &&
                (DataID != Data.Cars.RandomCar.DataID) &&
                (GE_PlayerCar.IsAvailableInVersion((DataTypes.Cars)this) == true));
    }

    /// <summary>
    /// Yields DataID; converting a null DCars throws NullReferenceException.
    /// </summary>
    public static implicit operator string(DCars t)
    {
        return t.DataID;
    }
}


//Extension methods for cars
public static class CarsExtensionMethods
{
    static public DCars lastCar;
    static private string lastCarDataID = string.Empty;

    static public DCars GetCar(this DataTypes.SheetCars cars, string dataID)
    {
        // A single-entry cache: a repeat of the last found id returns lastCar without scanning,
        // even when the cars argument is a different sheet.
        if (lastCarDataID.Equals(dataID))
        {
            return lastCar;
        }

        for (int i = 0; i < cars.Length; i++)
        {
            if (cars[i].DataID == dataID)
            {
                lastCar = cars[i];
                lastCarDataID = dataID;
                return cars[i];
            }
        }

        // A miss leaves the cache untouched, so the previous hit is still served for its own id.
        return null;
    }
}
