/*
 * Empty Init and Deinit satisfy ILowLevelAds, so calling them does nothing.
 */
namespace GameSDK
{
    public class LowLevelAdsAndroid : ILowLevelAds
    {
        #region ILowLevelAds implementation

        public void Deinit()
        {

        }

        public void Init()
        {

        }

        #endregion
    }
}
