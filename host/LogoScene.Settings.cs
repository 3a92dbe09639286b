/// <summary>
/// The analytics integration object, kept with the managers for the whole game.
/// </summary>
public static partial class LogoScene
{
    static partial void AddSettingsManagers()
    {
        Kept<UnityAnalyticsIntegration>("UnityAnalyticsIntegration");
    }
}
