using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the Text beside it showing the text of its key.
/// </summary>
public class LocalizeMe : MonoBehaviour {
    public string key;

    private void Start() => DoReplace();

    public void UpdateLocalizationKey(string key) {
        this.key = key;
        DoReplace();
    }

    public void DoReplace() => GetComponent<Text>().text = LocalizationManager.Instance.GetLocalizationText(key);
}
