/*
 * Fills the store and switches its premium section on and off with connectivity. AddItem places
 * each IAP item under coin, gem or special-gem content, and it adds non-coin items only while a
 * connection is ready. GoingOnline and ToggleVisibility show or hide the gem store and free gems
 * against a no-connection panel. When premium currency rises while storeItemBought is set, a popup
 * shows the gems received. OnDestroy removes both handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Jalvinix.Common;
using UnityEngine.Purchasing;

public class PopupStoreController : PopupBaseController {

    [SerializeField] GameObject StoreItemPrefab;
    [SerializeField] GameObject CoinContent;
    [SerializeField] GameObject GemContent;
    [SerializeField] GameObject GemStore;
    [SerializeField] GameObject GemSpecialContent;
    [SerializeField] GameObject ShowNoConnectionToInternet;
	[SerializeField] GameObject FreeGems;

	[HideInInspector]
    public IAP storeItemBought = null;

    /// <summary>
    /// Subscribes to connectivity changes only after initialization so the gem store follows online
    /// state, and to gem changes so a purchase shows the received gems.
    /// </summary>
    private IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }
        InitializationManager.Instance.OnGoingOnline += GoingOnline;
        PlayerManager.Instance.OnChangePremiumCurrency += ShowGemReceivedPopup;
    }

    public void ShowGemReceivedPopup(int newAmount, int oldAmount, bool enableSound = true) {
        // For example, 150 new and 100 old gives 50 gems shown with storeItemBought's prefab. A
        // drop, no change or a null storeItemBought shows nothing.
        int newGems = newAmount - oldAmount;
        if (newGems > 0 && storeItemBought != null) {
            PopupGetGemController pggc = PopupManager.Instance.GetPopup("PopupGetGem").GetComponent<PopupGetGemController>();
            pggc.Init(storeItemBought.givenPrefab, newGems);
            pggc.ShowPopup();
        }
    }

    public void ClearPremiumContentItems() {
        // The null checks let clearing run even when a content object isn't assigned.
        if (GemContent != null) { 
            Utils.RemoveAllChildren(GemContent.transform);
        }

        if (GemSpecialContent != null) { 
            Utils.RemoveAllChildren(GemSpecialContent.transform);
        }
    }

    public void AddItem(IAP item) {
        Transform parentContent = null;
        // Coin items are placed whatever the connection state. Offline, every other item is
        // skipped.
        if (item.givenType == Currencies.COIN.ToString()) {
            parentContent = CoinContent.transform;
        } else {
            if (InitializationManager.Instance.IsConnectionReady(true)) {
                // The "gem_29_99" id always goes to the special content. Other gem-type items go
                // to GemContent, and any other type while online gets no parent and is not
                // created.
                if (item.givenType == Currencies.GEM.ToString() && item.id != "gem_29_99") {
                    parentContent = GemContent.transform;
                } else if (item.id == "gem_29_99") {
                    parentContent = GemSpecialContent.transform;
                }
            }
        }

        if (parentContent != null) {
            GameObject storeItem = AssetHelper.InstantiateAsset(item.itemPrefab, parentContent);
            // Passes this store so the item can call back into it.
            storeItem.GetComponent<StoreItemController>().Init(item, this);
        }
    }

    public void HidePremiumStore() {
        GemStore.SetActive(false);
		FreeGems.SetActive(false);
        ShowNoConnectionToInternet.SetActive(true);
    }

    public void ShowPremiumStore() {
        GemStore.SetActive(true);
		FreeGems.SetActive(true);
        ShowNoConnectionToInternet.SetActive(false);
    }

    public void ButtonOnline() {
        InitializationManager.Instance.InitThingsWithInternet();
    }

    /// <summary>
    /// When hidden, the popup shows through base.ShowPopup. If the connection isn't ready, internet
    /// setup is started and the premium section is left as it was, for GoingOnline to update;
    /// otherwise the premium store is shown. When visible, base toggling hides it.
    /// </summary>
    public override void ToggleVisibility() {
        if (!IsVisible()) {
            base.ShowPopup();
            if (!InitializationManager.Instance.IsConnectionReady(false)) {
                InitializationManager.Instance.InitThingsWithInternet();
            }
            else {
                ShowPremiumStore();
            }
        } else {
            base.ToggleVisibility();
        }
    }

    public void OpenOfferWallPopUp() {
        // Calls OfferWallExit before toggling this popup.
        Util.OfferWallExit();
        ToggleVisibility();
    }

    private void GoingOnline(bool online) {
        if (!online) {
            HidePremiumStore();
        } else {
            ShowPremiumStore();
        }
    }

    private void OnDestroy() {
        // Unsubscribing from a manager is skipped when its Instance is null.
        if (PlayerManager.Instance != null) {
            PlayerManager.Instance.OnChangePremiumCurrency -= ShowGemReceivedPopup;
        }

        if (InitializationManager.Instance != null) {
            InitializationManager.Instance.OnGoingOnline -= GoingOnline;
        }
    }
}
