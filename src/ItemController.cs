using System;
using UnityEngine;

/// <summary>
/// An egg in a hatching slot, or its preview: counts down to the slot's hatch end and shows the
/// boosts applied there.
/// </summary>
public class ItemController : MonoBehaviour {
    public EggInstance eggInstance;
    public SlotButtonController sbc;
    public TimerBehaviour timerBehaviour;
    [SerializeField] Transform boostIcons;

    public void InitWithLivingInstance(EggInstance eggInstance, EggTime eggTime, SlotButtonController sbc) {
        this.eggInstance = eggInstance;
        this.sbc = sbc;
        timerBehaviour.StartCountdown(Slot().hatchEnd, eggTime.time);
    }

    public void ApplyBoostAnimations(int slotIndex) {
        Utils.HideAllChildren(boostIcons);
        PlayerManager.Instance.player.slots[slotIndex].boosts.ForEach(boost => Utils.ShowAChildren(boostIcons, boost));
    }

    /// <summary>
    /// Spends one of the boost, records it on the slot and halves the time left to hatch.
    /// </summary>
    public void ApplyBoost(Boost boost) {
        SlotData slot = Slot();
        slot.boosts.Add(boost.id);
        slot.hatchEnd = DateTime.Now.AddTicks((slot.hatchEnd - DateTime.Now).Ticks / 2);
        PlayerManager.Instance.GiveInGameCurrency(boost.currencyName, -1, 0);
        timerBehaviour.StartCountdown(slot.hatchEnd, eggInstance.eggTimeDefinition.time);
        ApplyBoostAnimations(eggInstance.slotIndex);
    }

    public void ForceReadyToOpenEgg() {
        Slot().hatchEnd = DateTime.Now;
        timerBehaviour.ForceFinish();
    }

    private SlotData Slot() => PlayerManager.Instance.player.slots[eggInstance.slotIndex];
}
