using UnityEngine;

/// <summary>
/// Holds the popups as its children, hidden ones too.
/// </summary>
public class PopupManager : Singleton<PopupManager> {
    public GameObject GetPopup(string name) {
        foreach (Transform child in transform) {
            if (child.name == name) return child.gameObject;
        }
        return null;
    }

    public int GetOpenPopupsAmount() {
        int open = 0;
        foreach (Transform child in transform) {
            PopupBaseController popup = child.GetComponent<PopupBaseController>();
            if (popup != null && popup.IsVisible()) open++;
        }
        return open;
    }
}
