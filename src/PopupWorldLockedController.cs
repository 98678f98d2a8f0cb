/*
 * Tells the player why a world is locked and, if the machine has a gem price, lets them buy it.
 * Init looks up the machine and fills the description with its localized name, the toys needed and
 * the name again. A negative gemsUnlockAmount shows only the gotcha button. Zero or more shows the
 * buy button with its price and tints it against the gem balance. UnlockWorld checks gems and
 * opens the store if they are short; otherwise it spends them, tells the world selector, marks the
 * machine unlocked, reports it and hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupWorldLockedController : PopupBaseController
{
    [SerializeField] Text description;
    [SerializeField] Text buyButtonText;
    [SerializeField] NotEnoughCoinsTextTinting notEnoughGemsController;
    [SerializeField] GameObject gotchaButton;
    [SerializeField] GameObject buyWithGemsButton;
    
    private Machine machine;

    public void Init(string selectedMachineId)
    {
        machine = MachineManager.Instance.GetMachine(selectedMachineId);

        int toysNeeded = machine.toysToUnlockAmount;
        description.text = string.Format(LocalizationManager.Instance.GetLocalizationText("popup_world_locked_description"),
                                          LocalizationManager.Instance.GetLocalizationText(machine.machineName), toysNeeded,
                                          LocalizationManager.Instance.GetLocalizationText(machine.machineName));
        // For example, -1 shows only the gotcha button, while 0 shows a buy button priced at 0
        // gems.
        gotchaButton.SetActive(machine.gemsUnlockAmount < 0);
        buyWithGemsButton.SetActive(machine.gemsUnlockAmount >= 0);
        if (machine.gemsUnlockAmount >= 0)
        {
            buyButtonText.text = string.Format(LocalizationManager.GetLocalizationTextStatic("popup_world_locked_button_buy_gem_cost"), machine.gemsUnlockAmount.ToString());
            if (notEnoughGemsController != null)
            {
                notEnoughGemsController.currencyToCheck = Currencies.GEM;
                notEnoughGemsController.requiredCoins = machine.gemsUnlockAmount;
            } 
        }

        ShowPopup();
    }

    public void UnlockWorld()
    {
        if (!PlayerManager.Instance.HasEnoughCurrency(Currencies.GEM.ToString(), machine.gemsUnlockAmount))
        {
            Util.OpenStoreIfNotVisible();
            return;
        }

        // If SpendGems returns false nothing more happens and the popup stays open.
        if (PlayerManager.Instance.SpendGems(machine.gemsUnlockAmount))
        {
            // Looks up the world selector by scene path and calls its unlock handler before the
            // machine is marked unlocked.
            GameObject machineSelector = GameObject.Find("CanvasBottom/WorldSelectUI");
            machineSelector.GetComponent<WorldSelectMachineController>().OnUnlockButtonPressed(true);
            PlayerManager.Instance.MarkUnlockedMachine(machine.id);

            AnalyticsManager.Instance.ReportWorldUnlockedWithGems(machine.id, machine.gemsUnlockAmount);

            HidePopup();
        }
    }

}
