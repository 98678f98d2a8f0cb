/*
 * Enables the puzzle button once the player has collected at least a configured number of toys,
 * and opens the puzzle gallery when tapped. Start waits for initialization, subscribes to new-toy
 * events, reads "puzzles_unlock_amount_of_toys" and runs a first check. OnEnable and every new-toy
 * event check again. OnDestroy unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleButtonController : MonoBehaviour {

    [SerializeField] NotifyController notifyController;
    [SerializeField] GameObject enabled;
    [SerializeField] GameObject disabled;
    [SerializeField] Button button;
    /// <summary>
    /// Stays 0 until Start reads the config, and Start rechecks right after reading it.
    /// </summary>
    private int amountOfToys;

    private IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }

        PlayerManager.Instance.OnNewToyUnlockedInMachine += PlayerManager_Instance_OnNewToyUnlockedInMachine;
        // int.Parse throws if the config value isn't an integer.
        amountOfToys = int.Parse(Config.GetConfig("puzzles_unlock_amount_of_toys").value);
        // Calls the handler with an empty id only to run the first check; the handler ignores the
        // id.
        PlayerManager_Instance_OnNewToyUnlockedInMachine(string.Empty);
    }

    private void OnEnable() {
        CheckPuzzleButtonState();
    }

    private void PlayerManager_Instance_OnNewToyUnlockedInMachine(string machineId) {
        CheckPuzzleButtonState();
    }

    private void CheckPuzzleButtonState() {
        var collectedToysAmount = PlayerManager.Instance.GetCollectedToys().Count;
        // With a threshold of 20, 20 toys show the enabled look and turn the button on, and 19
        // show the disabled look and turn it off.
        if (collectedToysAmount >= amountOfToys) {
            enabled.SetActive(true);
            disabled.SetActive(false);
            button.enabled = true;
        } else {
            enabled.SetActive(false);
            disabled.SetActive(true);
            button.enabled = false;
        }
    }

    public void OpenPopup() {
        var collectedToysAmount = PlayerManager.Instance.GetCollectedToys().Count;
        // Repeats the threshold check, so a call made with too few toys does nothing.
        if (collectedToysAmount < amountOfToys) {
            return;
        }

        PopupPuzzleGalleryController popupPuzzleGallery = PopupManager.Instance.GetPopup("PopupPuzzleGallery")
                                                                              .GetComponent<PopupPuzzleGalleryController>();
        if (popupPuzzleGallery != null) {
            string machineId = PlayerManager.Instance.GetCurrentMachine();
            Debug.Log(machineId + " ASDas " + PlayerManager.Instance.GetCurrentPuzzleId());
            // Passes the puzzle's index in the machine plus one, so an index of 0 becomes 1.
            int puzzleId = PuzzleConfig.GetPuzzleIndexInMachine(machineId, PlayerManager.Instance.GetCurrentPuzzleId()) + 1;
            popupPuzzleGallery.Init(machineId, puzzleId);
            popupPuzzleGallery.ShowPopup();
        }

        // The notify controller is clicked even when the gallery component isn't found.
        if (notifyController != null) {
            notifyController.OnClick();
        }
    }

    private void OnDestroy() {
        if (PlayerManager.Instance != null) {
            PlayerManager.Instance.OnNewToyUnlockedInMachine -= PlayerManager_Instance_OnNewToyUnlockedInMachine;
        }
    }
}
