/*
 * Shows the speed-up popup for a hatch slot. Show(sbc) opens it for an empty slot with the pay
 * button hidden. Show(itemController, sbc) opens it for an egg: it fills the description and coin
 * price and places a copy of the egg under eggTransform. The price comes from EggTime.GetCoinCost,
 * using the machine's collected toy count, the egg's rarity and the slot's percentage of time
 * left; ApplyBoost recomputes it and rebuilds the copy. Paying spends coins, forces the egg ready
 * and saves, and the copy's timer reaching zero closes the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Jalvinix.Common;
using UnityEngine.Purchasing;
using DG.Tweening;

public class PopupSpeedUpEggHatchingController : PopupBaseController {
    [SerializeField] Text title;
    [SerializeField] Text description;
    [SerializeField] public Transform eggTransform;
    [SerializeField] PopupAnimationsBehaviour pab;
    [SerializeField] GameObject itemPrefab;
    
    [SerializeField] Button payWithCoinsButton;
    [SerializeField] Text priceText;
    [SerializeField] NotEnoughCoinsTextTinting coinCostTextTinter;
    [SerializeField] GameObject tutorialArrow;
    [SerializeField] RectTransform tutorialArrowContent;
    
    public EggInstance eggInstance;
    private ItemController itemController;
    public SlotButtonController sbc;
    public string parentSlot;

    [SerializeField] GameObject BoostButtons;
    [SerializeField] public GameObject NoEgg;

    /// <summary>
    /// Waits for initialization because the tutorial check reads PlayerManager; while the tutorial
    /// is unfinished, one arrow is instantiated under tutorialArrowContent.
    /// </summary>
    private IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }

        if (!PlayerManager.Instance.IsTutorialDone()) {
            Instantiate(tutorialArrow, tutorialArrowContent, false);
        }
    }

    public void Clean() {
        Utils.RemoveAllChildren(eggTransform);
    }

    public void Show(SlotButtonController sbc) {
        // Clears references left by an earlier egg showing; with itemController null, ApplyBoost
        // does nothing for an empty slot.
        eggInstance         = null;
        itemController      = null;
        this.sbc            = sbc;
        parentSlot          = sbc.name;
        
        Clean();
        // Here eggInstance is null, so every boost button is handed a null egg.
        CheckBoostButtons();

        ToggleVisibility();

        ToggleElementsInPopup(false);
        
        pab.Show();
    }

    private void ToggleElementsInPopup(bool active) {
        payWithCoinsButton.gameObject.SetActive(active);
    }

    public void Show(ItemController itemController, SlotButtonController sbc) {
        // Removes the previous egg copy first, so only one copy sits under eggTransform.
        Clean();
        
        this.itemController = itemController;
        eggInstance = itemController.eggInstance;
        parentSlot = sbc.name;
        this.sbc = sbc;
        CheckBoostButtons();

        ToggleVisibility();
        
        ToggleElementsInPopup(true);
        
        pab.Show();

        // The cost is computed once and used for both the tint threshold and the price label.
        int coinCost = GetCoinCost();
        if (coinCostTextTinter != null) {
            coinCostTextTinter.requiredCoins = coinCost;
        }
        description.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(eggInstance.eggDefinition.eggDescription);
        priceText.text = coinCost.ToString();
        InstantiateEgg();
        // The arrow content is hidden on every showing and turned back on only while the tutorial
        // is unfinished.
        tutorialArrowContent.gameObject.SetActive(false);
        
        if (!PlayerManager.Instance.IsTutorialDone()) {
            tutorialArrowContent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reads itemController.sbc.slotIndex, so this works only after the egg overload of Show has
    /// set itemController.
    /// </summary>
    private int GetCoinCost() {
        Machine machine = ContentData.GetMachineForContent(eggInstance.eggDefinition.id);
        return EggTime.GetCoinCost(PlayerManager.Instance.GetCollectedToys(machine.id).Count,
                                   eggInstance.eggDefinition.rarity,
                                   PlayerManager.Instance.PercentageTimeLeft(itemController.sbc.slotIndex, eggInstance.eggTimeDefinition.time),
                                   machine.id);
    }

    public void OnWatchAdTap() {
    }

    /// <summary>
    /// Recomputes the price the same way as GetCoinCost, so time passed since the popup opened is
    /// reflected. With too few coins the store opens, nothing is spent and the popup stays.
    /// </summary>
    public void OnOpenWithCoinsTap() {
        Machine machine         = ContentData.GetMachineForContent(eggInstance.eggDefinition.id);
        int coins = EggTime.GetCoinCost(PlayerManager.Instance.GetCollectedToys(machine.id).Count,
                                                                        eggInstance.eggDefinition.rarity,
                                                                        PlayerManager.Instance.PercentageTimeLeft(itemController.sbc.slotIndex, eggInstance.eggTimeDefinition.time),
                                                                        machine.id);
       
        if (PlayerManager.Instance.GetCoins() < coins) {
            Util.OpenStore();
            return;
        }

        PlayerManager.Instance.SpendCoins(coins);

        // Only at tutorial step 5 does the hatch get reported and the tutorial advance.
        if (PlayerManager.Instance.GetTutorialStep() == 5) {
            AnalyticsManager.Instance.TutorialSteps("TUTORIAL_SECOND_EGG_HATCH");
            PlayerManager.Instance.AdvanceTutorialStep();
        }

        // The coins are already spent before the egg is made ready, and the save comes next, so
        // both changes are written together.
        itemController.ForceReadyToOpenEgg();
        PlayerManager.Instance.SavePlayer();
        ClosePopup();
    }

    public void ClosePopup() {
        ToggleVisibility();
    }

    private void OnDisable() {
        if (itemController != null && itemController.timerBehaviour != null) {
            itemController.timerBehaviour.OnTimerReachedZero -= ClosePopup;
        }
    }

    public override void ToggleVisibility() {
        base.ToggleVisibility();
    }

    /// <summary>
    /// The boost container shows only after the tutorial. Each child is given the current egg,
    /// which is null for an empty slot, and is made active only when its boostName's string appears
    /// in the slot's unlocked list. Every child is expected to carry a BoostController.
    /// </summary>
    public void CheckBoostButtons() {
        BoostButtons.SetActive(TutorialHelper.IsTutorialDone());

        List<string> unlockedBoosts = PlayerManager.Instance.GetBoostForSlot(sbc.slotIndex);
        foreach (Transform child in BoostButtons.transform) {
            BoostController bc = child.GetComponent<BoostController>();
            bc.SetEggInstance(eggInstance);
            string boostId = child.GetComponent<BoostController>().boostName.ToString();
            if (unlockedBoosts.Contains(boostId)) {
                child.GetComponent<BoostController>().ButtonActive(true, false);
            } else {
                child.GetComponent<BoostController>().ButtonActive(false, false);
            }
        }
    }

    /// <summary>
    /// Applies the boost, then recomputes the price because the time left may have changed, and
    /// rebuilds the egg copy so it shows the boost.
    /// </summary>
    public void ApplyBoost(Boost boost) {
        if (itemController != null) {
            itemController.ApplyBoost(boost);
            int coinCost = GetCoinCost();
            priceText.text = coinCost.ToString();
            if (coinCostTextTinter != null) {
                coinCostTextTinter.requiredCoins = coinCost;
            }
            Clean();
            InstantiateEgg();
        }
    }

    private void InstantiateEgg() {
        GameObject egg = Instantiate(itemPrefab, eggTransform, false);
        ItemController ic = egg.GetComponent<ItemController>();

        if (ic != null) {
            // The copy is initialised with its own sbc field, while the boost animations use this
            // popup's slot index.
            ic.InitWithLivingInstance(eggInstance, eggInstance.eggTimeDefinition, ic.sbc);
            ic.ApplyBoostAnimations(sbc.slotIndex);

            if (ic.timerBehaviour != null) { 
                // Each new copy subscribes ClosePopup, so its timer reaching zero hides the popup.
                ic.timerBehaviour.OnTimerReachedZero += ClosePopup;
            }
        }
    }
}
