using UnityEngine;

/// <summary>
/// A button that opens and closes the popup named in popupName.
/// </summary>
public class BasePopupButtonController : MonoBehaviour {
    [SerializeField] protected string popupName;

    public void OnButtonTap() => PopupManager.Instance.GetPopup(popupName).GetComponent<PopupBaseController>().ToggleVisibility();
}
