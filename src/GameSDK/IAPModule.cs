/*
 * Purchase module that forwards inventory, price and purchase calls to an Android low-level
 * implementation created in Init.
 */
using System;
using System.Collections.Generic;

namespace GameSDK
{
    /// <summary>
    /// In-app purchases. Every call is handed on to the platform's low-level implementation.
    /// </summary>
    public class IAPModule : ISDKModule
    {
        public ILowLevelIAP CurentLowLevelIAP { get; private set; }

        public List<string> IAPIdentificators { get; set; } = new List<string>();

        public void Init()
        {
            // Init must run before the other methods, since they all dereference
            // CurentLowLevelIAP.
            CurentLowLevelIAP = new LowLevelIAPAndroid();
            CurentLowLevelIAP.Init();
        }

        /// <summary>
        /// Nothing happens here each update.
        /// </summary>
        public void Update()
        {
        }

        public void Deinit()
        {
            CurentLowLevelIAP.Deinit();
        }

        public void AddProducts(List<string> identificators)
        {
            // Appends without checking for duplicates, so adding an id twice lists it twice. The
            // ids are only stored and are not passed to the low-level implementation.
            IAPIdentificators.AddRange(identificators);
        }

        public void LoadInventory()
        {
            CurentLowLevelIAP.LoadInventory();
        }

        public string GetPrice(string identificator)
        {
            return CurentLowLevelIAP.GetPrice(identificator);
        }

        public void PurchaseProduct(string identificator, Action<string> callback)
        {
            CurentLowLevelIAP.PurchaseProduct(identificator, callback);
        }
    }
}
