/*
 * Init, Update and Deinit hooks shared by every SDK module.
 */
namespace GameSDK
{
    public interface ISDKModule
    {
        void Init();
        void Update();
        void Deinit();
    }
}
