/*
 * A popup that shows a reward: a newly made icon asset and its amount.
 */
using Jalvinix.Common;
using UnityEngine;
using UnityEngine.UI;

public class PopupGetGemController : PopupBaseController {
    [SerializeField] Transform icon;
    [SerializeField] Text amount;

    public void Init(string prefabName, int amount) {
        // Clears any earlier icon before the new one is placed.
        Utils.RemoveAllChildren(icon);
        AssetHelper.InstantiateAsset(prefabName, icon);
        this.amount.text = amount.ToString();
    }
}
