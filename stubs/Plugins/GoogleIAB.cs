// Stands in for Prime31's GoogleIAB (Google Play in-app billing). It answers unpaid: a purchase is
// requested and printed but never completes, nothing is owned, and nothing credits diamonds.
using UnityEngine;

public static class GoogleIAB
{
    public static void init(string publicKey)
    {
        Debug.Log("GoogleIAB: billing started (key of " + publicKey.Length + " characters)");
    }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        Debug.Log("GoogleIAB: purchase of " + sku + " (" + developerPayload + ") requested; unpaid, it does not complete");
    }

    public static void consumeProduct(string sku)
    {
        Debug.Log("GoogleIAB: consume " + sku + ": not owned, nothing consumed");
    }
}
