/*
 * Wraps Android in-app billing through static methods and two events. BailInit connects to the
 * billing service, records whether that succeeded, replays owned purchases and logs the products.
 * Purchases report through TransactionComplete and restores through PurchasesRestored, each with a
 * state and the product ID.
 */
using UnityEngine;

using System;
using System.Security.Cryptography;

public class MGIAP
{
    public static bool isStoreReady = false;
    #region Plist/IAP Interop
    //Product ID's currently used in the game
    public const string GO_PREMIUM = "gopremium";
    public const string PIGGY_BANK = "piggybank";
    #endregion

    /// <summary>
    /// Both events start with an empty handler, so raising them with no subscribers doesn't throw.
    /// </summary>
    public static event Action<IAP_GENERIC_STATE, string> TransactionComplete = delegate (IAP_GENERIC_STATE state, string s) {  };

    public static event Action<IAP_GENERIC_STATE, string> PurchasesRestored = delegate (IAP_GENERIC_STATE state, string s) {  };

    static string base64EncodedPublicKeyAndroid = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
    #region Android Specific
    public static void BailInit()
    {
        // The callback runs on success and failure alike: isStoreReady follows the result, but the
        // restore and the product log run either way.
        SA.Android.Vending.Billing.AN_Billing.Connect( delegate( SA.Android.Vending.Billing.AN_BillingConnectionResult result ) { 
            isStoreReady = result.IsSucceeded;
            Debug.Log( "BAIL: Connected to IAP" );
            BailRestorePurchases();

            foreach( var p in SA.Android.Vending.Billing.AN_Billing.Inventory.Products )
            {
                Debug.Log( p.ProductId + " " + p.IsValid.ToString() );
            }
        } );        
    }

    public static void BailRestorePurchases()
    {
        // The premium flag is reset to 0 before the replay, so it stays 0 unless a
        // PurchasesRestored handler sets it again.
        MGLocalStorage.setInt( "hasPurchasedIAP_" + GO_PREMIUM, 0 );

        foreach( var p in SA.Android.Vending.Billing.AN_Billing.Inventory.Purchases )
        {
            PurchasesRestored( IAP_GENERIC_STATE.succeeded, p.ProductId );
        }
    }
    
    public static void BailPurchaseItem( string productString )
    {
        // Every product is bought as a consumable, and the outcome is passed on through
        // TransactionComplete with the same product string.
        SA.Android.Vending.Billing.AN_Billing.Purchase( new SA.Android.Vending.Billing.AN_Product( productString, SA.Android.Vending.Billing.AN_ProductType.Consumable ), delegate ( SA.Android.Vending.Billing.AN_BillingPurchaseResult result ) {
           
            if (result.IsSucceeded)
            {
                TransactionComplete(IAP_GENERIC_STATE.succeeded, productString );                
            }
            else
            {
                Debug.LogError(result.Error.FullMessage);
                TransactionComplete(IAP_GENERIC_STATE.failed, productString );
            }

        } );
    }


    /// <summary>
    /// Reads the price string from the same billing inventory that BailInit logs after connecting.
    /// </summary>
    public static string BailGetPrice( string productString )
    {
        string price = null;

        price = SA.Android.Vending.Billing.AN_Billing.Inventory.GetProductById(productString).Price;
        return price;
    }
    #endregion
}
