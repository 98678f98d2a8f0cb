using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A boost button of the speed-up popup; its tap applies the boost to the popup's egg.
/// </summary>
public class BoostController : MonoBehaviour {
    public string boostName;
    private EggInstance eggInstance;

    public void SetEggInstance(EggInstance eggInstance) => this.eggInstance = eggInstance;

    public void ButtonActive(bool active, bool animate) => GetComponent<Button>().enabled = active;

    public void OnBoostTap() {
        if (eggInstance == null || !GetComponent<Button>().enabled) return;
        PopupSpeedUpEggHatchingController popup = PopupManager.Instance.GetPopup("PopupSpeedUpEggHatching").GetComponent<PopupSpeedUpEggHatchingController>();
        popup.ApplyBoost(Boost.GetAllBoosts().Find(boost => boost.id == boostName));
        popup.CheckBoostButtons();
    }
}
