/*
 * Lifecycle pair for an ads backend: set up with Init, torn down with Deinit.
 */
namespace GameSDK
{
    public interface ILowLevelAds
    {
        void Init();
        void Deinit();
    }
}
