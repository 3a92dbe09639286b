// Stand-in support for the SDKs (Unibill, Facebook, I2 Localization, Unity Ads, ObjectPool): the engine reset brings
// their static state back to a fresh start, as a new run of the app would have it.
namespace UnityEngine
{
    public static partial class Engine
    {
        static partial void ResetSdks()
        {
            Unibiller.Reset();
            Facebook.Unity.FB.Reset();
            I2.Loc.LocalizationManager.Reset();
            Advertisements.Advertisement.Reset();
            ObjectPool.Reset();
        }
    }
}
