using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks before an ad; once the ad is watched its coins are given.
/// </summary>
public class PopupConfirmAdWatchController : PopupBaseController {
    [SerializeField] Text text;
    public event Action OnFinishConfirmedAdWatch;
    private int coins;

    public void Init(int coins) {
        this.coins = coins;
        text.text = string.Format(LocalizationManager.Instance.GetLocalizationText("popup_confirm_ad_watch_text"), coins);
    }

    public void Confirm() {
        AdManager.Instance.ShowAd(() => {
            PlayerManager.Instance.GiveInGameCurrency(Currencies.COIN.ToString(), coins, 0);
            OnFinishConfirmedAdWatch?.Invoke();
            HidePopup();
        });
    }
}
