/*
 * Wraps the Heyzap ad calls for interstitial, incentivized and video ads behind one module, after
 * Init has started a low-level ads object and the ad SDK. Incentivized ads use callbacks:
 * FetchIncentivize and ShowIncentivized store UnityEvents passed in by the caller, and
 * OnIncentivize, registered as the SDK's display listener, invokes the matching one when a state
 * string arrives and then clears that pair. Init must run before any fetch or show so the listener
 * is in place. Interstitial and video calls pass straight through with no callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


namespace GameSDK
{
    public class AdsModule : ISDKModule
    {

        /// <summary>
        /// Set in Init and released in Deinit; stays null until Init runs.
        /// </summary>
        public ILowLevelAds CurentLowLevelAds { get; private set; }

        public List<string> IAPIdentificators { get; set; }
        
        /// <summary>
        /// Fetch callbacks are held only from FetchIncentivize until the next "available" or
        /// "fetch_failed" state.
        /// </summary>
        private UnityEvent m_Incentivize_OnFetchSuccessfully;
        private UnityEvent m_Incentivize_OnFetchFailed;

        /// <summary>
        /// Show callbacks are held only from ShowIncentivized until the next result state.
        /// </summary>
        private UnityEvent m_Incentivize_OnResultComplete;
        private UnityEvent m_Incentivize_OnResultInComplete;

        /// <summary>
        /// Clears both fetch callbacks together so that neither fires for a later, unrelated fetch.
        /// </summary>
        private void ResetIncentivize_FetchEvents()
        {
            m_Incentivize_OnFetchSuccessfully = null;
            m_Incentivize_OnFetchFailed = null;
        }

        private void ResetIncentivize_ResultEvents()
        {
            m_Incentivize_OnResultComplete = null;
            m_Incentivize_OnResultInComplete = null;
        }

        public void Init()
        {
            CurentLowLevelAds = new LowLevelAdsAndroid();

            if (CurentLowLevelAds != null)
            {
                CurentLowLevelAds.Init();
            }

            Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

            // The mediation test suite is opened only in development builds.
            if (UnityEngine.Debug.isDebugBuild)
            {
                Heyzap.HeyzapAds.ShowMediationTestSuite();
            }

            // Routes every incentivized-ad state change through OnIncentivize, which is what makes
            // the stored callbacks fire.
            Heyzap.HZIncentivizedAd.AdDisplayListener listener = OnIncentivize;
            Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
        }

        public void Update()
        {
        }

        public void Deinit()
        {
            if (CurentLowLevelAds != null)
            {
                CurentLowLevelAds.Deinit();
            }
        }

        void OnIncentivize(string adState, string adTag)
        {
            // Only the result and fetch states act; the other states listed here, and any unlisted
            // string, have no effect.
            switch (adState)
            {
                case "incentivized_result_complete":
                    {
                        if (m_Incentivize_OnResultComplete != null)
                        {
                            m_Incentivize_OnResultComplete.Invoke();
                        }

                        // Both result callbacks are dropped after either one fires, so each
                        // ShowIncentivized call gets at most one result.
                        ResetIncentivize_ResultEvents();
                        break;
                    }

                case "incentivized_result_incomplete":
                    {
                        if (m_Incentivize_OnResultInComplete != null)
                        {
                            m_Incentivize_OnResultInComplete.Invoke();
                        }

                        ResetIncentivize_ResultEvents();
                        break;
                    }


                case "show":

                    break;

                case "hide":

                    break;

                case "click":

                    break;

                case "failed":

                    break;

                // "available" is treated as fetch success, and both fetch callbacks are then
                // cleared.
                case "available":
                    {
                        if (m_Incentivize_OnFetchSuccessfully != null)
                        {
                            m_Incentivize_OnFetchSuccessfully.Invoke();
                        }
                        ResetIncentivize_FetchEvents();

                        break;
                    }
                case "fetch_failed":
                    {
                        if (m_Incentivize_OnFetchFailed != null)
                        {
                            m_Incentivize_OnFetchFailed.Invoke();
                        }
                        ResetIncentivize_FetchEvents();

                        break;
                    }
                case "audio_starting":

                    break;
                case "audio_finished":

                    break;
            }
        }

        public void FetchInterstitial()
        {
            Heyzap.HZInterstitialAd.Fetch();
        }

        public bool IsInterstitialAvailable()
        {
            return Heyzap.HZInterstitialAd.IsAvailable();
        }

        public void ShowInterstitial()
        {
            Heyzap.HZInterstitialAd.Show();
        }


        /// <summary>
        /// Either callback may be null, and a null one is skipped when its state arrives. A second
        /// call before the first finishes replaces the stored callbacks.
        /// </summary>
        public void FetchIncentivize(UnityEvent onFetchSuccessfully = null, UnityEvent onFetchFailed = null)
        {
            m_Incentivize_OnFetchSuccessfully = onFetchSuccessfully;
            m_Incentivize_OnFetchFailed = onFetchFailed;
            Heyzap.HZIncentivizedAd.Fetch();
        }

        public bool IsIncentivizeAvailable()
        {
            return Heyzap.HZIncentivizedAd.IsAvailable();
        }

        /// <summary>
        /// The callbacks are stored before Show is called, so they are in place for the result
        /// state that OnIncentivize later receives.
        /// </summary>
        public void ShowIncentivized(UnityEvent OnResultComplete = null, UnityEvent OnResultInComplete = null)
        {
            m_Incentivize_OnResultInComplete = OnResultInComplete;
            m_Incentivize_OnResultComplete = OnResultComplete;
            Heyzap.HZIncentivizedAd.Show();
        }

        public bool IsVideoAvailable()
        {
            return Heyzap.HZVideoAd.IsAvailable();
        }

        public void ShowVideo()
        {
            Heyzap.HZVideoAd.Show();
        }
        public void FetchVideo()
        {
            Heyzap.HZVideoAd.Fetch();
        }
    }
}
