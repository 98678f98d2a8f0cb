/*
 * Lets the player choose between the progress held on this device and a save loaded online, once
 * Init has stored the controller and the online PlayerData and filled the message with both toy
 * counts. LocalButton hands control back to gpc so it can go on checking progress. OnlineButton
 * makes the online data the current player and opens a confirmation popup when that finishes. Both
 * buttons hide this popup.
 */
using System;
using System.Linq;
using Jalvinix.Common;

using UnityEngine;
using UnityEngine.UI;

public class PopupOnlineSavedData : PopupBaseController {
    private GooglePlayController gpc;
    private string loadedData;
    private PlayerData pd;

    [SerializeField] Text text;

    public void Init(GooglePlayController gpc, PlayerData pd) {
        this.gpc = gpc;
        this.pd = pd;
        // string.Format puts the online save's toy count in slot 0 and PlayerManager's current
        // count in slot 1, so 12 online toys and 30 local toys fill {0} with 12 and {1} with 30.
        text.text = string.Format(LocalizationManager.Instance.GetLocalizationText("splash_popupConflictingData_popup_text"), pd.collectedToys.Count, PlayerManager.Instance.GetCollectedToys().Count);
    }

    public void LocalButton() {
        gpc.ContinueWithCheckForProgress();
        HidePopup();
    }

    public void OnlineButton() {
        // The confirmation popup opens inside the callback, so it appears only after SetPlayer
        // calls back and not when the button is pressed.
        PlayerManager.Instance.SetPlayer(pd, () => {
            PopupManager.Instance.GetPopup("PopupConflictingDataOnSaveConfirm").GetComponent<PopupConflictingDataOnSaveConfirmController>().ShowPopup();
        });
        HidePopup();
    }

    /// <summary>
    /// Finds root objects by absolute path and resets whichever minigame controller is present; a
    /// missing object or component is skipped.
    /// </summary>
    private void ResetMiniGame() {
        GameObject gcobj = GameObject.Find("/GameController");
        if (gcobj != null) {
            GameController gc = gcobj.GetComponent<GameController>();
            if (gc != null) { 
                gc.ResetMinigame();
            }
        }

        gcobj = GameObject.Find("/GameMimicController");
        if (gcobj != null) { 
            GameMimicController gmc = gcobj.GetComponent<GameMimicController>();
            if (gmc != null) {
                gmc.ResetMinigame();
            }
        }
    }
}
