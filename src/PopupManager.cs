using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the popups as its children, hidden ones too.
/// </summary>
public class PopupManager : Singleton<PopupManager> {
    /// <summary>
    /// The popups stand active in the scene so that each one's Start runs; a frame later the ones
    /// not shown are put away.
    /// </summary>
    private IEnumerator Start() {
        yield return null;
        foreach (Transform child in transform) {
            PopupBaseController popup = child.GetComponent<PopupBaseController>();
            if (popup != null && !popup.IsVisible()) child.gameObject.SetActive(false);
        }
    }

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
