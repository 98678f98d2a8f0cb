/*
 * Exercises the store popup, coin and gem purchases, and the rewarded ad button, starting from a
 * save that holds 7 gems and no coins. Purchase results come from UnityPurchasing.answerPaid and
 * the online state from Application.internetReachability. The tests set both themselves before the
 * actions they affect.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests {
    const string Player = "{\"tutorialStep\":7,\"currentMachine\":\"MACHINE_1\",\"currencies\":{\"GEM\":7},\"collectedToys\":[\"TOY_1\"],\"slots\":[{\"eggId\":\"EGG_COMMON\"},{}]}";

    [Fact]
    public void StoreButtonOpensTheStoreWithTheCoinItems() {
        TestScene.Load(Player);
        TestScene.Get<StoreButtonController>("Canvas/StoreButton").OnStoreButtonTap();
        Assert.True(TestScene.Popup("PopupStore").IsVisible());
        Assert.Equal("100 COIN", TestScene.Get<Text>("PopupManager/PopupStore/Coins/StoreItem/Amount").text);
        TestScene.Get<PopupStoreController>("PopupManager/PopupStore").OpenOfferWallPopUp();
        Assert.False(TestScene.Popup("PopupStore").IsVisible());
    }

    [Fact]
    public void GemItemsComeOnlyOnlineAndTheBigOneInTheSpecialList() {
        // Reachability is set before Load so the scene starts offline.
        Application.internetReachability = NetworkReachability.NotReachable;
        TestScene.Load(Player);
        Util.OpenStore();
        Host.Wait(0.05f);
        Assert.True(Host.Find("PopupManager/PopupStore/NoConnection").activeSelf);
        Assert.False(Host.Find("PopupManager/PopupStore/GemStore").activeSelf);
        // Offline, the gem list holds no items at all, rather than merely being hidden.
        Assert.Equal(0, Host.Find("PopupManager/PopupStore/GemStore/Gems").transform.childCount);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        TestScene.Get<PopupStoreController>("PopupManager/PopupStore").ButtonOnline();
        Assert.True(Host.Find("PopupManager/PopupStore/GemStore").activeSelf);
        Assert.False(Host.Find("PopupManager/PopupStore/NoConnection").activeSelf);
        Assert.Equal("50 GEM", TestScene.Get<Text>("PopupManager/PopupStore/GemStore/Gems/StoreItem/Amount").text);
        Assert.Equal("400 GEM", TestScene.Get<Text>("PopupManager/PopupStore/GemStore/Special/StoreItem/Amount").text);
    }

    [Fact]
    public void PurchasesMoveBalancesOnlyWhenPaid() {
        TestScene.Load(Player);
        var coinItem = TestScene.Get<StoreItemController>("PopupManager/PopupStore/Coins/StoreItem");
        coinItem.Buy();
        // The coin item is paid for in gems: the balance drops from 7 gems to 2 while coins rise
        // from 0 to 100.
        Assert.Equal(100, PlayerManager.Instance.GetCoins());
        Assert.True(PlayerManager.Instance.HasEnoughCurrency("GEM", 2) && !PlayerManager.Instance.HasEnoughCurrency("GEM", 3));
        // With only 2 gems the second buy changes nothing, and coins stay at 100.
        coinItem.Buy();
        Assert.Equal(100, PlayerManager.Instance.GetCoins());
        var gemItem = TestScene.Get<StoreItemController>("PopupManager/PopupStore/GemStore/Gems/StoreItem");
        // An unpaid purchase leaves the gem balance at 2.
        gemItem.Buy();
        Assert.False(PlayerManager.Instance.HasEnoughCurrency("GEM", 3));
        UnityPurchasing.answerPaid = true;
        gemItem.Buy();
        // The flag is cleared right away so that later buys are unpaid again.
        UnityPurchasing.answerPaid = false;
        // 2 gems plus the paid 50 gives 52.
        Assert.True(PlayerManager.Instance.HasEnoughCurrency("GEM", 52));
        Assert.True(TestScene.Popup("PopupGetGem").IsVisible());
        Assert.Equal("50", TestScene.Get<Text>("PopupManager/PopupGetGem/Amount").text);
        Assert.Equal("GemIcon", Host.Find("PopupManager/PopupGetGem/Icon").transform.GetChild(0).name);
    }

    [Fact]
    public void AdButtonShowsItsCoinsAndGivesThemAfterTheAd() {
        TestScene.Load(Player);
        // The ad button's container is expected only after about five seconds.
        Host.Wait(5.1f);
        Assert.True(Host.Find("Canvas/AdButton/Container").activeSelf);
        Assert.Equal("12", TestScene.Get<Text>("Canvas/AdButton/Container/Coins").text);
        TestScene.Get<StaticAdButtonController>("Canvas/AdButton").OnStaticAdButtonTap();
        Assert.True(TestScene.Popup("PopupConfirmAdWatch").IsVisible());
        TestScene.Get<PopupConfirmAdWatchController>("PopupManager/PopupConfirmAdWatch").Confirm();
        // The save has no coins, so the balance equals the ad's 12-coin reward.
        Assert.Equal(12, PlayerManager.Instance.GetCoins());
        Assert.False(TestScene.Popup("PopupConfirmAdWatch").IsVisible());
    }

    [Fact]
    public void AdButtonStaysHiddenDuringTheTutorial() {
        // Only the tutorial step changes, from 7 to 3, and after the same wait the button stays
        // hidden.
        TestScene.Load(Player.Replace("\"tutorialStep\":7", "\"tutorialStep\":3"));
        Host.Wait(5.1f);
        Assert.False(Host.Find("Canvas/AdButton/Container").activeSelf);
    }
}
