/*
 * Checks the game's animation behaviours in the test scene by running real-time frames with
 * Host.Wait and reading scales, Z angles and active flags from objects found by path. Timings are
 * loose ranges or rounded values because Wait runs whole 10 ms frames and may overshoot the time
 * asked for.
 */
using UnityEngine;
using Xunit;

public class AnimationTests {
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly loaded scene.
    /// </summary>
    public AnimationTests() => TestScene.Load();

    [Fact]
    public void RotateAllTheTimeSpinsAtItsSpeed() {
        Transform spinner = Host.Find("Canvas/Spinner").transform;
        Host.Wait(0.5f);
        Assert.InRange(spinner.localEulerAngles.z, 30, 80);
    }

    [Fact]
    public void SpriteLifetimeRemovesItsObject() {
        GameObject sparkle = Host.Find("Canvas/Sparkle");
        Host.Wait(0.5f);
        Assert.True(sparkle != null);
        Host.Wait(0.7f);
        // The reference taken earlier now equals null through Unity's destroyed-object equality,
        // after 1.2 s of frames in all.
        Assert.True(sparkle == null);
        Assert.Null(Host.Find("Canvas/Sparkle"));
    }

    [Fact]
    public void TadaPopsInEachTimeItIsEnabled() {
        GameObject tada = Host.Find("Canvas/Tada");
        Assert.InRange(tada.transform.localScale.x, 0, 0.2f);
        Host.Wait(0.6f);
        Assert.Equal(1, tada.transform.localScale.x, 2);
        tada.SetActive(false);
        tada.SetActive(true);
        // Re-enabling resets the scale at once, before any frame runs.
        Assert.Equal(0, tada.transform.localScale.x);
        tada.GetComponent<TadaAnimationBehaviour>().TriggerTadaAnimation(true);
        Host.Wait(0.6f);
        Assert.Equal(0, tada.transform.localScale.x, 2);
    }

    [Fact]
    public void RotateAnimationTurnsInQuarterStepsUntilStopped() {
        Transform icon = Host.Find("Canvas/Loader/Icon").transform;
        Host.Wait(0.6f);
        // Precision 0 rounds to whole degrees; the angle goes negative, reaching -90 after 0.6 s
        // and -180 by 1.6 s.
        Assert.Equal(-90, icon.localEulerAngles.z, 0);
        Host.Wait(1f);
        Assert.Equal(-180, icon.localEulerAngles.z, 0);
        TestScene.Get<RotateAnimationBehaviour>("Canvas/Loader").StopRotation();
        Host.Wait(1f);
        Assert.Equal(-180, icon.localEulerAngles.z, 0);
        icon.parent.gameObject.SetActive(false);
        icon.parent.gameObject.SetActive(true);
        Host.Wait(0.6f);
        // A fresh enable starts the turning again from -180.
        Assert.NotEqual(-180, icon.localEulerAngles.z, 0);
    }

    [Fact]
    public void ToggleTextAnimatorSwitchesTexts() {
        var toggle = TestScene.Get<ToggleTextAnimator>("Canvas/SoundToggle");
        toggle.Toggle();
        Assert.False(Host.Find("Canvas/SoundToggle/On").activeSelf);
        Assert.True(Host.Find("Canvas/SoundToggle/Off").activeSelf);
        toggle.Toggle();
        Assert.True(Host.Find("Canvas/SoundToggle/On").activeSelf);
        Assert.False(Host.Find("Canvas/SoundToggle/Off").activeSelf);
    }

    [Fact]
    public void ToggleChildHidesAndShowsTheFirstChild() {
        var toggle = TestScene.Get<ToggleChildGameObjectBehaviour>("Canvas/MusicToggle");
        Assert.False(toggle.Toggle());
        Assert.False(Host.Find("Canvas/MusicToggle/Check").activeSelf);
        Assert.True(toggle.Toggle());
        Assert.True(Host.Find("Canvas/MusicToggle/Check").activeSelf);
    }
}
