/*
 * Connects shop buttons to the SDK's IAP module. On Start it sets itself as Instance and hands the
 * module a fixed list of product identifiers to load. Purchase sends a button's Android identifier
 * to the module with UnlockContentForProduct as the callback. When the callback runs, it hides the
 * connecting screen, shows a thank-you popup, credits diamonds or coins by identifier, and saves
 * the profile. Instance stays null until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class used to manage In-App Purchases using GameSDK Library.
/// </summary>
public class IAPmanager : MonoBehaviour
{
    #region Properties

    /// <summary>
    /// Provides global access to this class instance.
    /// </summary>
    /// <value>The instance.</value>
    public static IAPmanager Instance { get; private set; }

    #endregion

    #region Native Methods

    // Use this for initialization
    void Start()
    {
        Instance = this;

        // These ten identifiers must match the case labels in UnlockContentForProduct for a
        // purchase to credit anything.
        List<string> identificators = new List<string>();

        identificators.Add("com.monstersarena.5gems");
        identificators.Add("com.monstersarena.11gems");
        identificators.Add("com.monstersarena.25gems");
        identificators.Add("com.monstersarena.65gems");
        identificators.Add("com.monstersarena.150gems");
        identificators.Add("com.monstersarena.5000coins");
        identificators.Add("com.monstersarena.11000coins");
        identificators.Add("com.monstersarena.25000coins");
        identificators.Add("com.monstersarena.65000coins");
        identificators.Add("com.monstersarena.150000coins");

        GameSDK.IAPModule iapModule = GameSDK.SDKModulesManager.GetSDKModule<GameSDK.IAPModule>();
        // позволяет прогрузить товары в "кэш" 
        iapModule.AddProducts(identificators);
        // Products are added before LoadInventory so that the inventory load covers them.
        iapModule.LoadInventory();
    }

    #endregion

    /// <summary>
    /// Gets the price.
    /// </summary>
    /// <returns>The price.</returns>
    /// <param name="idb">Iab.</param>
    public string GetPrice(IAPbutton idb)
    {
        string id = GetID(idb);
        return GameSDK.SDKModulesManager.GetSDKModule<GameSDK.IAPModule>().GetPrice(id);
    }
    /// <summary>
    /// Purchase the specified Button.
    /// </summary>
    /// <param name="iap">Iap.</param>
    public void Purchase(IAPbutton iap)
    {
        string id = GetID(iap);
        // UnlockContentForProduct runs only if and when the module invokes this callback, which
        // may be some time after this call returns.
        GameSDK.SDKModulesManager.GetSDKModule<GameSDK.IAPModule>().PurchaseProduct(id, UnlockContentForProduct);
    }

    /// <summary>
    /// Gets the item's identifier.
    /// </summary>
    /// <returns>The item's identifier.</returns>
    /// <param name="idb">Iap.</param>
    private string GetID(IAPbutton idb)
    {
        return idb.itemID_Android;
    }

    /// <summary>
    /// Unlocks the product.
    /// </summary>
    /// <param name="iapID">Iap identifier.</param>
    void UnlockContentForProduct(string iapID)
    {
        ms_PageController.self.HideConnectingScreen();
        menScript_mainMenu.self.uiPopup_Confirm.Show(string.Empty, "Your transaction is complete! Thank you!", false, false);

        // The number in each identifier is the amount credited; for example,
        // "com.monstersarena.25000coins" adds 25000 to GlobalVals.CoinsFound. An unknown
        // identifier credits nothing but still shows the popup and saves.
        switch (iapID)
        {
            case "com.monstersarena.5gems":
                GlobalVals.Diamonds += 5;
                break;
            case "com.monstersarena.11gems":
                GlobalVals.Diamonds += 11;

                break;
            case "com.monstersarena.25gems":
                GlobalVals.Diamonds += 25;

                break;
            case "com.monstersarena.65gems":
                GlobalVals.Diamonds += 65;

                break;
            case "com.monstersarena.150gems":
                GlobalVals.Diamonds += 150;
                break;
            case "com.monstersarena.150000coins":
                GlobalVals.CoinsFound += 150000;
                break;
            case "com.monstersarena.65000coins":
                GlobalVals.CoinsFound += 65000;
                break;
            case "com.monstersarena.25000coins":
                GlobalVals.CoinsFound += 25000;
                break;
            case "com.monstersarena.11000coins":
                GlobalVals.CoinsFound += 11000;
                break;
            case "com.monstersarena.5000coins":
                GlobalVals.CoinsFound += 5000;
                break;
            default:
                break;
        }

        // The updated counters are saved after the switch, in the same step as the credit.
        DatabaseManager.self.UpdateUserProfile();
    }
}
