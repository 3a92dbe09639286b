using UnityEngine;
using Xunit;

public class FirstRunTest : GameTest
{
    static FirstRunScript StartOverlay()
    {
        FirstRunScript firstRun = null;
        Engine.Deferred(() =>
        {
            firstRun = Wiring.Add<FirstRunScript>(null, "FirstRun");
            firstRun.overlay = Wiring.Child(firstRun.transform, "Overlay");
            firstRun.statesObject = new[]
            {
                Wiring.Child(firstRun.overlay.transform, "ConnectFacebook"),
                Wiring.Child(firstRun.overlay.transform, "AgeVerify"),
                Wiring.Child(firstRun.overlay.transform, "InApp"),
            };
        });
        Engine.Frame();
        return firstRun;
    }

    [Fact]
    public void ThreePressesStepThePanelsSaveAndHideTheOverlayForGood()
    {
        FirstRunScript firstRun = StartOverlay();
        firstRun.MainSwitch();
        Assert.True(firstRun.statesObject[1].activeSelf);
        Assert.False(firstRun.statesObject[0].activeSelf);
        firstRun.MainSwitch();
        Assert.True(firstRun.statesObject[2].activeSelf);
        firstRun.MainSwitch();
        Assert.False(firstRun.overlay.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstRun"));

        Restart();
        Assert.False(StartOverlay().overlay.activeSelf);
    }
}
