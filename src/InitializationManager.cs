using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Loads the data, its texts and the player first thing, so the other scripts can wait for IsReady;
/// then fills the store, and refills its gem items whenever the game goes online.
/// </summary>
public class InitializationManager : Singleton<InitializationManager> {
    public event Action<bool> OnGoingOnline;
    private bool ready;
    private bool billingStarted;

    private void Awake() {
        DAO.Instance.LoadData();
        PlayerManager.Instance.LoadPlayer();
        ready = true;
    }

    private void Start() {
        DAO.Instance.data.IAP.ForEach(Store().AddItem);
        InitThingsWithInternet();
    }

    public bool IsReady() => ready;

    /// <summary>
    /// Online, and with billing started too when withBilling.
    /// </summary>
    public bool IsConnectionReady(bool withBilling) => Application.internetReachability != NetworkReachability.NotReachable && (billingStarted || !withBilling);

    public void InitThingsWithInternet() {
        bool online = IsConnectionReady(false);
        if (online) {
            if (!billingStarted) UnityPurchasing.Initialize();
            billingStarted = true;
            Store().ClearPremiumContentItems();
            DAO.Instance.data.IAP.FindAll(item => item.givenType != Currencies.COIN.ToString()).ForEach(Store().AddItem);
        }
        OnGoingOnline?.Invoke(online);
    }

    private PopupStoreController Store() => PopupManager.Instance.GetPopup("PopupStore").GetComponent<PopupStoreController>();
}
