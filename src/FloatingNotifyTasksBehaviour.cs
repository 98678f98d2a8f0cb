/// <summary>
/// Task toast whose text is the task's localized text.
/// </summary>
public class FloatingNotifyTasksBehaviour : FloatingNotifyBehaviour {
    public void Init(Task task) => text.text = LocalizationManager.Instance.GetLocalizationText(task.textKey);
}
