// Stand-in for Google Play Billing as the Android Native plug-in exposes it
// (SA.Android.Vending.Billing). No store is reached: connecting succeeds, every purchase comes back
// cancelled and the inventory owns nothing, so the game stays unpaid. Callbacks arrive at once.
using System;
using System.Collections.Generic;
using SA.Foundation.Templates;

namespace SA.Android.Vending.Billing
{
    public enum AN_ProductType { Consumable }

    public class AN_Product
    {
        public string ProductId;
        // The store sent no details for the product: it is not valid and has no price.
        public bool IsValid;
        public string Price = string.Empty;

        public AN_Product(string productId, AN_ProductType type)
        {
            ProductId = productId;
        }
    }

    public class AN_Purchase
    {
        public string ProductId;

        public AN_Purchase(string productId)
        {
            ProductId = productId;
        }
    }

    public class AN_Inventory
    {
        public List<AN_Product> Products = new List<AN_Product>();
        public List<AN_Purchase> Purchases = new List<AN_Purchase>();

        public AN_Product GetProductById(string productId)
        {
            AN_Product product = Products.Find(p => p.ProductId == productId);
            return product ?? new AN_Product(productId, AN_ProductType.Consumable);
        }
    }

    public class AN_BillingConnectionResult : SA_Result { }

    public class AN_BillingPurchaseResult : SA_Result
    {
        public AN_BillingPurchaseResult(SA_Error error) : base(error) { }
    }

    public static class AN_Billing
    {
        // Off: every purchase is cancelled. Only the tests turn it on, to play a paid store; a
        // successful purchase is then kept in Inventory.Purchases.
        public static bool PurchaseSucceeds = false;

        public static AN_Inventory Inventory = new AN_Inventory();

        public static void Connect(Action<AN_BillingConnectionResult> callback)
        {
            callback(new AN_BillingConnectionResult());
        }

        public static void Purchase(AN_Product product, Action<AN_BillingPurchaseResult> callback)
        {
            if (!PurchaseSucceeds)
            {
                callback(new AN_BillingPurchaseResult(new SA_Error(1, "User canceled the purchase")));
                return;
            }
            Inventory.Purchases.Add(new AN_Purchase(product.ProductId));
            callback(new AN_BillingPurchaseResult(null));
        }
    }
}
