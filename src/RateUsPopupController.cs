/*
 * After initialization, stores the store URL and shows the Amazon button on Amazon builds or the
 * Android button otherwise; the iOS button stays hidden. RateUs marks the profile as having rated,
 * toggles the popup and opens the stored URL.
 */
using System.Collections;
using System.Collections.Generic;
using Jalvinix.Common;
using UnityEngine;
using UnityEngine.UI;

public class RateUsPopupController : PopupBaseController {
    private string appStore;
    [SerializeField] GameObject buttonAndroid;
    [SerializeField] GameObject buttonIOS;
    [SerializeField] GameObject buttonAmazon;

    private IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }
        appStore = Util.GetStoreUrl();

        // Hides all three buttons first so exactly one ends up shown.
        buttonAmazon.SetActive(false);
        buttonIOS.SetActive(false);
        buttonAndroid.SetActive(false);

        if (Utils.IsAmazon()) {
            buttonAmazon.SetActive(true);
        } else {
            buttonAndroid.SetActive(true);
        }
    }

    public void RateUs() {
        PlayerManager.Instance.MarkProfileThatRatedUs();
        ToggleVisibility();
        Application.OpenURL(appStore);
    }
}
