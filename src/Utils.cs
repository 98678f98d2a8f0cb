/*
 * Static helpers to detect an Amazon install and to clear, hide or show a transform's children.
 */
using UnityEngine;

public static class Utils {
    public static bool IsAmazon() => Application.installerName == "com.amazon.venezia";

    public static void RemoveAllChildren(Transform parent) {
        foreach (Transform child in parent) Object.Destroy(child.gameObject);
    }

    public static void HideAllChildren(Transform parent) {
        foreach (Transform child in parent) child.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows every child with that name, not only the first; the others keep their state.
    /// </summary>
    public static void ShowAChildren(Transform parent, string name) {
        foreach (Transform child in parent) {
            if (child.name == name) child.gameObject.SetActive(true);
        }
    }
}
