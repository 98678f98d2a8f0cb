/// <summary>
/// World-progress toast. It fills the localized format with the machine's localized name, the toys
/// owned and the toys needed, as arguments 0, 1 and 2.
/// </summary>
public class FloatingNotifyWorldsBehaviour : FloatingNotifyBehaviour {
    public void Init(string machineId, int ownedToys, int totalNeededToys) {
        LocalizationManager texts = LocalizationManager.Instance;
        text.text = string.Format(texts.GetLocalizationText("toast_world_progress"), texts.GetLocalizationText(MachineManager.Instance.GetMachine(machineId).machineName), ownedToys, totalNeededToys);
    }
}
