using System;


namespace GameSDK
{
    public class LowLevelIAPAndroid : ILowLevelIAP
    {
        public const string GOOGLE_PLAY_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        private Action<string> _callback;

        /// <summary>
        /// True from PurchaseProduct until a failure event resets it.
        /// </summary>
        private bool _purchaseStarted;

        #region ILowLevelIAP implementation

        public void Deinit()
        {
        }

        public void Init()
        {
            InitIvents();
        }

        #endregion


    #region Events

        private void InitIvents()
        {
        }

        /// <summary>
        /// Purchase succeeded
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void GoogleIABManager_purchaseCompleteAwaitingVerificationEvent(string arg1, string arg2)
        {
        }


        /// <summary>
        /// Purchase failed
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void GoogleIABManager_purchaseFailedEvent(string arg1, int arg2)
        {
            // A failure clears the stored callback, so a failed purchase never calls it.
            _callback = null;
            _purchaseStarted = false;
        }

        /// <summary>
        /// Billing not supported
        /// </summary>
        /// <param name="obj"></param>
        private void GoogleIABManager_billingNotSupportedEvent(string obj)
        {
        }

        /// <summary>
        /// Android IAB set up succeeded
        /// </summary>
        private void GoogleIABManager_billingSupportedEvent()
        {
        }

        #region ILowLevelIAP implementation

        public void ConsumeProduct(string identificator)
        {
        }
        public void LoadInventory()
        {
        }
        public void PurchaseProduct(string identificator, Action<string> callback)
        {           
            // While a purchase is in progress, further requests return without calling back.
            if (_purchaseStarted)
            {
                return;
            }
            _purchaseStarted = true;
            _callback = callback;
        }
        public string GetPrice(string identificator)
        {
            #region Android
            // Every identifier gets the same fixed price text.
            string price = "$ 0.0";
            return price;
            #endregion
        }

        #endregion
    }
#endregion
}
