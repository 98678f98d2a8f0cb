using System;
using UnityEngine;

/// <summary>
/// A popup: shown by activating it, hidden through its PopupAnimationsBehaviour where it has one.
/// OnPopupToggling tells each show and each finished hide; IsVisible changes at once.
/// </summary>
public class PopupBaseController : MonoBehaviour {
    public static event Action<bool, GameObject> OnPopupToggling;
    private bool visible;

    public virtual void ToggleVisibility() {
        if (IsVisible()) {
            HidePopup();
        } else {
            ShowPopup();
        }
    }

    public bool IsVisible() => visible;

    public void ShowPopup() {
        visible = true;
        gameObject.SetActive(true);
        OnPopupToggling?.Invoke(true, gameObject);
    }

    public void HidePopup() {
        visible = false;
        PopupAnimationsBehaviour pab = GetComponent<PopupAnimationsBehaviour>();
        if (pab != null) {
            pab.Hide(this);
        } else {
            gameObject.SetActive(false);
            CallHideCallback();
        }
    }

    public void CallHideCallback() => OnPopupToggling?.Invoke(false, gameObject);
}
