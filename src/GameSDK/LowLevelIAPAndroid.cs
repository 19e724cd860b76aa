/*
 * Starts Google Play in-app billing and runs one purchase at a time. PurchaseProduct records a
 * callback and sets a busy flag, and the manager's purchase events clear both; only the completion
 * event passes its string to the callback. Init must be called first so the event handlers are
 * attached before billing starts.
 */
using System;


namespace GameSDK
{
    public class LowLevelIAPAndroid : ILowLevelIAP
    {
        public const string GOOGLE_PLAY_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        /// <summary>
        /// Held only for the purchase in progress; cleared by either completion or failure.
        /// </summary>
        private Action<string> _callback;

        /// <summary>
        /// True from PurchaseProduct until a completion or failure event resets it.
        /// </summary>
        private bool _purchaseStarted;

        #region ILowLevelIAP implementation

        public void Deinit()
        {
        }

        public void Init()
        {
            // Handlers are subscribed before GoogleIAB.init so that events raised after setup
            // reach them.
            InitIvents();
            GoogleIAB.init(GOOGLE_PLAY_KEY);
        }

        #endregion


    #region Events

        private void InitIvents()
        {
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += GoogleIABManager_purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseFailedEvent += GoogleIABManager_purchaseFailedEvent;
            GoogleIABManager.billingSupportedEvent += GoogleIABManager_billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += GoogleIABManager_billingNotSupportedEvent;
        }

        /// <summary>
        /// Purchase succeeded
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void GoogleIABManager_purchaseCompleteAwaitingVerificationEvent(string arg1, string arg2)
        {
            // arg1 is passed to the stored callback unchanged; the null-conditional call skips the
            // callback when none was registered.
            _callback?.Invoke(arg1);
            _callback = null;
            _purchaseStarted = false;
        }


        /// <summary>
        /// Purchase failed
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void GoogleIABManager_purchaseFailedEvent(string arg1, int arg2)
        {
            // The callback is released without being invoked, and the busy flag is cleared so a
            // new purchase can start.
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
            // A second call while a purchase is pending returns at once, and its callback is never
            // stored or called.
            if (_purchaseStarted)
            {
                return;
            }
            _purchaseStarted = true;
            _callback = callback;
            GoogleIAB.purchaseProduct(identificator);
        }
        public string GetPrice(string identificator)
        {
            #region Android
            return "$ 0.0";
            #endregion
        }

        #endregion
    }
#endregion
}
