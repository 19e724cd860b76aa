/*
 * Contract for a platform purchase backend: lifecycle, inventory loading, consuming, buying with a
 * result callback, and price lookup by id.
 */
using System;

namespace GameSDK
{
    public interface ILowLevelIAP
    {
        void Init();
        void Deinit();
        void ConsumeProduct(string identificator);
        void LoadInventory();
        void PurchaseProduct(string identificator, Action<string> callback);
        string GetPrice(string identificator);
    }
}
