/*
 * Deletes the FirstRun flag before the restart so the first-run overlay appears, then steps
 * through its three panels with Continue. The chosen age is saved as it is set, the flag is saved
 * at the end, and after a restart the overlay does not appear again.
 */
using UnityEngine;
using Xunit;

public class FirstRunTest : GameTest
{
    [Fact]
    public void ThreeContinuesStepThePanelsTheAgeIsSavedAndTheOverlayStaysHiddenAfterARestart()
    {
        LaunchOnTheMap(() => PlayerPrefs.DeleteKey("FirstRun"));
        Assert.Contains("FirstRun/Overlay/ConnectFacebook/Continue", Do("screen"));
        Do("click FirstRun/Overlay/ConnectFacebook/Continue");
        // The age panel's Continue is not shown before an age has been chosen.
        Assert.DoesNotContain("AgeVerify/Continue", Do("screen"));
        Do("click FirstRun/Overlay/AgeVerify/TensUp");
        Do("click FirstRun/Overlay/AgeVerify/TensUp");
        Do("click FirstRun/Overlay/AgeVerify/UnitsDown");
        Do("click FirstRun/Overlay/AgeVerify/UnitsUp");
        string screen = Do("screen");
        Assert.Contains("AgeVerify/Tens: \"2\"", screen);
        Assert.Contains("AgeVerify/Units: \"1\"", screen);
        // The age is saved as the buttons are pressed, tens 2 and units 1 giving 21.
        Assert.Equal(21, PlayerPrefs.GetInt("Age"));

        Do("click FirstRun/Overlay/AgeVerify/Continue");
        Assert.Contains("FirstRun/Overlay/InApp", Do("screen"));
        Do("click FirstRun/Overlay/InApp/Continue");
        Assert.DoesNotContain("FirstRun/", Do("screen"));
        // The last Continue saves the flag that keeps the overlay hidden on later launches.
        Assert.Equal(1, PlayerPrefs.GetInt("FirstRun"));

        Restart();
        Launch(6);
        Assert.DoesNotContain("FirstRun/", Do("screen"));
    }
}
