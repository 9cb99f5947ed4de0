// Stand-in for the in-app billing service: it answers unpaid. Every purchase and restore is
// refused, and nothing is granted.
using System;

public class IAPPlugin
{
    public static void BuyProduct(string productId) => Console.WriteLine("Billing: " + productId + " not bought");

    public static void RestorePurchases() => Console.WriteLine("Billing: nothing to restore");
}
