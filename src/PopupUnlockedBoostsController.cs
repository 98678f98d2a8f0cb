/*
 * Announces boosts as the player unlocks them. After initialization, and unless every boost is
 * already unlocked, it listens to all popup toggles. When PopupCollectEgg closes, it queues one
 * action per boost from Boost.GetBoostForAmountOfToys. An action whose boost is still locked
 * grants its free amount, marks it unlocked, fills this popup and shows it. Remaining actions run
 * as this popup closes, so boosts appear one at a time. The listener is removed once all boosts
 * are unlocked, or on destroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class PopupUnlockedBoostsController : PopupBaseController {
    [SerializeField]
    Transform boostIcons;
    [SerializeField] Text title;
    [SerializeField] Text description;
    [SerializeField] Text amountOfFreeBoosts;

    /// <summary>
    /// Pending actions; both closing branches drain the same list from the front.
    /// </summary>
    private List<Action> queue = new List<Action>();

    private System.Collections.IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }

        if (CheckIfAllUnlocked()) {
            yield break;
        }

        PopupBaseController.OnPopupToggling += PopupBaseController_OnPopupToggling;
    }

    private void PopupBaseController_OnPopupToggling(bool isShowing, GameObject gameObject) {
        if (!isShowing && gameObject.name == "PopupCollectEgg") { // It means the popup was closed
            foreach (Boost boost in Boost.GetBoostForAmountOfToys()) {
                // The foreach variable is new on each pass, so each lambda keeps its own boost.
                queue.Add(() => {
                    if (boost != null)
                    {
                        if (!PlayerManager.Instance.IsUnlocked(boost.id))
                        {
                            // Gives boost.freeAmount of the boost's currency before marking it
                            // unlocked, so the grant happens only on the first unlock.
                            PlayerManager.Instance.GiveInGameCurrency(boost.currencyName, boost.freeAmount, 0);
                            PlayerManager.Instance.SetUnlockable(boost.id);

                            Utils.HideAllChildren(boostIcons);
                            Utils.ShowAChildren(boostIcons, boost.id);

                            title.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(boost.title_key);
                            description.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(boost.description_key);
                            amountOfFreeBoosts.text = boost.freeAmount.ToString();

                            // Showing the popup makes IsVisible true, which stops the draining
                            // loop until this popup closes.
                            ToggleVisibility();
                        }
                    }

                    // Runs even for a null or already unlocked boost, so the listener can be
                    // removed on any pass.
                    if (CheckIfAllUnlocked()) {
                        PopupBaseController.OnPopupToggling -= PopupBaseController_OnPopupToggling;
                    }
                });
            }

            // Actions run now until one shows its boost; the rest run one by one as this popup
            // closes below.
            while (queue != null && queue.Count > 0 && !IsVisible()) {
                queue[0]();
                queue.RemoveAt(0);
            }
        }

        if (!isShowing && gameObject.name == "PopupUnlockedBoosts") {
            //If the popup was closed and another popup is in queue show it
            while (queue != null && queue.Count > 0 && !IsVisible()) {
                queue[0]();
                queue.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// True only when every boost id is unlocked, and true for an empty list. With three boosts and
    /// the second locked, allUnlocked turns false, and &amp;&amp; skips the later IsUnlocked calls.
    /// </summary>
    public bool CheckIfAllUnlocked() {
        bool allUnlocked = true;
        foreach (string boostId in Boost.GetAllBoosts().Select(x => x.id)) {
            allUnlocked = allUnlocked && PlayerManager.Instance.IsUnlocked(boostId);
        }
        return allUnlocked;
    }

    private void OnDestroy() {
        PopupBaseController.OnPopupToggling -= PopupBaseController_OnPopupToggling; 
    }
}
