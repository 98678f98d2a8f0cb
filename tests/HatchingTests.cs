/*
 * Exercises the egg speed-up popup opened by tapping a slot: its preview, coin price and boost
 * buttons, paying with enough or too few coins, and a boost that shortens the hatch. Each test
 * first writes a save through Load, so the slot contents, coins and tutorial step are fixed before
 * the scene starts. It then calls the popup and slot controllers directly rather than going
 * through input.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HatchingTests {
    /// <summary>
    /// Builds a save with a hatching common egg in slot 0, an empty slot 1 and two BOOST_TIME, and
    /// writes the end time in the round-trip "o" format. For example, Load(7, 30, 30) gives step 7,
    /// 30 coins and an egg that ends 30 s from now.
    /// </summary>
    static void Load(int step, int coins, double hatchInSeconds) => TestScene.Load("{\"tutorialStep\":" + step + ",\"currentMachine\":\"MACHINE_1\",\"currencies\":{\"COIN\":" + coins +
        ",\"BOOST_TIME\":2},\"unlockables\":[\"BOOST_TIME\"],\"collectedToys\":[\"TOY_1\",\"TOY_2\"],\"slots\":[{\"eggId\":\"EGG_COMMON\",\"hatchEnd\":\"" + DateTime.Now.AddSeconds(hatchInSeconds).ToString("o") + "\"},{}]}");

    static PopupSpeedUpEggHatchingController Popup => TestScene.Get<PopupSpeedUpEggHatchingController>("PopupManager/PopupSpeedUpEggHatching");

    static string Price => TestScene.Get<Text>("PopupManager/PopupSpeedUpEggHatching/Pay/Price").text;

    [Fact]
    public void SlotShowsItsEggsPreviewDescriptionCostAndBoostsOrOnlyTheBoostsWhenEmpty() {
        Load(7, 30, 30);
        TestScene.Get<SlotButtonController>("Canvas/Slots/Slot0").OnSlotTap();
        Assert.True(Popup.IsVisible());
        Assert.Equal("A common egg: a common toy inside.", TestScene.Get<Text>("PopupManager/PopupSpeedUpEggHatching/Description").text);
        // With 30 s left the expected price is 11 coins, the same amount the paying test below
        // takes from 30 coins.
        Assert.Equal("11", Price);
        Assert.NotNull(Host.Find("PopupManager/PopupSpeedUpEggHatching/Egg/EggItem"));
        Assert.True(TestScene.Get<Button>("PopupManager/PopupSpeedUpEggHatching/BoostButtons/BOOST_TIME").enabled);
        Assert.False(TestScene.Get<Button>("PopupManager/PopupSpeedUpEggHatching/BoostButtons/BOOST_HALF").enabled);
        Assert.False(Host.Find("PopupManager/PopupSpeedUpEggHatching/ArrowContent").activeSelf);
        Popup.ClosePopup();
        TestScene.Get<SlotButtonController>("Canvas/Slots/Slot1").OnSlotTap();
        Assert.True(Popup.IsVisible());
        Assert.False(Host.Find("PopupManager/PopupSpeedUpEggHatching/Pay").activeSelf);
        Assert.True(Host.Find("PopupManager/PopupSpeedUpEggHatching/BoostButtons").activeSelf);
        // No assertion follows, so this call only has to return without throwing on the empty
        // slot.
        Popup.ApplyBoost(Boost.GetAllBoosts()[0]);
    }

    [Fact]
    public void PayingHatchesTheEggAndAdvancesTutorialStepFiveOnce() {
        Load(5, 30, 30);
        TestScene.Get<SlotButtonController>("Canvas/Slots/Slot0").OnSlotTap();
        Assert.True(Host.Find("PopupManager/PopupSpeedUpEggHatching/ArrowContent").activeSelf);
        Popup.OnOpenWithCoinsTap();
        // 30 coins minus the 11-coin price leaves 19.
        Assert.Equal(19, PlayerManager.Instance.GetCoins());
        Assert.Equal(6, PlayerManager.Instance.GetTutorialStep());
        Assert.True(PlayerManager.Instance.player.slots[0].hatchEnd <= DateTime.Now);
        Assert.False(Popup.IsVisible());
        // Reading 19 again after reloading the save shows that the spend was stored, not just held
        // in memory.
        PlayerManager.Instance.LoadPlayer();
        Assert.Equal(19, PlayerManager.Instance.GetCoins());
    }

    [Fact]
    public void TooFewCoinsOpenTheStoreAndSpendNothing() {
        Load(7, 5, 30);
        TestScene.Get<SlotButtonController>("Canvas/Slots/Slot0").OnSlotTap();
        // Five coins are fewer than the 11-coin price, so the balance stays at 5 and the store
        // opens instead.
        Popup.OnOpenWithCoinsTap();
        Assert.Equal(5, PlayerManager.Instance.GetCoins());
        Assert.True(TestScene.Popup("PopupStore").IsVisible());
    }

    [Fact]
    public void BoostLowersTheCostAndThePreviewAtZeroClosesThePopup() {
        Load(7, 30, 2.4);
        TestScene.Get<SlotButtonController>("Canvas/Slots/Slot0").OnSlotTap();
        TestScene.Get<BoostController>("PopupManager/PopupSpeedUpEggHatching/BoostButtons/BOOST_TIME").OnBoostTap();
        Assert.Equal("1", Price);
        Host.Wait(0);
        Assert.True(Host.Find("PopupManager/PopupSpeedUpEggHatching/Egg/EggItem/Boosts/BOOST_TIME").activeSelf);
        Assert.False(TestScene.Get<Button>("PopupManager/PopupSpeedUpEggHatching/BoostButtons/BOOST_TIME").enabled);
        Assert.False(PlayerManager.Instance.HasEnoughCurrency("BOOST_TIME", 2));
        // Without the boost, 2.4 s would still remain after this 1.8 s wait, so the popup closing
        // shows that the boost cut the remaining time.
        Host.Wait(1.8f);
        Assert.False(Popup.IsVisible());
    }
}
