/*
 * Shows a static ad button only when an ad is ready, a slot is free and the tutorial is done.
 * After initialization it hooks EggManager's free-slot event and the ad confirmation popup's
 * finish event, then polls the ad manager every five seconds until an ad is ready.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StaticAdButtonController : MonoBehaviour
{
    public WatchAdBehaviour watchAdBehaviour;
    public GameObject buttonContainer;
    public Text coinsAmount;

    private bool adsAreReady;
    private PopupConfirmAdWatchController pcawc;

    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }
        pcawc = PopupManager.Instance.GetPopup("PopupConfirmAdWatch").GetComponent<PopupConfirmAdWatchController>();

        Init();
    }

    public void Init()
    {
        EggManager.Instance.hasNextFreeSlot -= ShowAdButton;
        EggManager.Instance.hasNextFreeSlot += ShowAdButton;

        // Each finished confirmed ad watch starts a new poll, which ends at once while adsAreReady
        // is still true.
        pcawc.OnFinishConfirmedAdWatch += InitCheck;

        InitCheck();
    }

    private void AdsAreReady()
    {
        adsAreReady = true;
    }

    private void InitCheck()
    {
        StartCoroutine(CheckAdButtonShow());
    }

    private IEnumerator CheckAdButtonShow()
    {

        // The first check comes after a five-second wait, and the loop ends as soon as an ad is
        // ready. From then on, slot changes only reach the button through the EggManager event.
        while (!adsAreReady)
        {
            yield return new WaitForSeconds(5);
            adsAreReady = AdManager.Instance.IsReady();

            // The button only shows when there is a free slot; otherwise it stays hidden.
            if (adsAreReady && !string.IsNullOrEmpty(PlayerManager.Instance.GetFreeSlot()))
            {
                ShowAdButton();
            }
            else
            {
                buttonContainer.SetActive(false);
            }
        }
    }

    private void ShowAdButton(bool shouldShow)
    {
        // A free slot from EggManager together with ready ads shows the button; every other case
        // hides it.
        if(shouldShow && adsAreReady)
        {
            ShowAdButton();
        }
        else
        {
            buttonContainer.SetActive(false);
        }
    }

    private void ShowAdButton()
    {
        if (!PlayerManager.Instance.IsTutorialDone()) return;

        if (coinsAmount != null)
        {
            coinsAmount.text = AdCoinsManager.Instance.GetCoinsAmountPerToysOwned().ToString();
        }

        buttonContainer.SetActive(true);
    }

    public void ViewingStaticAdButtonAd()
    {
        // Clearing the flag makes the new poll run at least once.
        adsAreReady = false;
        StartCoroutine(CheckAdButtonShow());
    }

    public void OnStaticAdButtonTap()
    {
        watchAdBehaviour.OpenConfirmationPopup(AdCoinsManager.Instance.GetCoinsAmountPerToysOwned());
    }
}
