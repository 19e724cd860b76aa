// Stand-in for the Google Play in-app billing plugin: there is no store here, so every purchase
// fails as unpaid, unless a test's own call to PayNextPurchase lets the next one complete.
using System;

public static class GoogleIABManager
{
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;

    internal static void Supported(bool supported)
    {
        if (supported) billingSupportedEvent?.Invoke();
        else billingNotSupportedEvent?.Invoke("No public key");
    }

    internal static void Completed(string sku) { purchaseCompleteAwaitingVerificationEvent?.Invoke(sku, string.Empty); }

    internal static void Failed(string message, int response) { purchaseFailedEvent?.Invoke(message, response); }
}

public static class GoogleIAB
{
    static bool paid;

    public static void init(string publicKey)
    {
        GoogleIABManager.Supported(!string.IsNullOrEmpty(publicKey));
    }

    /// <summary>Only for tests: the next purchase is paid.</summary>
    public static void PayNextPurchase() { paid = true; }

    public static void purchaseProduct(string sku)
    {
        if (paid)
        {
            paid = false;
            GoogleIABManager.Completed(sku);
        }
        else
            GoogleIABManager.Failed("Purchase not paid: " + sku, 1);
    }
}
