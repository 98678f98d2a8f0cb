/*
 * Sets the ad confirmation popup's coin reward, then shows it.
 */
using UnityEngine;

public class WatchAdBehaviour : MonoBehaviour {
    public void OpenConfirmationPopup(int coins) {
        PopupConfirmAdWatchController popup = PopupManager.Instance.GetPopup("PopupConfirmAdWatch").GetComponent<PopupConfirmAdWatchController>();
        popup.Init(coins);
        popup.ShowPopup();
    }
}
