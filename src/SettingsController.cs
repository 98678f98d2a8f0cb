/*
 * Fetches the settings popup once in Start and toggles it from OpenSettings, so OpenSettings
 * relies on Start having run.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour {

    GameObject PopupSettings;
    PopupSettings psc;

    void Start() {
        PopupSettings = PopupManager.Instance.GetPopup("PopupSettings");
        psc = PopupSettings.GetComponent<PopupSettings>();
    }

    public void OpenSettings() {
        psc.ToggleVisibility();
    }


}
