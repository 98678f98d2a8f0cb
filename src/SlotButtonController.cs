using System.Collections;
using UnityEngine;

/// <summary>
/// A hatching slot: once the game is ready it shows the egg it holds; a tap opens the speed-up
/// popup for that egg, or for the empty slot.
/// </summary>
public class SlotButtonController : MonoBehaviour {
    public int slotIndex;
    [SerializeField] GameObject itemPrefab;
    private ItemController item;

    private IEnumerator Start() {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }
        Egg egg = DAO.Instance.data.Items.Egg.Find(e => e.id == PlayerManager.Instance.player.slots[slotIndex].eggId);
        if (egg == null) yield break;
        EggTime eggTime = DAO.Instance.data.EggTimes.Find(t => t.rarity == egg.rarity);
        item = Instantiate(itemPrefab, transform, false).GetComponent<ItemController>();
        item.InitWithLivingInstance(new EggInstance { eggDefinition = egg, eggTimeDefinition = eggTime, slotIndex = slotIndex }, eggTime, this);
        item.ApplyBoostAnimations(slotIndex);
    }

    public void OnSlotTap() {
        PopupSpeedUpEggHatchingController popup = PopupManager.Instance.GetPopup("PopupSpeedUpEggHatching").GetComponent<PopupSpeedUpEggHatchingController>();
        if (item != null) {
            popup.Show(item, this);
        } else {
            popup.Show(this);
        }
    }
}
