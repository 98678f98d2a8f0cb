/*
 * Runs the game's core scripts in a scene loaded from a save with one toy, five gems and free
 * coins due 1.2 s after the constructor runs. Each test drives frames with Host.Wait and checks
 * popups, timers, the rate-us flow and the player's currencies through scene objects found by path
 * and the PlayerManager singleton.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CoreTests {
    /// <summary>
    /// nextFreeCoins is written in round-trip format 1.2 s ahead, so the free-coins countdown ends
    /// within a test.
    /// </summary>
    public CoreTests() => TestScene.Load("{\"currentMachine\":\"MACHINE_1\",\"currencies\":{\"GEM\":5},\"collectedToys\":[\"TOY_1\"],\"nextFreeCoins\":\"" + DateTime.Now.AddSeconds(1.2).ToString("o") + "\"}");

    [Fact]
    public void SceneToggledChildFollowsTheActiveScene() {
        Host.Wait(0.05f);
        Assert.True(Host.Find("Canvas/SceneBadge/Badge").activeSelf);
        SceneManager.LoadScene("Other");
        Host.Wait(0.05f);
        Assert.False(Host.Find("Canvas/SceneBadge/Badge").activeSelf);
    }

    [Fact]
    public void PopupFadesAndGrowsInThenShrinksOutAndTells() {
        PopupBaseController settings = TestScene.Popup("PopupSettings");
        bool? told = null;
        Action<bool, GameObject> listener = (shown, popup) => told = shown;
        PopupBaseController.OnPopupToggling += listener;
        settings.ShowPopup();
        settings.GetComponent<PopupAnimationsBehaviour>().Show();
        // Overlay alpha is still 0 before any frame; 0.3 s later it has faded to 0.8 and the panel
        // has grown to full scale.
        Assert.Equal(0, TestScene.Get<CanvasGroup>("PopupManager/PopupSettings/Overlay").alpha);
        Host.Wait(0.3f);
        Assert.Equal(0.8f, TestScene.Get<CanvasGroup>("PopupManager/PopupSettings/Overlay").alpha, 3);
        Assert.Equal(1, Host.Find("PopupManager/PopupSettings/Panel").transform.localScale.x, 3);
        settings.ToggleVisibility();
        Assert.False(settings.IsVisible());
        Assert.True(settings.gameObject.activeSelf);
        // told is still true right after hiding starts; the false report comes only once the
        // shrink has ended, after the wait.
        Assert.True(told);
        Host.Wait(0.3f);
        // Removed before the asserts so the static event keeps no listener from this test even if
        // one of them fails.
        PopupBaseController.OnPopupToggling -= listener;
        Assert.False(settings.gameObject.activeSelf);
        Assert.Equal(0, Host.Find("PopupManager/PopupSettings/Panel").transform.localScale.x, 3);
        Assert.False(told);
    }

    [Fact]
    public void TimerCountsDownAndTellsZeroOnceOrNeverWhenStopped() {
        var timer = TestScene.Get<TimerBehaviour>("Canvas/Timer");
        int zeros = 0;
        timer.OnTimerReachedZero += () => zeros++;
        timer.StartCountdown(DateTime.Now.AddSeconds(1.4), 2);
        Host.Wait(0.1f);
        Assert.Equal("00:00:01", TestScene.Get<Text>("Canvas/Timer/Time").text);
        Assert.InRange(TestScene.Get<Image>("Canvas/Timer/Fill").fillAmount, 0.4f, 0.6f);
        Host.Wait(1.6f);
        // The 1.4 s countdown passed zero during 1.7 s of frames and reported it once.
        Assert.Equal(1, zeros);
        Assert.Equal("", TestScene.Get<Text>("Canvas/Timer/Time").text);
        timer.StartCountdown(DateTime.Now.AddHours(1));
        // ForceFinish reports zero although an hour remains, while StopTimer, below, keeps the
        // count at two.
        timer.ForceFinish();
        Host.Wait(0.6f);
        Assert.Equal(2, zeros);
        timer.StartCountdown(DateTime.Now.AddSeconds(0.3));
        timer.StopTimer();
        Host.Wait(0.6f);
        Assert.Equal(2, zeros);
    }

    [Fact]
    public void ButtonsOpenAndCloseTheirPopups() {
        Host.Wait(0.05f);
        TestScene.Get<SettingsController>("Canvas/SettingsButton").OpenSettings();
        Assert.True(TestScene.Popup("PopupSettings").IsVisible());
        TestScene.Get<SettingsController>("Canvas/SettingsButton").OpenSettings();
        Assert.False(TestScene.Popup("PopupSettings").IsVisible());
        TestScene.Get<ResetMachineButtonController>("Canvas/ResetMachineButton").OnButtonTap();
        Assert.True(TestScene.Popup("PopupResetMachine").IsVisible());
        // Settings was closed by the second tap, so only the reset popup is counted.
        Assert.Equal(1, PopupManager.Instance.GetOpenPopupsAmount());
    }

    [Fact]
    public void RateUsShowsTheStoreButtonAndMarksTheProfile() {
        TestScene.Popup("PopupRateUs").ShowPopup();
        Assert.True(Host.Find("PopupManager/PopupRateUs/Android").activeSelf);
        Assert.False(Host.Find("PopupManager/PopupRateUs/Amazon").activeSelf);
        TestScene.Get<RateUsPopupController>("PopupManager/PopupRateUs").RateUs();
        Assert.False(TestScene.Popup("PopupRateUs").IsVisible());
        Assert.Contains("\"ratedUs\":true", File.ReadAllText(Path.Combine(Application.persistentDataPath, "player.json")));
    }

    [Fact]
    public void RateUsShowsTheAmazonButtonOnAmazon() {
        // Set before reloading Main so the popup picks its store button on show, and put back
        // before the asserts since the field is static.
        Application.installerName = "com.amazon.venezia";
        SceneManager.LoadScene("Main");
        TestScene.Popup("PopupRateUs").ShowPopup();
        Assert.Contains("amazon", Util.GetStoreUrl());
        Application.installerName = "com.android.vending";
        Assert.True(Host.Find("PopupManager/PopupRateUs/Amazon").activeSelf);
        Assert.False(Host.Find("PopupManager/PopupRateUs/Android").activeSelf);
    }

    [Fact]
    public void FreeCoinsIndicatorShowsAtZero() {
        int zeros = 0;
        TestScene.Get<TimerBehaviour>("Canvas/FreeCoins").OnTimerReachedZero += () => zeros++;
        TestScene.Get<ToyCoinsPrizeNotificationController>("Canvas/FreeCoins").Init();
        Host.Wait(0.1f);
        // About 1.1 s remain of the 1.2 s set in the constructor, shown as 00:00:01.
        Assert.Equal("00:00:01", TestScene.Get<Text>("Canvas/FreeCoins/Countdown").text);
        Assert.False(Host.Find("Canvas/FreeCoins/Prize").activeSelf);
        Host.Wait(1.5f);
        Assert.True(Host.Find("Canvas/FreeCoins/Prize").activeSelf);
        Assert.Equal(1, zeros);
        TestScene.Get<ToyCoinsPrizeNotificationController>("Canvas/FreeCoins").HideIndicator();
        Assert.False(Host.Find("Canvas/FreeCoins/Prize").activeSelf);
    }

    [Fact]
    public void SaveIsReadBackAndGemsAreNotSpentWhenShort() {
        Assert.Equal(new[] { "TOY_1" }, PlayerManager.Instance.GetCollectedToys());
        Assert.False(PlayerManager.Instance.SpendGems(6));
        PlayerManager.Instance.GiveInGameCurrency("COIN", 50, 6);
        Assert.Equal(0, PlayerManager.Instance.GetCoins());
        Assert.True(PlayerManager.Instance.SpendGems(5));
        PlayerManager.Instance.LoadPlayer();
        // After reloading the save no gem is left, so spending the five was saved.
        Assert.False(PlayerManager.Instance.HasEnoughCurrency("GEM", 1));
    }
}
