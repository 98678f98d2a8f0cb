/*
 * Exercises world unlocking, the puzzle gallery, world and task toasts, and the popups for
 * unlocked boosts. Every test starts from a scene loaded in the constructor with 25 gems, two
 * collected toys and only MACHINE_1 unlocked. xUnit builds a new instance for each test, so each
 * one gets its own load. Collecting toys through PlayerManager produces the toasts, badges and
 * boost popups that the tests then read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests {
    const string Player = "{\"tutorialStep\":7,\"currentMachine\":\"MACHINE_1\",\"currencies\":{\"GEM\":25},\"collectedToys\":[\"TOY_1\",\"TOY_2\"],\"unlockedMachines\":[\"MACHINE_1\"]}";

    public WorldTests() => TestScene.Load(Player);

    [Fact]
    public void LockedWorldIsBoughtWithGemsOrSendsToTheStore() {
        var popup = TestScene.Get<PopupWorldLockedController>("PopupManager/PopupWorldLocked");
        popup.Init("MACHINE_2");
        Assert.Equal("Ocean Machine is locked: collect 5 toys to play in Ocean Machine.", TestScene.Get<Text>("PopupManager/PopupWorldLocked/Description").text);
        Assert.False(Host.Find("PopupManager/PopupWorldLocked/Gotcha").activeSelf);
        // MACHINE_2 costs 20 gems here: the balance drops from 25 to 5, which the check below
        // confirms with 5 but not 6.
        popup.UnlockWorld();
        Assert.True(PlayerManager.Instance.IsMachineUnlocked("MACHINE_2"));
        Assert.True(PlayerManager.Instance.HasEnoughCurrency("GEM", 5) && !PlayerManager.Instance.HasEnoughCurrency("GEM", 6));
        Assert.False(Host.Find("CanvasBottom/WorldSelectUI/Locked").activeSelf);
        Assert.False(popup.IsVisible());
        popup.Init("MACHINE_2");
        // With 5 gems left the second purchase fails, and the store opens instead.
        popup.UnlockWorld();
        Assert.True(TestScene.Popup("PopupStore").IsVisible());
    }

    [Fact]
    public void WorldNotForSaleShowsOnlyTheAcknowledgeButton() {
        TestScene.Get<PopupWorldLockedController>("PopupManager/PopupWorldLocked").Init("MACHINE_3");
        Assert.True(Host.Find("PopupManager/PopupWorldLocked/Gotcha").activeSelf);
        Assert.False(Host.Find("PopupManager/PopupWorldLocked/Buy").activeSelf);
    }

    [Fact]
    public void PuzzleButtonOpensTheGalleryOnceEnoughToysAreCollected() {
        var button = TestScene.Get<PuzzleButtonController>("Canvas/PuzzleButton");
        Assert.False(TestScene.Get<Button>("Canvas/PuzzleButton").enabled);
        // With two toys the button is disabled and opening it does nothing; the third toy enables
        // it.
        button.OpenPopup();
        Assert.False(TestScene.Popup("PopupPuzzleGallery").IsVisible());
        PlayerManager.Instance.CollectToy("TOY_3");
        Assert.True(TestScene.Get<Button>("Canvas/PuzzleButton").enabled);
        Assert.True(Host.Find("Canvas/PuzzleButton/Enabled").activeSelf);
        button.OpenPopup();
        Assert.True(TestScene.Popup("PopupPuzzleGallery").IsVisible());
        Assert.Equal("Puzzle 1: 1 of 2 pieces", TestScene.Get<Text>("PopupManager/PopupPuzzleGallery/Pieces").text);
        // Opening the gallery clears the notify badge.
        Assert.False(Host.Find("Canvas/PuzzleButton/Notify").activeSelf);
    }

    [Fact]
    public void PageBadgeShowsForAGrantedPieceUntilSeen() {
        PlayerManager.Instance.CollectToy("TOY_3");
        Assert.True(Host.Find("PopupManager/PopupPuzzleGallery/Page1/New").activeSelf);
        Assert.False(Host.Find("PopupManager/PopupPuzzleGallery/Page2/New").activeSelf);
        // Showing page 1 of MACHINE_1 marks its new piece as seen and clears that page's badge.
        TestScene.Get<PopupPuzzleGalleryController>("PopupManager/PopupPuzzleGallery").Init("MACHINE_1", 1);
        Assert.False(Host.Find("PopupManager/PopupPuzzleGallery/Page1/New").activeSelf);
    }

    [Fact]
    public void WorldToastsShowOneAtATimeEachWithItsMachineAndASwipeDismisses() {
        PlayerManager.Instance.CollectToy("TOY_3");
        // With three toys collected, toasts appear one at a time, the next about 3 s after the
        // first.
        Host.Wait(0.3f);
        Assert.Equal("Ocean Machine: 3 of 5 toys", TestScene.Get<Text>("Canvas/Toasts/WorldToast/Text").text);
        Host.Wait(3f);
        Assert.Equal("Space Machine: 3 of 10 toys", TestScene.Get<Text>("Canvas/Toasts/WorldToast/Text").text);
        // A press at the origin and another 200 units along x, each followed by a wait, form the
        // swipe that hides the toast.
        Input.Press(Vector3.zero, false);
        Host.Wait(0);
        Input.Press(new Vector3(200, 0, 0), true);
        Host.Wait(0);
        Assert.False(Host.Find("Canvas/Toasts/WorldToast").activeSelf);
    }

    [Fact]
    public void TaskToastWaitsForPopupsAndTheTaskCompletesOnce() {
        var completed = new List<string>();
        // Gathering completions in a list lets the test count them, and two increases still
        // complete TASK_CLEAR only once.
        PlayerManager.Instance.OnCompletedDailyTask += completed.Add;
        TestScene.Popup("PopupCollectEgg").ShowPopup();
        PlayerManager.Instance.IncreaseDailyTaskWithType("CLEAR_MACHINE", 1);
        PlayerManager.Instance.IncreaseDailyTaskWithType("CLEAR_MACHINE", 1);
        Assert.Equal(new[] { "TASK_CLEAR" }, completed);
        Host.Wait(0.3f);
        // The toast is held back while the collect-egg popup is open and shows once that popup
        // hides.
        Assert.False(Host.Find("Canvas/Toasts/TaskToast").activeSelf);
        TestScene.Popup("PopupCollectEgg").HidePopup();
        Host.Wait(0.5f);
        Assert.Equal("Empty the machine", TestScene.Get<Text>("Canvas/Toasts/TaskToast/Text").text);
    }

    [Fact]
    public void EachReachedBoostIsGivenAndShownOnceInTurn() {
        // Four toys reach two boosts: the first appears after the collect-egg popup hides, and
        // each hide of the boost popup brings the next one.
        PlayerManager.Instance.CollectToy("TOY_3");
        PlayerManager.Instance.CollectToy("TOY_4");
        var collectEgg = TestScene.Popup("PopupCollectEgg");
        var boosts = TestScene.Get<PopupUnlockedBoostsController>("PopupManager/PopupUnlockedBoosts");
        collectEgg.ShowPopup();
        collectEgg.HidePopup();
        Host.Wait(0.3f);
        Assert.True(boosts.IsVisible());
        Assert.Equal("Hourglass", TestScene.Get<Text>("PopupManager/PopupUnlockedBoosts/Title").text);
        Assert.True(Host.Find("PopupManager/PopupUnlockedBoosts/Boosts/BOOST_TIME").activeSelf);
        Assert.True(PlayerManager.Instance.HasEnoughCurrency("BOOST_TIME", 2));
        boosts.HidePopup();
        Host.Wait(0.3f);
        Assert.Equal("Warm nest", TestScene.Get<Text>("PopupManager/PopupUnlockedBoosts/Title").text);
        boosts.HidePopup();
        Host.Wait(0.3f);
        // Showing and hiding the collect-egg popup again opens no boost popup, and BOOST_TIME
        // stays under 3, so each boost was given only once.
        collectEgg.ShowPopup();
        collectEgg.HidePopup();
        Host.Wait(0.3f);
        Assert.False(boosts.IsVisible());
        Assert.False(PlayerManager.Instance.HasEnoughCurrency("BOOST_TIME", 3));
    }

    [Fact]
    public void ABoostAlreadyUnlockedLetsTheNextOneShow() {
        // Adds BOOST_TIME to unlockables and reloads over the constructor's scene, so the first
        // popup skips Hourglass and shows Warm nest.
        TestScene.Load(Player.Replace("\"collectedToys\"", "\"unlockables\":[\"BOOST_TIME\"],\"collectedToys\""));
        PlayerManager.Instance.CollectToy("TOY_3");
        PlayerManager.Instance.CollectToy("TOY_4");
        TestScene.Popup("PopupCollectEgg").ShowPopup();
        TestScene.Popup("PopupCollectEgg").HidePopup();
        Host.Wait(0.3f);
        Assert.Equal("Warm nest", TestScene.Get<Text>("PopupManager/PopupUnlockedBoosts/Title").text);
    }
}
