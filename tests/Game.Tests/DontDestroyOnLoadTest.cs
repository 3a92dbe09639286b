/*
 * Checks that objects carrying DontDestroyOnLoad outlive a scene load, while one that requires
 * children but has none is destroyed with the scene, as is a plain object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DontDestroyOnLoadTest : GameTest
{
    [Fact]
    public void KeptObjectsSurviveALoadUnlessTheyMustHaveChildrenAndHaveNone()
    {
        // Both scenes are registered with empty builders, so LoadScene has targets and nothing
        // else is created.
        SceneManager.Register("First", () => { });
        SceneManager.Register("Second", () => { });
        SceneManager.LoadScene("First");
        DontDestroyOnLoad kept = Wiring.Add<DontDestroyOnLoad>(null, "Kept");
        DontDestroyOnLoad empty = Wiring.Add<DontDestroyOnLoad>(null, "Empty");
        empty.onlyIfHasChildren = true;
        GameObject plain = new GameObject("Plain");
        // One frame passes before the load, so the components are live when the scene changes.
        Engine.Frame();

        SceneManager.LoadScene("Second");
        Engine.Frame();

        Assert.True(kept != null);
        // Unity's overloaded == treats a destroyed object as null.
        Assert.True(empty == null);
        Assert.True(plain == null);
    }
}
