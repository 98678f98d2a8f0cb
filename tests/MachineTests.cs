/*
 * Exercises the claw machine's reset timer and tutorial egg, starting from a save whose MACHINE_1
 * reset time lies a chosen number of seconds away. Tests close the story popup or raise a
 * moving-phase entity by hand. They then read item counts, bubble text, timer labels and
 * daily-task counts.
 */
using System;
using System.Linq;
using Entitas;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class MachineTests {
    /// <summary>
    /// A negative resetInSeconds puts the reset time in the past, as the -5 test below uses.
    /// </summary>
    static string Player(int step, double resetInSeconds) =>
        "{\"tutorialStep\":" + step + ",\"currentMachine\":\"MACHINE_1\",\"machineResetTimes\":{\"MACHINE_1\":\"" + DateTime.Now.AddSeconds(resetInSeconds).ToString("o") + "\"}}";

    static void CloseStoryPopup() {
        var popup = TestScene.Get<PopupTutorialController>("PopupManager/PopupTutorial");
        // Showing the popup before toggling it makes the toggle a close, and at step 0 that close
        // is what places the tutorial egg.
        popup.ShowPopup();
        popup.ToggleVisibility();
    }

    static void MovingPhase() {
        // Flags a new Entitas entity as a moving phase, and the assertions after each call expect
        // the game's reaction to have run by the end of the zero wait.
        Contexts.sharedInstance.game.CreateEntity().IsMovingPhase(true);
        Host.Wait(0);
    }

    [Fact]
    public void ClosingTheStoryPutsTheTutorialEggInTheMachine() {
        TestScene.Load(Player(0, 60));
        CloseStoryPopup();
        Assert.Equal("EGG_TUTORIAL", ItemsHelper.GetItems().Single().GetComponent<ItemComponent>().egg.id);
        Assert.Equal("tutorial_step step=TUTORIAL_STORY_POPUP_CLOSE", Analytics.events.Last());
        Assert.Equal("Look, an egg fell into the machine!", TestScene.Get<Text>("Clawbert/Bubble").text);
    }

    [Fact]
    public void NoTutorialEggAfterStepTwo() {
        TestScene.Load(Player(3, 60));
        CloseStoryPopup();
        Assert.Empty(ItemsHelper.GetItems());
    }

    [Fact]
    public void MachineResetsAtZeroThenCountsDownAgain() {
        TestScene.Load(Player(7, 1));
        Assert.Equal("00:00:00", TestScene.Get<Text>("Canvas/ResetMachineTimer/Timer/Time").text);
        Host.Wait(1.2f);
        Assert.Equal("Resetting...", TestScene.Get<Text>("Canvas/ResetMachineTimer/Timer/Time").text);
        Assert.False(TestScene.Get<Button>("Canvas/ResetMachineButton").enabled);
        Assert.Equal(1, PlayerManager.Instance.player.machineResets);
        // One reset has happened, and it refilled the machine with three items.
        Assert.Equal(3, ItemsHelper.GetItems().Count);
        Host.Wait(3.6f);
        Assert.True(TestScene.Get<Button>("Canvas/ResetMachineButton").enabled);
        // Only the first seven characters are compared, so a new countdown anywhere from 50 to 59
        // seconds matches.
        Assert.Equal("00:00:5", TestScene.Get<Text>("Canvas/ResetMachineTimer/Timer/Time").text.Substring(0, 7));
    }

    [Fact]
    public void PastResetTimeResetsAtStartAndMovingPhasesThenOnlyResetTheIndicator() {
        TestScene.Load(Player(7, -5));
        Assert.Equal(1, PlayerManager.Instance.player.machineResets);
        // Emptying the machine here, unlike in the step-6 test below, leaves the no-more-content
        // animator off and adds no daily task.
        ItemsHelper.GetItems().ForEach(item => item.Destroy());
        MovingPhase();
        Assert.False(TestScene.Get<Animator>("Canvas/ResetMachineTimer/NoMoreContent").enabled);
        Assert.Empty(PlayerManager.Instance.player.dailyTasks);
    }

    [Fact]
    public void MovingPhaseShowsTheEmptyMachineTheLastItemAndTheTutorialArrow() {
        TestScene.Load(Player(6, 60));
        ItemsHelper.CreateEgg(new Egg(), Contexts.sharedInstance.game);
        MovingPhase();
        Assert.Equal("One left! Take it, or reset the machine.", TestScene.Get<Text>("Clawbert/Bubble").text);
        Assert.True(Host.Find("Canvas/ResetMachineTimer/TutorialArrow").activeSelf);
        ItemsHelper.GetItems().Single().Destroy();
        MovingPhase();
        Assert.True(TestScene.Get<Animator>("Canvas/ResetMachineTimer/NoMoreContent").enabled);
        Assert.Equal(1, PlayerManager.Instance.player.dailyTasks["TASK_CLEAR"]);
    }
}
